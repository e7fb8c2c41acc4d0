/*
 * Rewrites the RPSS file so that each line's layout matches its stay date relative to 1 March
 * 2012. H06 and H16 lines dated earlier are converted to H04 and H14 by TransposeHX6versHX4, and
 * H06 and H16 lines dated later are copied as is. H04 and H14 lines are copied if dated earlier
 * and logged as errors otherwise. TransposeFichierRPSS drives the read loop and reports its counts
 * through out parameters, with rejected lines written to a separate log file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier.Prive;

namespace Quatevia.Pmsi.Paprica.Metier.TransposeHAD
{
    internal class TransformeHAD
    {
        private static readonly string[] tabFmtNouveaux = { "H06", "H16" };
        private static readonly string[] tabFmtAnciens = { "H04", "H14" };
        /// <summary>
        /// Stay dates before this value belong to the old H04/H14 layout; dates on or after it
        /// belong to the new H06/H16 layout.
        /// </summary>
        private static readonly DateTime DateBasculeFormat = new DateTime(2012, 3, 1);


        private enum eTypeErreur
        {
            OK = 0,
            KO = 1,

        }

        public TransformeHAD()
        {
        }

        /// <summary>
        /// The DAS zone holds 7 slots of 8 characters, which is 56 characters.
        /// </summary>
        const int LG_DAS = 8;
        const int NB_DAS = 7;

        /// <summary>
        /// Always returns true; the result is in the counters and the log. A non-empty line whose
        /// first three characters are in neither list is counted only in iNbLues, so the other
        /// three counters need not add up to it.
        /// </summary>
        public static bool TransposeFichierRPSS(string ficTrsp,
                                                        string ficTrspLog,
                                                        out int iNbLues,
                                                        out int iNbOK,
                                                        out int iNbKO,
                                                        out int iNbIgnorees
                                                        )
        {

            iNbLues = 0;
            iNbOK = 0;
            iNbKO = 0;
            iNbIgnorees = 0;

            String sIn = string.Empty;
            String sOut = string.Empty;

            DateTime dateLigne;

            StreamReader sIN = null;
            StreamWriter sOUT = null;
            StreamWriter sERR = null;

            System.Collections.ArrayList aoFmtNou = new System.Collections.ArrayList(tabFmtNouveaux);
            System.Collections.ArrayList oFmtAnc = new System.Collections.ArrayList(tabFmtAnciens);

            try
            {
                sIN = new StreamReader(Moteur.FichierRPSS, System.Text.Encoding.Default);
                sOUT = new StreamWriter(ficTrsp, false, System.Text.Encoding.Default);
                sERR = new StreamWriter(ficTrspLog, false, System.Text.Encoding.Default);



                while ((sIn = sIN.ReadLine()) != null)
                {

                    iNbLues++;

                    // The per-line try lets one bad line, such as a line shorter than 3 characters
                    // or with a bad date, be logged as rejected while the loop continues.
                    try
                    {
                    if (sIn.Length == 0)
                    {
                        iNbIgnorees++;
                    }
                    else if (aoFmtNou.Contains(sIn.Substring(0, 3)))
                    {
                        // The stay date is read as DDMMYYYY at offsets 170 to 177. A line shorter
                        // than 178 characters or holding a non-numeric date throws here, and the
                        // line is then logged as rejected.
                        dateLigne = new DateTime(Convert.ToInt32(sIn.Substring(174, 4)), Convert.ToInt32(sIn.Substring(172, 2)), Convert.ToInt32(sIn.Substring(170, 2)));
                        // A new-format line dated before the switch must be converted to the old
                        // layout; if the conversion fails, the line is logged instead of written.
                        if (dateLigne < DateBasculeFormat)
                        {
                            if (TransposeHX6versHX4(sIn, out sOut) == eTypeErreur.OK)
                            {
                                sOUT.WriteLine(sOut);
                                iNbOK++;
                            }
                            else
                            {
                                sERR.WriteLine("Ligne n°" + iNbLues.ToString() + " : erreur de format [" + sIn + "]");
                                iNbKO++;
                            }
                        }
                        else
                        {
                            sOUT.WriteLine(sIn);
                            iNbOK++;
                        }
                    }
                    else if (oFmtAnc.Contains(sIn.Substring(0, 3)))
                    {
                        dateLigne = new DateTime(Convert.ToInt32(sIn.Substring(174, 4)), Convert.ToInt32(sIn.Substring(172, 2)), Convert.ToInt32(sIn.Substring(170, 2)));
                        // An old-format line dated on or after the switch cannot be converted, so
                        // it is rejected.
                        if (dateLigne >= DateBasculeFormat)
                        {
                            sERR.WriteLine("Ligne n°" + iNbLues.ToString() + " : erreur de format [" + sIn + "]");
                            iNbKO++;
                        }
                        else
                        {
                            sOUT.WriteLine(sIn);
                            iNbOK++;
                        }
                    }
                    }
                    catch (Exception)
                    {
                        sERR.WriteLine("Ligne n°" + iNbLues.ToString() + " : erreur de format [" + sIn + "]");
                        iNbKO++;
                    }
                }
            }
            catch (Exception)
            {
                // Reached on errors outside the per-line handling, such as opening the files. The
                // line last read (or empty) is logged once and counted once as rejected.
                if (sERR != null) sERR.WriteLine("Ligne n°" + iNbLues.ToString() + " : erreur de format [" + sIn + "]");
                iNbKO++;
            }
            finally
            {
                if (sIN != null)
                {
                    sIN.Close();
                }



                if (sOUT != null)
                {
                    sOUT.Close();
                }

                if (sERR != null)
                {
                    sERR.Close();
                }
            }



            return true;

        }

        /// <summary>
        /// Returns "1" when the three 8-character fields at offsets 95, 115 and 221 are non-empty
        /// after trimming and all equal, and "2" otherwise. That includes a line too short to read,
        /// since the exception is swallowed.
        /// </summary>
        private static string CalculDerniereSseq(string sLigIn)
        {

            String sDateConsult = string.Empty;
            String sDateConsultRef = string.Empty;
            String sZoneDAS_0 = string.Empty;
            String sDerSseq = "2";

            try
            {
                sDateConsult = sLigIn.Substring(95, 8).Trim();
                sDateConsultRef = sLigIn.Substring(115, 8).Trim();
                sZoneDAS_0 = sLigIn.Substring(221, 8).Trim();

                if (sDateConsult != string.Empty
                    && sDateConsultRef != string.Empty
                    && sZoneDAS_0 != string.Empty
                    && string.Compare(sDateConsult, sDateConsultRef) == 0
                    && string.Compare(sDateConsultRef, sZoneDAS_0) == 0
                    )
                {
                    sDerSseq = "1";
                }

            }

            catch (Exception)
            {

            }
            finally
            {
                sDateConsult = null;
                sDateConsultRef = null;
                sZoneDAS_0 = null;
            }

            return sDerSseq;
        }


        /// <summary>
        /// Scans the 56 characters from offset 148, counts the 8-character slots that are not all
        /// spaces, and concatenates them in order. If the line is too short, the outputs stay as
        /// they were when the exception occurred, which is zero and empty when the first Substring
        /// fails.
        /// </summary>
        static void GetNombreDas(string sLigne, out int NbDas, out string lZoneDas)
        {
            NbDas = 0;
            lZoneDas = "";
            string ZoneDas = "";

            try
            {

                ZoneDas = sLigne.Substring(148, LG_DAS * NB_DAS);
                for (int k = 0, i = LG_DAS * NB_DAS; k < i; k += LG_DAS)
                {
                    String sDaT_temp = ZoneDas.Substring(k, LG_DAS);

                    if (sDaT_temp != "        ")
                    {
                        NbDas += 1;
                        lZoneDas += sDaT_temp;
                    }
                }
            }
            catch
            {
            }


        }

        /// <summary>
        /// The output is built as the new code (3 characters), then input characters 3 to 141, then
        /// the 8 characters at offset 182 in place of input 142 to 149. The tail follows, starting
        /// after 8 characters per counted item from offset 182. For example, with counters 2 and 1
        /// the tail starts at 182+16+8=206. A non-digit counter or a line too short for any
        /// Substring returns KO.
        /// </summary>
        private static eTypeErreur TransposeHX6versHX4(String sLigneIn, out String sLigneOut)
        {
            sLigneOut = "";
            Int32 iNbSS = 0;
            Int32 iNbDP = 0;


            try
            {
                if (sLigneIn.Substring(0, 3).ToUpper() == "H06")
                {
                    sLigneOut = "H04";
                }
                else if (sLigneIn.Substring(0, 3).ToUpper() == "H16")
                {
                    sLigneOut = "H14";
                }

                sLigneOut += sLigneIn.Substring(3, 139);

                sLigneOut += sLigneIn.Substring(182, LG_DAS);

                // Copies the 32 characters that follow the counters at 148 and 149. They land at
                // 150 in the output too, so the stay date stays at 170 as in the old layout.
                sLigneOut += sLigneIn.Substring(150, LG_DAS * 4);

                // Each counter is a single character and must be a digit, or Convert.ToInt32
                // throws.
                iNbSS = Convert.ToInt32(sLigneIn.Substring(148, 1));
                iNbDP = Convert.ToInt32(sLigneIn.Substring(149, 1));
                sLigneOut += sLigneIn.Substring(182 + LG_DAS * (iNbSS) + LG_DAS * iNbDP);

            }
            catch (Exception)
            {
                return eTypeErreur.KO;
            }
            return eTypeErreur.OK;
        }


    }
}
