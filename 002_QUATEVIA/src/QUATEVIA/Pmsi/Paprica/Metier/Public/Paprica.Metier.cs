/*
 * Drives a full processing run from static state. Lancer first calls CreaFicsInter, which rebuilds
 * intermediate files in RepAppli.Wks: it regroups fixed-width RPSS lines, writes a file of
 * resource-built lines naming two other files, calls goTrific, and inserts a running counter into
 * each line of a file. Lancer then runs the two PipelineSteps stages, copies their results, runs
 * sequence control and chain validation, and ends with the supplement file split and processing.
 * Each stage reports success as a bool, and the run stops at the first false.
 */
using System;
using System.Text;
using System.IO;
using Quatevia.Pmsi.Paprica.Metier.Utilite;
using System.Windows.Forms;


namespace Quatevia.Pmsi.Paprica.Metier.Public
{
    /// <summary>
    /// All members are static, so their values persist across calls to Lancer until they are
    /// reassigned; the properties store and return values without checks.
    /// </summary>
    public class MoteurPublic
    {
        static string fichierAnoHospIni;
        public static string FichierAnoHospIni
        {
            get { return fichierAnoHospIni; }
            set { fichierAnoHospIni = value; }
        }

        static bool boolHospPmsi;
        public static bool BoolHospPmsi
        {
            get { return boolHospPmsi; }
            set { boolHospPmsi = value; }
        }

        static string fichierHospPmsi;
        public static string FichierHospPmsi
        {
            get { return fichierHospPmsi; }
            set { fichierHospPmsi = value; }
        }

        static bool ficMed;
        
        public static bool boolFicMed
        {
            get { return ficMed; }
            set { ficMed = value; }
        }

        static bool ficMedAtu;

        public static bool boolFicMedAtu
        {
            get { return ficMedAtu; }
            set { ficMedAtu = value; }
        }

        static int nbMed;
        public static int NbMed
        {
            get { return nbMed; }
            set { nbMed = value; }
        }

        
        /// <summary>
        /// Lancer runs the ATU step only when this count is above zero and the option is one of the
        /// two AvecATU values.
        /// </summary>
        static int nbMedAtu;
        public static int NbMedAtu
        {
            get { return nbMedAtu; }
            set { nbMedAtu = value; }
        }

        static string fichierMedSplit;
        public static string FichierMedSplit
        {
            get { return fichierMedSplit; }
            set { fichierMedSplit = value; }
        }

        static string fichierMedAtuSplit;
        public static string FichierMedAtuSplit
        {
            get { return fichierMedAtuSplit; }
            set { fichierMedAtuSplit = value; }
        }

        static string fichierMed;
        public static string FichierMed
        {
            get { return fichierMed; }
            set { fichierMed = value; }
        }
        
        static string fichierMedAtu;
        public static string FichierMedAtu
        {
            get { return fichierMedAtu; }
            set { fichierMedAtu = value; }
        }

        static string fichierMedIni;
        public static string FichierMedIni
        {
            get { return fichierMedIni; }
            set { fichierMedIni = value; }
        }

        static string fichierMedAtuIni;
        public static string FichierMedAtuIni
        {
            get { return fichierMedAtuIni; }
            set { fichierMedAtuIni = value; }
        }
        
