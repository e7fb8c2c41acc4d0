/*
 * Loads an RSF file into the RSF table of the database through the chain run by ChargerFicRSF.
 * TtPrelRSF converts the initial file with Any2ansi and normalises it into
 * MoteurPrive.FichierRSFFiltre. It then parses each line into a TypeRSF kept in
 * MoteurPrive.ColListRSF and writes a preliminary control report. After two external checks,
 * RecupDonneesRSF reduces rsfa.$$$ to one summary line per A record. ChargerDonneesRSF converts
 * that summary with the native any2csv routine, rebuilds the RSF table from it and indexes it.
 * FiltrerRSF runs only the conversion and its usable-record check.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using Quatevia.Pmsi.Paprica.Metier.Utilite;
using Quatevia.Pmsi.Paprica.Metier.Prive.RSF;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
    internal class TraiterRSF
    {

        //Variables globales
        private String strConn = String.Empty;
        /// <summary>
        /// Only ChargerDonneesRSF uses this field, and it assigns a new instance on each call.
        /// </summary>
        private static QUATEVIA.API.PP.UTILS.BD.AccesBD accesBD;

        /// <summary>
        /// Native converter from the any2csv library, called with the cdecl convention.
        /// ChargerDonneesRSF passes the input file, an output file name, the output folder and a
        /// format file, and treats a return of zero as success.
        /// </summary>
        [DllImport("any2csv", CallingConvention = CallingConvention.Cdecl)]
        private static extern int any2csvcpt(
                   String sNomFicEnt,
                   String sFicOut,
                   String sNomRepOut,
                   String sFic_Fmt
        );

        /// <summary>
        /// Méthode qui permet de lancer le chargement du fichier RSF
        /// </summary>
        /// <returns>True : le chargement a été effectué avec succès, False : échec du chargement</returns>
        public static Boolean ChargerFicRSF()
        {
            // Each step uses what the previous one left in files or in MoteurPrive, so the chain
            // stops at the first false. RecupDonneesRSF returns nothing and can fail only by
            // throwing, which lands in the catch below along with any other exception.
            try
            {
                if (!TtPrelRSF())
                {
                    return false;
                }

                if (!CtlFormatRSF.VerificationFormat())
                {
                    return false;
                }

                if (!LetCleHad.goLeclchad())
                {
                    return false;
                }

                RecupDonneesRSF();

                if (!ChargerDonneesRSF())
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                string message = "Problème lors du chargement des données de RSF en base : ";
                message += Environment.NewLine + Environment.NewLine;
                message += e.Message;

                MessageBox.Show(message, "PAPRICA - Charger le fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }


        /// <summary>
        /// Filtrage du fichier RSF
        /// </summary>
        public static Boolean FiltrerRSF()
        {
            #region Déclarations
            Int64 NbLu = 0;
            Int64 NbEcrit = 0;
            Int64 NbLit = 0;
            Int32 Longueur = 0;
            Int32 Version = 0;
            // Longueur and Version are passed to any2ansi as they are. The three counters come
            // back through ref.
            Longueur = 80;
            Version = 300;
            #endregion

            try
            {
                QUATEVIA.API.PP.UTILS.Any2ansi obj = new QUATEVIA.API.PP.UTILS.Any2ansi();
                String FicMaintenance = RepAppli.Wks + "RSFTemp.txt";
                // Any2ansi writes RSFTemp.txt in the working folder plus a log, and
                // MiseEnNormalisationRSF then produces MoteurPrive.FichierRSFFiltre from it.
                obj.any2ansi(MoteurPrive.FicRSFIni, FicMaintenance, MoteurPrive.FichierRSFFiltreLog, true, Longueur, Version,
                             ref NbLu, ref NbEcrit, ref NbLit);
                Util.MiseEnNormalisationRSF(FicMaintenance, MoteurPrive.FichierRSFFiltre);
            }
            catch (Exception e)
            {
                String message = "Problème lors du filtrage du fichier RSF.";
                message += Environment.NewLine + Environment.NewLine;
                message += e.Message;

                MessageBox.Show(message, "PAPRICA - Filtre du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // The counters are checked only after a successful conversion. Nothing read, or NbLit
            // equal to NbLu, is reported as having no usable record.
            if ((NbLu == 0) || (NbLu == NbLit))
            {
                String message = "Aucun enregistrement du fichier RSF n'est exploitable.";
                MessageBox.Show(message, "PAPRICA - Filtre du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Filtrage et contrôle préliminaire du fichier RSF
        /// </summary>
        public static Boolean TtPrelRSF()
        {
            #region Déclarations
            StreamWriter Fic = null;
            Int64 NbLu = 0;
            Int64 NbEcrit = 0;
            Int64 NbLit = 0;
            Int32 Longueur = 0;
            Int32 Version = 0;
            Longueur = 80;
            Version = 300;
            #endregion

            // Same conversion and usable-record check as FiltrerRSF. The parsing step below runs
            // only when that check passes.
            try
            {
                QUATEVIA.API.PP.UTILS.Any2ansi obj = new QUATEVIA.API.PP.UTILS.Any2ansi();
                String FicMaintenance = RepAppli.Wks + "RSFTemp.txt";
                obj.any2ansi(MoteurPrive.FicRSFIni, FicMaintenance, MoteurPrive.FichierRSFFiltreLog, true, Longueur, Version,
                             ref NbLu, ref NbEcrit, ref NbLit);
                Util.MiseEnNormalisationRSF(FicMaintenance, MoteurPrive.FichierRSFFiltre);
            }
            catch (Exception e)
            {
                String message = "Problème lors du filtrage du fichier RSF.";
                message += Environment.NewLine + Environment.NewLine;
                message += e.Message;

                MessageBox.Show(message, "PAPRICA - Filtre du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if ((NbLu == 0) || (NbLu == NbLit))
            {
                String message = "Aucun enregistrement du fichier RSF n'est exploitable.";
                MessageBox.Show(message, "PAPRICA - Filtre du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            try
            {
                int nbErrLg = 0;
                int nbErrTypeEnreg = 0;
                int nbErrFINESS = 0;
                int nbLu = 0;

                string[] listErr = File.ReadAllLines(MoteurPrive.FichierRSFFiltre, Encoding.Default);

                // ParseLigneRSF updates the four counters through ref for each line, and
                // OfType<TypeRSF>() drops the lines for which it returns null. ToArray is what
                // runs the query, so the counters are complete only after this statement.
                TypeRSF[] listTt =
                    (from l in listErr
                     select TypeRSF.ParseLigneRSF(l, ref nbErrLg, ref nbErrFINESS, ref nbErrTypeEnreg, ref nbLu))
                     .OfType<TypeRSF>().ToArray();

                MoteurPrive.ColListRSF = listTt.ToList();

                // When no line survives the parse, the method stops before writing the report.
                if (MoteurPrive.ColListRSF.Count == 0)
                {
                    String message = "Le contrôle préliminaire du fichier RSF n'a retenu aucun enregistrement. ";
                    message += "Veuillez vérifier votre fichier RSF.";
                    MessageBox.Show(message, "PIVOINE - Traitement du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // The three error counts form the single total shown in the report; for example, 2
                // length errors, 1 unknown type and 0 FINESS errors give 3.
                double nbErr = nbErrLg + nbErrTypeEnreg + nbErrFINESS;

                // The report file is overwritten on each run. The finally block closes it on both
                // the success and the error path.
                Fic = new StreamWriter(MoteurPrive.FicCtrlPrelRSF, false, Encoding.Default);
                Fic.WriteLine("");
                Fic.WriteLine("------------------------------------------------------------");
                Fic.WriteLine("CONTROLES PRELIMINAIRES DES RSF");
                Fic.WriteLine("------------------------------------------------------------");
                Fic.WriteLine("NB LIGNES LUES     : " + nbLu.ToString());
                Fic.WriteLine("NB LIGNES ERRONEES : " + nbErr.ToString());
                Fic.WriteLine("");
                Fic.WriteLine("REPARTITION DES ERREURS");
                Fic.WriteLine("");
                Fic.WriteLine("    - [LONGUEUR INCORRECTE] : " + nbErrLg.ToString());
                Fic.WriteLine("    - [TYPE INCONNU]        : " + nbErrTypeEnreg.ToString());
                Fic.WriteLine("    - [FINESS INCOHERENT]   : " + nbErrFINESS.ToString());
                Fic.WriteLine("");
                return true;
            }
            catch (Exception e)
            {
                String message = "Une erreur s'est produite lors du contrôle préliminaire du fichier RSF. ";
                message += "L'erreur est la suivante : ";
                message += Environment.NewLine + Environment.NewLine;
                message += e.Message;

                MessageBox.Show(message, "PIVOINE - Traitement du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                if (Fic != null)
                    Fic.Close();
            }
        }
        
        //Récup des donnéés nécessaires à l'import en base du RSF

        public static void RecupDonneesRSF()
        {
            String Lu = String.Empty,
                     Type = String.Empty;

            Boolean ProdRes = false;

            Double NbLus = 0;
            Double LeNoLigne = 0;

            String CptRecu = String.Empty;
            String NumFact = String.Empty;
            String DateFact = String.Empty;
            String Version = String.Empty;
            String _chaine = String.Empty;

            // ChargerDonneesRSF converts the file named here, so this method has to run before it.
            MoteurPrive.FicDonneesRSF = RepAppli.WksRsf + "DonneesRSF.txt";

            using (StreamReader Fic = new StreamReader((RepAppli.Wks + "rsfa.$$$"), Encoding.Default))
            {
                using (StreamWriter Fic2 = new StreamWriter(MoteurPrive.FicDonneesRSF, false, Encoding.Default))
                {
                    while ((Lu = Fic.ReadLine()) != null)
                    {
                        NbLus++;
                        Type = Lu.Substring(0, 1).ToUpper();
                        // A record's summary is written only when the next A line arrives or the
                        // file ends, so its flag covers every line up to that point. The fields
                        // come from the A line at offsets 20, 48, 75 and 83, the same offsets
                        // GenererRSF uses in its zero-amount records.
                        if (Type == "A")
                        {
                            // The first line has no earlier record to summarise.
                            if (NbLus != 1)
                            {
                                if (ProdRes)
                                {
                                    _chaine = "1";
                                }
                                else
                                {
                                    _chaine = "0";
                                }

                                _chaine = Convert.ToString(LeNoLigne).PadLeft(10, ' ') + CptRecu + NumFact + DateFact + Version + _chaine + Lu;
                                Fic2.WriteLine(_chaine);
                            }
                            LeNoLigne = NbLus;
                            CptRecu = Lu.Substring(20, 9).Trim().PadLeft(9, '0');
                            NumFact = Lu.Substring(48, 9).Trim().PadLeft(9, '0');
                            DateFact = Lu.Substring(75, 8);
                            Version = Lu.Substring(83, 8);
                            ProdRes = false;
                        }
                        else if (Type == "P" || Type == "H")
                        {
                            ProdRes = true;
                        }
                    }

                    // After the loop, the last A record is written. On an empty input this still
                    // emits one line with number 0, empty fields and flag 0.
                    if (ProdRes)
                    {
                        _chaine = "1";
                    }
                    else
                    {
                        _chaine = "0";
                    }

                    _chaine = Convert.ToString(LeNoLigne).PadLeft(10, ' ') + CptRecu + NumFact + DateFact + Version + _chaine;
                    Fic2.WriteLine(_chaine);
                }
            }
        }

        public static Boolean ChargerDonneesRSF()
        {
            String Requete, SQLRequest;

            try
            {
                // A new database access object is created for every load and kept in the static
                // field.
                accesBD = new QUATEVIA.API.PP.UTILS.BD.AccesBD(Moteur.ChaineProviderBddPaprica);

                Moteur.FichierFmtRSF = RepAppli.Fmt + "info_rsf.fmt";

                // The converter is told to write rsf_import.txt into RepAppli.Wks, which is this
                // path. Both must change together for the import to find the file.
                String FicOutRSF = RepAppli.Wks + "rsf_import.txt";

                // When the format file is missing, or the converter returns a nonzero code, the
                // method reports the problem and returns false, which stops the load chain.
                if (File.Exists(Moteur.FichierFmtRSF))
                {
                    if (any2csvcpt(MoteurPrive.FicDonneesRSF, "rsf_import.txt", RepAppli.Wks, Moteur.FichierFmtRSF) == 0)
                    {
                        // RSF_IMP and RSF are dropped and RSF is recreated with text columns, so
                        // every load replaces the previous contents.
                        accesBD.doREQ_ACT("DROP TABLE RSF_IMP");
                        accesBD.doREQ_ACT("DROP TABLE RSF");
                        accesBD.doREQ_ACT("CREATE TABLE RSF (CPTENR TEXT(10), NOLIGNE TEXT(10), NUMENT TEXT(9), NUMFACT TEXT(9), DATEENT TEXT(10), DATESOR TEXT(10), NATPREST TEXT(1))");

                        if (accesBD.ImporterFichier(FicOutRSF, "RSF_IMP", 1))
                        {
                            Requete = "INSERT INTO RSF ";
                            Requete += "(CPTENR, NOLIGNE, NUMENT, NUMFACT, DATEENT, DATESOR, NATPREST) ";
                            Requete += "SELECT CPTENR, NOLIGNE, NUMENT, NUMFACT, ";
                            // The first two characters, characters 3 and 4, and the last four are
                            // joined with slashes, turning ddmmyyyy into dd/mm/yyyy.
                            Requete += "LEFT$(DATEENT,2)+'/'+MID$(DATEENT,3,2)+'/'+RIGHT$(DATEENT,4), ";
                            Requete += "LEFT$(DATESOR,2)+'/'+MID$(DATESOR,3,2)+'/'+RIGHT$(DATESOR,4), ";
                            Requete += "NATPREST ";
                            Requete += "FROM RSF_IMP";

                            accesBD.doREQ_ACT(Requete);
                            // Any value that ISDATE rejects, such as an empty or malformed date,
                            // is replaced with the fixed fallback date, so both columns end up
                            // holding valid dates.
                            accesBD.doREQ_ACT("UPDATE RSF SET DATEENT='01/01/2053' WHERE NOT ISDATE(DATEENT)");
                            accesBD.doREQ_ACT("UPDATE RSF SET DATESOR='01/01/2053' WHERE NOT ISDATE(DATESOR)");

                            //## Création des indexes

                            accesBD.doREQ_ACT("CREATE INDEX idxNumEntRsf ON RSF(NUMENT) WITH IGNORE NULL");
                            // As with the NUMENT index above, WITH IGNORE NULL leaves rows whose
                            // column is null out of the index.
                            accesBD.doREQ_ACT("CREATE INDEX idxNoFactRsf ON RSF(NUMFACT) WITH IGNORE NULL");
                            accesBD.doREQ_ACT("CREATE INDEX idxDateEntRsf ON RSF(DATEENT) WITH IGNORE NULL");
                            accesBD.doREQ_ACT("CREATE INDEX idxDateSorRsf ON RSF(DATESOR) WITH IGNORE NULL");

                            //## Fin des créations des indexes

                            return true;
                        }
                        else
                        {
                            SQLRequest = "Le fichier d'import des données de RSF n'a pas pu être chargé en base de données.";
                            SQLRequest += Environment.NewLine;
                            SQLRequest += "Le traitement ne peut pas se poursuivre. Veuillez contrôler votre fichier de RSF.";

                            MessageBox.Show(SQLRequest, "PAPRICA - Fichier d'import des RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("La conversion du fichier des données de RSF a échoué.", "PAPRICA - Fichier d'import des RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("Le fichier de format des RSF est introuvable : " + Moteur.FichierFmtRSF, "PAPRICA - Fichier d'import des RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception from the DLL call or the SQL steps ends here, and the method
                // returns false.
                String message = "Une erreur s'est produite lors du chargement des données de correspondance, pour le contrôle des RPSS/RSF.";
                message += "L'erreur est la suivante : ";
                message += Environment.NewLine + Environment.NewLine + e.Message;
                MessageBox.Show(message, "PAPRICA - Contrôle de production RPSS et RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }// fin méthode ChargerDonneesRSF
    }
}
