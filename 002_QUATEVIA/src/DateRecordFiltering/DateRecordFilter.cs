/*
 * Filters and rewrites a fixed-width input file whose path comes from Moteur.FichierRPSS, writing
 * kept lines to one file and rejected lines to a log file. Each line is sorted by its first three
 * characters against an active prefix list and an old prefix list, and its activation date at
 * characters 170-177 is compared with 1 March 2012. Active lines dated before that reference are
 * rebuilt by ConvertirLigne, and later ones are copied unchanged. Old lines dated on or after the
 * reference are logged as errors, and earlier ones are copied. Four counters report processed,
 * written, invalid and empty lines.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Quatevia.Pmsi.Paprica.Metier;

namespace DateRecordFiltering
{
    class DateRecordFilter
    {
        #region Constantes

        // Longueur d'une zone
        private const int LONGUEUR_ZONE = 8;
        // Nombre de zones
        private const int NB_ZONES = 7;

        #region variables locales

        /// <summary>
        /// Typed as object, so it is cast to ICollection when it is copied into an ArrayList in
        /// ProcessFiles.
        /// </summary>
        private static readonly object ARRAYACTIVEKEY = new string[] { StringDecoder.ac("SAAwADYA"), StringDecoder.ac("SAAxADYA") };
        /// <summary>
        /// ConvertirLigne writes these same encoded literals as the new prefix, so each converted
        /// active line starts with an old-list prefix.
        /// </summary>
        private static readonly object ARRAYOLDKEY = new string[] { StringDecoder.ac("SAAwADQA"), StringDecoder.ac("SAAxADQA") };
        // Date de reference pour le controle des dates
        private static readonly DateTime STARTDATEPMSIMOD = new DateTime(2012, 3, 1);

        #endregion

        #endregion

        /// <summary>
        /// Returned only by ConvertirLigne; ProcessFiles writes the converted line only on
        /// Completed.
        /// </summary>
        private enum ProcessOutcome : int
        {
            Completed = 0,
            Failed = 1,
        }

        /// <summary>
        /// Every member is static, so no instance state is ever used.
        /// </summary>
        public DateRecordFilter()
        {
        }

        /// <summary>
        /// Fonction de traitement du fichier RSA.
        /// </summary>
        /// <param name="FichierRsaPMSI">
        /// Fichier de sortie des lignes retenues
        /// </param>
        /// <param name="pathFileRsaGrpPmsi">
        /// Fichier des lignes en erreur
        /// </param>
        /// <param name="intNbLignesTraitees">
        /// Nombre de lignes traitees
        /// </param>
        /// <param name="intNbLignesGenereees">
        /// Nombre de lignes generees
        /// </param>
        /// <param name="intNbLignesInValids">
        /// Nombre de lignes en erreur
        /// </param>
        /// <param name="intNbLignesVides">
        /// Nombre de lignes vides
        /// </param>
        public static bool ProcessFiles(string FichierRsaPMSI,
                                                string pathFileRsaGrpPmsi,
                                                out int intNbLignesTraitees,
                                                out int intNbLignesGenereees,
                                                out int intNbLignesInValids,
                                                out int intNbLignesVides)
        {
            // Declared outside the loop so the outer catch can still log the last line read.
            string strDataLine = "";
            // The three streams start as null so the finally block and the outer catch can tell
            // which ones were actually opened.
            StreamReader myFileReader = null;
            StreamWriter myFileWriterRsa = null;
            StreamWriter myFileLog = null;
            ArrayList arrayKeysActive;
            ArrayList arrayKeysOld;
            DateTime dtkeyActivation;
            string strLigneConvertie = "";

            intNbLignesTraitees = 0;
            intNbLignesGenereees = 0;
            intNbLignesInValids = 0;
            intNbLignesVides = 0;

            // Contains on an ArrayList uses string equality, so a prefix must match exactly and
            // case matters.
            arrayKeysActive = new ArrayList((ICollection)ARRAYACTIVEKEY);
            arrayKeysOld = new ArrayList((ICollection)ARRAYOLDKEY);

            try
            {
                // A failure while opening or reading the files ends the whole run, and the outer
                // catch logs it once.
                try
                {
                    // Listage des lignes du fichier a traiter
                    myFileReader = new StreamReader(Moteur.FichierRPSS, Encoding.Default);
                    // Passing false truncates any existing output file instead of appending to it.
                    myFileWriterRsa = new StreamWriter(FichierRsaPMSI, false, Encoding.Default);
                    myFileLog = new StreamWriter(pathFileRsaGrpPmsi, false, Encoding.Default);

                    strDataLine = myFileReader.ReadLine();
                    while (strDataLine != null)
                    {
                        // On compte le nb de lignes total du fichier a traiter
                        intNbLignesTraitees++;
                        try
                        {
                            // An empty line is counted only as empty. A non-empty line whose
                            // prefix is in neither list is counted as processed but is neither
                            // written nor logged.
                            if (strDataLine.Length == 0)
                            {
                                intNbLignesVides++;
                            }
                            else if (arrayKeysActive.Contains(strDataLine.Substring(0, 3)))
                            {
                                // Récupére la date d'activation
                                dtkeyActivation = new DateTime(Convert.ToInt32(strDataLine.Substring(174, 4)), Convert.ToInt32(strDataLine.Substring(172, 2)), Convert.ToInt32(strDataLine.Substring(170, 2)));
                                // The date is read as day (170-171), month (172-173) and year
                                // (174-177). For example, "15032012" gives 15 March 2012, which is
                                // not before the reference, so the line is copied as it is. A line
                                // shorter than 178 characters, or one holding a non-numeric or
                                // impossible date, throws and is logged by the inner catch.
                                if (dtkeyActivation < STARTDATEPMSIMOD)
                                {
                                    // A conversion failure is logged with the processed line
                                    // number and the raw line.
                                    if (ConvertirLigne(strDataLine, out strLigneConvertie) == ProcessOutcome.Completed)
                                    {
                                        myFileWriterRsa.WriteLine(strLigneConvertie);
                                        // On compte le nb de lignes generees sur le fichier de sortie
                                        intNbLignesGenereees++;
                                    }
                                    else
                                    {
                                        // Each log entry is the processed line count followed by
                                        // encoded text, the raw line and a closing encoded string.
                                        myFileLog.WriteLine(StringDecoder.ac("") + intNbLignesTraitees.ToString()
                                            + StringDecoder.ac("IAA6ACAAZQByAHIAZQB1AHIAIABkAGUAIABmAG8AcgBtAGEAdAAgAFsA")
                                            + strDataLine + StringDecoder.ac("XQA="));
                                        intNbLignesInValids++;
                                    }
                                }
                                else
                                {
                                    // An active-format line dated on or after the reference needs
                                    // no conversion.
                                    myFileWriterRsa.WriteLine(strDataLine);
                                    // On compte le nb de lignes generees sur le fichier de sortie
                                    intNbLignesGenereees++;
                                }
                            }
                            else if (arrayKeysOld.Contains(strDataLine.Substring(0, 3)))
                            {
                                // Récupére la date d'activation
                                dtkeyActivation = new DateTime(Convert.ToInt32(strDataLine.Substring(174, 4)), Convert.ToInt32(strDataLine.Substring(172, 2)), Convert.ToInt32(strDataLine.Substring(170, 2)));
                                // An old-format line may not carry a date on or after the
                                // reference; such lines go to the log and not to the output.
                                if (dtkeyActivation >= STARTDATEPMSIMOD)
                                {
                                    myFileLog.WriteLine(StringDecoder.ac("") + intNbLignesTraitees.ToString()
                                        + StringDecoder.ac("IAA6ACAAZQByAHIAZQB1AHIAIABkAGUAIABmAG8AcgBtAGEAdAAgAFsA")
                                        + strDataLine + StringDecoder.ac("XQA="));
                                    intNbLignesInValids++;
                                }
                                else
                                {
                                    myFileWriterRsa.WriteLine(strDataLine);
                                    // On compte le nb de lignes generees sur le fichier de sortie
                                    intNbLignesGenereees++;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Any per-line exception, such as a line shorter than three
                            // characters, is logged, and reading then continues with the next
                            // line.
                            myFileLog.WriteLine(StringDecoder.ac("") + intNbLignesTraitees.ToString()
                                + StringDecoder.ac("IAA6ACAAZQByAHIAZQB1AHIAIABkAGUAIABmAG8AcgBtAGEAdAAgAFsA")
                                + strDataLine + StringDecoder.ac("XQA="));
                            intNbLignesInValids++;
                        }
                        strDataLine = myFileReader.ReadLine();
                    }
                }
                catch (Exception)
                {
                    // The log writer is null if opening failed before it was created, and in that
                    // case only the counter moves.
                    if (myFileLog != null) myFileLog.WriteLine(StringDecoder.ac("") + intNbLignesTraitees.ToString()
                        + StringDecoder.ac("IAA6ACAAZQByAHIAZQB1AHIAIABkAGUAIABmAG8AcgBtAGEAdAAgAFsA")
                        + strDataLine + StringDecoder.ac("XQA="));
                    intNbLignesInValids++;
                }
            }
            finally
            {
                // Each stream is closed on its own so that an unopened one is skipped.
                if (myFileReader != null)
                    myFileReader.Close();
                if (myFileWriterRsa != null)
                    // Fermeture du fichier RSA
                    myFileWriterRsa.Close();
                if (myFileLog != null)
                    myFileLog.Close();
            }
            // The only return value is true; results are reported through the counters.
            return true;
        }

        /// <summary>
        /// Controle la concordance de trois dates de la ligne.
        /// </summary>
        private static string VerifierDates(string strDataLine)
        {
            // Holds one encoded value, replaced by a second one only when all three dates agree.
            string strResultat = StringDecoder.ac("MgA=");
            string strDate1 = string.Empty;
            string strDate2 = string.Empty;
            string strDate3 = string.Empty;

            try
            {
                try
                {
                    // Each date is 8 characters at positions 95, 115 and 221. A line shorter than
                    // 229 characters throws, the empty catch swallows it, and the initial result
                    // is kept.
                    strDate1 = strDataLine.Substring(95, 8).Trim();
                    strDate2 = strDataLine.Substring(115, 8).Trim();
                    strDate3 = strDataLine.Substring(221, 8).Trim();
                    // All three dates must be non-blank and must compare equal, so two equal dates
                    // with a blank third still fail.
                    if (strDate1 != string.Empty && strDate2 != string.Empty && strDate3 != string.Empty
                        && string.Compare(strDate1, strDate2) == 0 && string.Compare(strDate2, strDate3) == 0)
                    {
                        strResultat = StringDecoder.ac("MQA=");
                    }
                }
                catch
                {
                }
            }
            finally
            {
                strDate1 = null;
                strDate2 = null;
                strDate3 = null;
            }
            return strResultat;
        }

        /// <summary>
        /// Compte les zones renseignees de la ligne et les concatene.
        /// </summary>
        private static void CompterZones(string strDataLine, out int intNbZones, out string strZones)
        {
            // On any exception, for example a line shorter than 204 characters, the outputs stay 0
            // and "".
            intNbZones = 0;
            strZones = "";
            try
            {
                // The block covers characters 148-203, which is seven zones of eight characters.
                string strBloc = strDataLine.Substring(148, 56);
                int intLongueur = 56;
                // Positions 0, 8, up to 48 give seven zones; a zone equal to the encoded
                // comparison string is skipped, and each other zone is counted and appended.
                for (int intPosition = 0; intPosition < intLongueur; intPosition += 8)
                {
                    string strZone = strBloc.Substring(intPosition, 8);
                    if (strZone != StringDecoder.ac("IAAgACAAIAAgACAAIAAgAA=="))
                    {
                        intNbZones++;
                        strZones = strZones + strZone;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Convertit une ligne au nouveau format.
        /// </summary>
        private static ProcessOutcome ConvertirLigne(string strDataLine, out string strLigneConvertie)
        {
            int intNbZonesA;
            int intNbZonesB;

            strLigneConvertie = "";
            try
            {
                // The prefix is upper-cased here, while ProcessFiles matched it exactly. If
                // neither branch matches, the line is rebuilt with no prefix.
                if (strDataLine.Substring(0, 3).ToUpper() == StringDecoder.ac("SAAwADYA"))
                {
                    strLigneConvertie = StringDecoder.ac("SAAwADQA");
                }
                else if (strDataLine.Substring(0, 3).ToUpper() == StringDecoder.ac("SAAxADYA"))
                {
                    strLigneConvertie = StringDecoder.ac("SAAxADQA");
                }
                // Output layout: new prefix, then characters 3-141, then the 8 characters at 182,
                // then characters 150-181, then the tail. Characters 142-149 are dropped.
                strLigneConvertie = strLigneConvertie + strDataLine.Substring(3, 139);
                strLigneConvertie = strLigneConvertie + strDataLine.Substring(182, 8);
                strLigneConvertie = strLigneConvertie + strDataLine.Substring(150, 32);
                // Single digits at 148 and 149 give two zone counts; a non-digit throws and yields
                // Failed.
                intNbZonesA = Convert.ToInt32(strDataLine.Substring(148, 1));
                intNbZonesB = Convert.ToInt32(strDataLine.Substring(149, 1));
                // The tail starts after both sets of 8-character zones. For example, counts 2 and
                // 1 give 182+16+8 = 206. A start beyond the line length throws, and a start equal
                // to it gives an empty tail.
                strLigneConvertie = strLigneConvertie + strDataLine.Substring(182 + 8 * intNbZonesA + 8 * intNbZonesB);
            }
            catch (Exception)
            {
                // Any exception yields Failed; the partial strLigneConvertie is then ignored by
                // the caller.
                return ProcessOutcome.Failed;
            }
            return ProcessOutcome.Completed;
        }
    }
}