        /// <summary>
        /// Runs every stage in a fixed order and returns false at the first one that fails.
        /// _leTemps is initialised at the top, and Finir is reached only when all stages succeed.
        /// </summary>
        public static bool Lancer()
        {
            Suivi.Renseigne(StringResources.DasRAC9RY(0));
            
            Moteur._leTemps.Init(RepAppli.Log + StringResources.DasRAC9RY(168));
            
            // Returns without a message of its own; any message comes from the helpers that
            // CreaFicsInter calls.
            if (!CreaFicsInter())
                return false;

            // ValidatePrerequisites has already shown a specific warning; this adds a general stop
            // message and restores the default cursor.
            if (!Pipeline.PipelineSteps.ValidatePrerequisites())
            {
                Suivi.Renseigne(StringResources.DasRAC9RY(190), Cursors.Default);
                MessageBox.Show(StringResources.DasRAC9RY(228), StringResources.DasRAC9RY(356), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            
            Moteur._leTemps.Renseigne(StringResources.DasRAC9RY(470));
            Suivi.Renseigne(StringResources.DasRAC9RY(528));
            
            if (Pipeline.PipelineSteps.RunSortAndPmsiStep())
            {
                // These copies run only after RunSortAndPmsiStep returned true, moving step-2
                // results from RepAppli.Wks to the paths held by Moteur.
                Quatevia.Pmsi.Paprica.Metier.Utilite.Util.CopieFichier(RepAppli.Wks + StringResources.DasRAC9RY(608), Moteur.FichierLogAno);
                Quatevia.Pmsi.Paprica.Metier.Utilite.Util.CopieFichier(RepAppli.Wks + StringResources.DasRAC9RY(632), Moteur.FichierErrAno);
                Quatevia.Pmsi.Paprica.Metier.Utilite.Util.CopieFichier(RepAppli.Wks + Moteur.ChaineRacineNomTraitement + StringResources.DasRAC9RY(656), Moteur.FichierAno);
                Moteur._leTemps.Renseigne(StringResources.DasRAC9RY(668));

                Suivi.Renseigne(StringResources.DasRAC9RY(688));
                Quatevia.Pmsi.Paprica.Metier.Controle.CoherSeq.Controler();
                // The true argument lets File.Copy overwrite an existing target, so a repeated run
                // does not fail here.
                File.Copy(Moteur.FichierLEG + StringResources.DasRAC9RY(782), Moteur.FichierLogLEG, true);
                Moteur._leTemps.Renseigne(StringResources.DasRAC9RY(802));

                // A false result stops the run without any message here.
                if (!ChainValidator.Validate())
                    return false;


                if (!Quatevia.Pmsi.Paprica.Metier.FichComp.GestionFichComp.SplitFichCompMed())
                {
                    Suivi.Renseigne(StringResources.DasRAC9RY(854), Cursors.Default);
                    return false;
                }

                // Only the progress message depends on FichierMed; TraiterFichCompMed runs even
                // when FichierMed is null or empty, and FichierMedAtu works the same way below.
                if (!String.IsNullOrEmpty(FichierMed))
                    Suivi.Renseigne(StringResources.DasRAC9RY(996));
                
                if (!Quatevia.Pmsi.Paprica.Metier.FichComp.GestionFichComp.TraiterFichCompMed())
                {
                    Suivi.Renseigne(StringResources.DasRAC9RY(1076), Cursors.Default);
                    return false;
                }
                
                Moteur._leTemps.Renseigne(StringResources.DasRAC9RY(1204));
                // With SansATU the block is skipped entirely; with either ATU option, a NbMedAtu
                // of zero also skips it.
                if (Moteur.OptionFichcompMed == OptionFichcompMed.AvecATUFichiersDistincts
                 || Moteur.OptionFichcompMed == OptionFichcompMed.AvecATUFichierUnique)
                {
                    if (NbMedAtu > 0)
                    {
                        if(!String.IsNullOrEmpty(FichierMedAtu))
                            Suivi.Renseigne(StringResources.DasRAC9RY(1268));

                        if (!Quatevia.Pmsi.Paprica.Metier.FichComp.GestionFichComp.TraiterFichCompMedAtu())
                        {
                            Suivi.Renseigne(StringResources.DasRAC9RY(1354), Cursors.Default);
                            return false;
                        }
                        Moteur._leTemps.Renseigne(StringResources.DasRAC9RY(1490));
                    }
                }
            }
            else
                return false;
            
            Moteur._leTemps.Finir();
            return true;
        }

        /// <summary>
        /// Builds the intermediate files in four stages, each path formed by appending a resource
        /// string to RepAppli.Wks. Regrouping and the counter update report failure through their
        /// return values and goTrific through a non-zero result. CreationSortieTng_cpteProg returns
        /// nothing, so an error there does not stop the sequence.
        /// </summary>
        public static bool CreaFicsInter()
        {
            UInt64 ui64Size;
            UInt64 ui64FreeBytes;

            string WksPath = RepAppli.Wks;

            if (!Controle_Regroupement_RPSS(Moteur.FichierRPSSFiltreTrie, WksPath + StringResources.DasRAC9RY(1562), WksPath + StringResources.DasRAC9RY(1596)))
                return false;

            CreationSortieTng_cpteProg(WksPath + StringResources.DasRAC9RY(1624), WksPath + StringResources.DasRAC9RY(1648), WksPath + StringResources.DasRAC9RY(1682));

            // Only the return code is checked; the size and free-byte values it outputs are not
            // used afterwards.
            if ( AppelDllExternes.goTrific(WksPath + StringResources.DasRAC9RY(1724), out ui64Size, out ui64FreeBytes) != 0 )
                return false;

            if ( !MajRPSS_VolumetrieTheorique(WksPath + StringResources.DasRAC9RY(1748), WksPath + StringResources.DasRAC9RY(1790)))
                return false;


            return true;
        }
        
        static bool Controle_Regroupement_RPSS(string FichierRPSSFiltreTrie, string FichierRPSSSVUArientrees, string FichRenseigne)
        {
            StreamReader sr = null;
            StreamWriter sw = null;
            StreamWriter swCsvtest = null;

            string ChaineRPSS = string.Empty;

            string LigneLue = string.Empty;
            
            string NumFicPMSIRPSS = string.Empty;
            string IdSejDeRPSS = string.Empty;
            string IdSejDeRPSS_Cur = string.Empty;
            
            try
            {
                sr = new StreamReader(FichierRPSSFiltreTrie, Encoding.Default);
                sw = new StreamWriter(FichierRPSSSVUArientrees, false, Encoding.Default );
                swCsvtest = new StreamWriter(FichRenseigne, false, Encoding.Default);
                
                #region lect fichier RPSS
                while ((LigneLue = sr.ReadLine()) != null)
                {
                    // Fixed zero-based positions: 18 characters from 3, 20 from 41, 8 from 85 and
                    // 8 from 95. Every line therefore needs at least 103 characters, and a shorter
                    // one throws in Substring.
                    ChaineRPSS = LigneLue.Substring(3, 18);
                    IdSejDeRPSS = LigneLue.Substring(41, 20);
                    NumFicPMSIRPSS = LigneLue.Substring(85, 8);
                    IdSejDeRPSS_Cur = LigneLue.Substring(95, 8);

                    // Output line is 20 + 8 + 8 + 18 = 54 characters: the field from position 41,
                    // the two 8-character fields, then the 18 characters from position 3.
                    sw.WriteLine(IdSejDeRPSS.ToString() + NumFicPMSIRPSS.ToString() + IdSejDeRPSS_Cur.ToString() + ChaineRPSS);
                    swCsvtest.WriteLine(IdSejDeRPSS.ToString() + IdSejDeRPSS.ToString());
                    
                }
                #endregion lect fichier RPSS

                return true;

            }
            catch
            {
                // Any error, whether opening a file or reading a short line, becomes a silent
                // false with the output files partly written. The finally block still closes
                // whichever streams were opened.
                return false;
            }
            finally
            {
                if (sr != null)
                    sr.Close();

                if (sw != null)
                    sw.Close();

                if (swCsvtest != null)
                    swCsvtest.Close();


            }
        }


        /// <summary>
        /// Writes five lines built from resource strings into EntreeRPSS, embedding the SortieRPSS
        /// and FichRenseigne paths and literal double quotes.
        /// </summary>
        static void CreationSortieTng_cpteProg(string EntreeRPSS, string SortieRPSS, string FichRenseigne)
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                // FileMode.Create replaces an existing file, so each run starts this file empty.
                fs = new FileStream( EntreeRPSS, FileMode.Create, FileAccess.ReadWrite );
                sw = new StreamWriter(fs, Encoding.Default);

                // Corrige retour arrière si plusieurs passages
                if( File.Exists(FichRenseigne) )
                    File.Delete(FichRenseigne);

                sw.WriteLine(StringResources.DasRAC9RY(1824) + SortieRPSS + StringResources.DasRAC9RY(1848));
                sw.WriteLine(StringResources.DasRAC9RY(1854) + FichRenseigne + StringResources.DasRAC9RY(1880));
                sw.WriteLine(StringResources.DasRAC9RY(1886) + '"' + StringResources.DasRAC9RY(1928) + '"' + StringResources.DasRAC9RY(1940) + '"' + StringResources.DasRAC9RY(1948) + '"' + StringResources.DasRAC9RY(1970));
                sw.WriteLine(StringResources.DasRAC9RY(1976));
                sw.WriteLine(StringResources.DasRAC9RY(2024));

            }
            catch (Exception e)
            {
                // The error is shown to the user but not returned, so CreaFicsInter continues to
                // goTrific after a failure here.
                string chaine = StringResources.DasRAC9RY(2074);
                chaine += StringResources.DasRAC9RY(2226);
                chaine += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                MessageBox.Show(chaine, StringResources.DasRAC9RY(2284), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The writer is closed before fs so its buffered text is flushed into the stream
                // before the stream closes.
                if( sw != null ) sw.Close();
                if( fs != null ) fs.Close();
            }	
        }

        /// <summary>
        /// Copies each line and inserts a running counter between its first 36 characters and the
        /// next 18; any characters past position 53 are dropped.
        /// </summary>
        static bool MajRPSS_VolumetrieTheorique(string FichRenseigne, string FichierRPSSSVU_creee)
        {
            StreamReader sr = new StreamReader(FichRenseigne, Encoding.Default);
            StreamWriter sw = new StreamWriter(FichierRPSSSVU_creee, false, Encoding.Default);
            string line = string.Empty;
            
            try
            {
                // Starts at 1 and rises by one per line, so the third line gets 3, formatted with
                // the resource pattern.
                int cpt = 1;

                while ((line = sr.ReadLine()) != null)
                {
                    // Needs at least 54 characters per line, the length of the layout
                    // Controle_Regroupement_RPSS writes; a shorter line throws and lands in the
                    // catch.
                    sw.WriteLine(line.Substring(0, 36) + cpt.ToString(StringResources.DasRAC9RY(2364)) + line.Substring(36, 18));
                
                    cpt++;
                   
                }

                return true;
            }
            catch ( Exception e )
            {
                // The message is two resource strings, a blank line and the exception text;
                // CreaFicsInter then receives false.
                string chaine = StringResources.DasRAC9RY(2378);
                chaine += StringResources.DasRAC9RY(2498);
                chaine += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                MessageBox.Show(chaine, StringResources.DasRAC9RY(2556), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
                return false;
            }
            finally
            {
                if (sr != null)
                    sr.Close();

                if (sw != null)
                    sw.Close();
            }	
        }
    }

}
