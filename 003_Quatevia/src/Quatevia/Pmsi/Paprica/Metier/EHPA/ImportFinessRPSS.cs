/*
 * Extracts the EHPA FINESS numbers from the cleaned RPSS file into the Paprica Access database and
 * turns them into a checked list. ImporterFichierFINESSEHPA converts FicAppli.RPSS.ficRPSSEpure to
 * CSV with any2csv and loads it into a freshly created FINESS_EHPA_TEMP table.
 * GenererTableFINESS_EHPA then keeps only rows with domicile type 3 and removes numbers that fail
 * Finess.VerifierFiness. It copies the distinct remainder into FINESS_EHPA and writes them to
 * FicAppli.ConvEHPA.ficFinessEHPARPSS. The database steps share the one AccesBD built in the
 * constructor. Most failures are reported by a message box and a false return, and outcomes are
 * recorded in Moteur.PresenceFinessEHPA and Moteur.FinessEHPAnonValides.
 */
using System;
using System.IO;
using System.Text;


using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.BD;

using System.Data;

namespace Quatevia.Pmsi.Paprica.Metier.EHPA
{
    public class ImportFinessRPSS
    {
        /// <summary>
        /// Connection helper built on Moteur.ProviderBddPaprica; every table operation of an
        /// instance goes through it.
        /// </summary>
        AccesBD monAccesBD;

        public ImportFinessRPSS()
        {
            monAccesBD = new AccesBD(Moteur.ProviderBddPaprica);
        }


        #region Méthodes publiques

        /// <summary>
        /// Returns false only when the CSV creation or the table load fails. An empty CSV counts as
        /// success: FINESS_EHPA_TEMP is left untouched and the method records that no EHPA FINESS
        /// is present.
        /// </summary>
        public bool ImporterFichierFINESSEHPA()
        {
            if (!CreerFicCsvFinessEHPA())
            {
                return false;
            }
            else
            {
                if (!Utilite.Util.TestFichierVide(FicAppli.RPSS.ficCsvImportRPSSEHPA))
                {
                    if (!CreerTableImportFinessEHPA())
                    {
                        return false;
                    }
                }
                else
                {
                    Moteur.PresenceFinessEHPA = false;
                }
                return true;
            }
        }
       
        /// <summary>
        /// Uses no database access: any2csv reads FicAppli.RPSS.ficRPSSEpure with the format
        /// FicAppli.RPSS.ficFmtRPSSEHPA found in RepAppli.Fmt to produce the CSV.
        /// </summary>
        public static bool CreerFicCsvFinessEHPA()
        {
            any2cvs.AnyToCsv monAnyToCsv = new any2cvs.AnyToCsv();

            try
            {
                monAnyToCsv.lance_any2csv(FicAppli.RPSS.ficRPSSEpure, FicAppli.RPSS.nomFicCsvImportRPSSEHPA, RepAppli.Fmt, FicAppli.RPSS.ficFmtRPSSEHPA);
                return true;
            }
            catch (Exception myException)
            {
                string sMessErr;
                sMessErr = "Problème lors de la génération du fichier d'import CSV des FINESS EHPA.";
                sMessErr += Environment.NewLine + Environment.NewLine + myException.Message;
                MessageBox.Show(sMessErr, "Paprica - Import des FINESS EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        public bool CreerTableImportFinessEHPA()
        {
            try
            {
                // The table is dropped and recreated on each import, so rows from an earlier run
                // never mix with the new CSV. The column sizes 1 and 9 match Cst.Tailles.RPSS.
                monAccesBD.doREQ_ACT("DROP TABLE FINESS_EHPA_TEMP");
                monAccesBD.doREQ_ACT("CREATE TABLE FINESS_EHPA_TEMP (TYPE_LIEU_DOMICILE TEXT(1), FINESS TEXT(9))");
                // A false return from ImporterFichier is reported here with its own message.
                // Exceptions from the DROP, CREATE or import fall to the catch below.
                if (monAccesBD.ImporterFichier(FicAppli.RPSS.ficCsvImportRPSSEHPA, "FINESS_EHPA_TEMP", Cst.Globales.baseAccess))
                {
                    return true;
                }
                else
                {
                    // Alerte si l'import échoue
                    string sMessAlerte = "Le fichier des conventions EHPA ne peut pas être importé en base de données !";
                    MessageBox.Show(sMessAlerte, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception myEx)
            {
                string sMessErr;
                sMessErr = "Problème lors du chargement des données brutes d'import des conventions EHPA.";
                sMessErr += Environment.NewLine + Environment.NewLine + myEx.Message;
                MessageBox.Show(sMessErr, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Expects FINESS_EHPA_TEMP to have been loaded by CreerTableImportFinessEHPA. It has no
        /// try block, so an exception from the DELETE or from VerifierTableNonVide reaches the
        /// caller instead of a message box.
        /// </summary>
        public bool GenererTableFINESS_EHPA()
        {
            // Suppression des enregistrements dont le type domicile n'est pas 3
            monAccesBD.doREQ_ACT("DELETE * FROM FINESS_EHPA_TEMP WHERE TYPE_LIEU_DOMICILE NOT IN ('3') OR TYPE_LIEU_DOMICILE IS NULL");

            UtilBDD utilBDD=new UtilBDD();

            // Si tous les enregistrements sont supprimés
            if (!utilBDD.VerifierTableNonVide("FINESS_EHPA_TEMP"))
            {
                // When no row has domicile type 3 there is nothing to check. The method reports
                // success, marks that no EHPA FINESS is present, and leaves FINESS_EHPA as it was.
                Moteur.PresenceFinessEHPA = false;
                return true;
            }

            // Vérification de chaque FINESS avec le contrôle de modulo
            if (!VerifierFinessEHPA())
            {
                // Each helper has already shown its own message on failure, so the false result is
                // passed up without another one.
                return false;
            }

            // Génération de la table des FINESS valides
            if (!RenseignerTableFinessEHPA())
            {
                return false;
            }

            // Si la table des FINESS EHPA n'est pas vide on génère le fichier des FINESS EHPA concernés dans le fichier RPSS
            if (utilBDD.VerifierTableNonVide("FINESS_EHPA"))
            {
                if (!GenererFichierFinessEHPA())
                {
                    return false;
                }
            }
            else
            {
                // FINESS_EHPA can be empty when every distinct number failed the check; the list
                // file is then not written.
                Moteur.PresenceFinessEHPA = false;
            }
            return true;
        }

        /// <summary>
        /// Vérifie les N° FINESS contenus dans le fichier RPSS et indique lesquels sont valides.
        /// </summary>
        /// <returns></returns>
        public bool VerifierFinessEHPA()
        {
            StreamWriter swFicLogErr = null;
            DataTable dtTableVerifFiness = null;
            try
            {
                //Pour récupérer tous les FINESS EHPA
                DataRow drDonneesRowVerifFiness;
                string sRequete;
                string sFiness;
                int iRow;
                string sMessErr;

                try
                {
                    // Reset before the loop so the flag reflects only this run; any rejected
                    // number sets it back to true.
                    Moteur.FinessEHPAnonValides = false;

                    //Le fichierLogErr
                    swFicLogErr = new StreamWriter(FicAppli.RPSS.ficLogErrFinessEHPA, true, Encoding.Default);
                    swFicLogErr.WriteLine("--------------------------------------------------");
                    swFicLogErr.WriteLine("N° FINESS EHPA non conformes dans le fichier RPSS ");
                    swFicLogErr.WriteLine("--------------------------------------------------");
                    swFicLogErr.WriteLine("N° FINESS");

		    // Mise à jour des FINESS EHPA non renseignés
		    sRequete = "UPDATE FINESS_EHPA_TEMP SET FINESS='999999999' WHERE FINESS IS NULL";
		    // A NULL FINESS could never match the equality DELETE below, so it is given
		    // '999999999' first; that value is then checked like any other.
		    monAccesBD.doREQ_ACT(sRequete);

		    // Liste des N° FINESS EHPA du fichier RPSS
                    sRequete = "SELECT DISTINCT (FINESS) FROM FINESS_EHPA_TEMP";
                    dtTableVerifFiness = monAccesBD.doREQ_SEL_DT(sRequete, "VERIF_FINESS_EHPA");

                    for (iRow = 0; iRow < dtTableVerifFiness.Rows.Count; iRow++)
                    {
                        drDonneesRowVerifFiness = dtTableVerifFiness.Rows[iRow];
                        sFiness = drDonneesRowVerifFiness[0].ToString();
                        if ( ! Finess.VerifierFiness( sFiness))
                        {
                            // The loop walks distinct values, so one DELETE removes every row
                            // carrying a rejected number. Doubling single quotes keeps the value a
                            // valid SQL string literal.
                            sRequete = "DELETE * FROM FINESS_EHPA_TEMP WHERE FINESS = '" + sFiness.Replace("'", "''") + "'";
                            monAccesBD.doREQ_ACT(sRequete);
			    // The value given to NULL entries is kept out of the log, though its rejection
			    // still sets FinessEHPAnonValides.
			    if (sFiness != "999999999")
			    {
                            	swFicLogErr.WriteLine(sFiness);
			    }

                            Moteur.FinessEHPAnonValides = true;
                        }
                    }
                    return true;
                }
                catch (Exception myException)
                {
                    sMessErr = "Problème lors de la vérification des N° FINESS du fichier RPSS.";
                    sMessErr += Environment.NewLine + Environment.NewLine + myException.Message;
                    MessageBox.Show(sMessErr, "Paprica - Import des FINESS EHPA du fichier RPSS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            finally
            {
                if (swFicLogErr != null)
                {
                    swFicLogErr.Close();
                }
                if (dtTableVerifFiness != null)
                {
                    dtTableVerifFiness.Dispose();
                }
            }
           
        }

        public bool RenseignerTableFinessEHPA()
        {
            string sMessErr;

            try
            {
                // Rebuilt from scratch each time. Because VerifierFinessEHPA has already deleted
                // rejected rows, FINESS_EHPA holds one row per distinct number that passed. For
                // example, temp rows 123456789, 123456789 and 987654321 give two rows.
                monAccesBD.doREQ_ACT("DROP TABLE FINESS_EHPA");
                monAccesBD.doREQ_ACT("CREATE TABLE FINESS_EHPA(FINESS TEXT(9))");
                monAccesBD.doREQ_ACT("INSERT INTO FINESS_EHPA(FINESS) SELECT DISTINCT(FINESS) FROM FINESS_EHPA_TEMP");
                return true;
            }
            catch (Exception myException)
            {
                sMessErr = "Problème lors de la génération de la table de travail pour l'import des conventions.";
                sMessErr += Environment.NewLine + Environment.NewLine + myException.Message;
                MessageBox.Show(sMessErr, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

        }

        public bool GenererFichierFinessEHPA()
        {
            StreamWriter swFinessEHPARPSS = null;
            DataTable dtListeFinessEHPA = null;
            try
            {
                DataRow drDonneesRowRun;
                string sRequete;
                string sFiness;

                int iFinEHPA;
                string sMessErr;

                try
                {
                    // The file is opened in append mode. It receives a title line, then one FINESS
                    // per line in ascending order.
                    swFinessEHPARPSS = new StreamWriter(FicAppli.ConvEHPA.ficFinessEHPARPSS, true, Encoding.Default);

                    // Renseignement du nom du fichier
                    swFinessEHPARPSS.WriteLine("PAPRICA - N° FINESS EHPA du fichier RPSS");
                    
                    // Génération du fichier
                    sRequete = "SELECT FINESS FROM FINESS_EHPA ORDER BY FINESS";
                    dtListeFinessEHPA = monAccesBD.doREQ_SEL_DT(sRequete, "VERIF_FINESS_EHPA");

                    for (iFinEHPA = 0; iFinEHPA < dtListeFinessEHPA.Rows.Count; iFinEHPA++)
                    {
                        drDonneesRowRun = dtListeFinessEHPA.Rows[iFinEHPA];
                        sFiness = drDonneesRowRun[0].ToString();
                        swFinessEHPARPSS.WriteLine(sFiness);
                    }

                    // Fermeture du fichier
                    swFinessEHPARPSS.Close();

                    // Test du fichier vide
                    if (!Utilite.Util.TestFichierVide(FicAppli.ConvEHPA.ficFinessEHPARPSS))
                    {
                        // The writer is closed just above so the emptiness test reads the written
                        // contents. PresenceFinessEHPA is only set to true here; otherwise it
                        // keeps its earlier value.
                        Moteur.PresenceFinessEHPA = true;
                    }

                    return true;
                }
                catch (Exception myException)
                {
                    sMessErr = "Problème lors de la génération du fichier de la liste des N° FINESS EHPA du fichier RPSS. L'erreur est la suivante : ";
                    sMessErr += Environment.NewLine + Environment.NewLine + myException.Message;
                    MessageBox.Show(sMessErr, "Paprica - Import des FINESS EHPA du fichier RPSS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

            }
            finally
            {
                // Closes the writer when an exception happened before the explicit Close; after a
                // normal run this second Close has no effect.
                if (swFinessEHPARPSS != null)
                {
                    swFinessEHPARPSS.Close();
                }
                if (dtListeFinessEHPA != null)
                {
                    dtListeFinessEHPA.Dispose();
                }
            }
            
        }
        #endregion
    }
}
