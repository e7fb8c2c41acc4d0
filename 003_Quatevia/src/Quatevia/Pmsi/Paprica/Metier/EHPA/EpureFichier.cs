/*
 * Cleans the EHPA convention import file by line length and reports on the result. CreerFichier
 * runs Any2ansi on Moteur.FichierImportConvEHPA. It writes the result to
 * FicAppli.ConvEHPA.ficImportEpure and a log to FicAppli.ConvEHPA.ficLogEpure. It then records in
 * Moteur.OKpourImportConvEHPA whether any line can be imported. GenerationFicLogErr builds the
 * error report from that same log file, so it only has content to copy after CreerFichier has run.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Quatevia.Pmsi.Paprica.Metier.EHPA
{
    /// <summary>
    /// Epure un fichier d'import en fonction des longueurs et positions des données
    /// </summary>
    public class EpureFichier
    {
        public EpureFichier()
        {
        }

        #region methodes
        /// <summary>
        /// Epure le fichier d'import.
        /// </summary>
        /// <returns></returns>
        public static bool CreerFichier()
        {
            // compteurs rendus par any2ansi : lignes lues, lignes trop courtes, lignes trop longues
            long iNbLgLues = 0;
            long iNbLgCourtes = 0;
            long iNbLgLongues = 0;

            int tailleLigneEntree = 0;
            int tailleLigneSortie = 0;

            QUATEVIA.API.PP.UTILS.Any2ansi monEpure = new QUATEVIA.API.PP.UTILS.Any2ansi();

            // Input and output lengths come from the same constant, so both the expected input
            // length and the output length are 26 characters.
            tailleLigneEntree = Cst.Tailles.ConvEHPA.ligneFicEntree;
            tailleLigneSortie = Cst.Tailles.ConvEHPA.ligneFicEntree;

            try
            {
                    // The three counters are filled through ref and read by the length check
                    // below. If this call throws, the method returns before that check, so zero
                    // counters are never tested.
                    monEpure.any2ansi(Moteur.FichierImportConvEHPA,
                        // fichier en entrée
                        FicAppli.ConvEHPA.ficImportEpure, // fichier résultat
                        FicAppli.ConvEHPA.ficLogEpure, // log
                        true, tailleLigneEntree, tailleLigneSortie, ref iNbLgLues, ref iNbLgCourtes, ref iNbLgLongues);
                }
            catch (Exception myException)
            {
                // On an exception the method returns false without touching
                // Moteur.OKpourImportConvEHPA, which keeps whatever value it had before.
                string sMessErr;
                sMessErr = "Problème lors de l'épuration du fichier d'import des conventions EHPA " + Moteur.FichierImportConvEHPA;
                sMessErr += Environment.NewLine + Environment.NewLine + myException.Message;
                MessageBox.Show(sMessErr, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }


            // L'import est refusé quand aucune ligne n'a la longueur attendue (fichier vide compris).
            if (iNbLgLues == iNbLgCourtes + iNbLgLongues)
            {
                // Example: 10 lines read with 4 short and 6 long gives 10 == 10, so the import is
                // refused. With 3 short and 2 long, 5 lines keep the expected length and the
                // import goes ahead.
                Moteur.OKpourImportConvEHPA = false;
                string sMessErr;
                sMessErr = "Problème lors de l'épuration du fichier d'import des conventions EHPA " + Moteur.FichierImportConvEHPA;
                sMessErr += Environment.NewLine + Environment.NewLine;
                sMessErr += "Aucun enregistrement ne peut être importé en base";
                MessageBox.Show(sMessErr, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // The flag is set to true only here, once at least one line had the expected length.
            Moteur.OKpourImportConvEHPA = true;
            return true;
        }

        /// <summary>
        /// Génération du fichier de log des erreurs lors de l'import du fichier des conventions.
        /// </summary>
        public static bool GenerationFicLogErr()
        {
            // The writer is declared outside both try blocks so the finally can close it on every
            // return path, including the inner catch.
            StreamWriter swImportConvEHPA = null;
            try
            {
                string sMessErr;

                try
                {
                    // The writer opens in append mode, so the previous report is deleted first to
                    // keep the file to the current run only.
                    Utilite.Util.Suppr(FicAppli.ConvEHPA.ficLogErr);
                    swImportConvEHPA = new StreamWriter(FicAppli.ConvEHPA.ficLogErr, true, Encoding.Default);
                    swImportConvEHPA.WriteLine("/********************************************************************/");
                    swImportConvEHPA.WriteLine("/            RAPPORT D'IMPORTATION DES CONVENTIONS EHPA              /");
                    swImportConvEHPA.WriteLine("/********************************************************************/");
                    swImportConvEHPA.WriteLine();

                    swImportConvEHPA.WriteLine("--------------------------------------------------------------------");
                    swImportConvEHPA.WriteLine("Enregistrements non conformes : longueur incorrecte");
                    swImportConvEHPA.WriteLine("--------------------------------------------------------------------");

                    // Copies the Any2ansi log written by CreerFichier under the header just
                    // written.
                    Utilite.Util.ConcatFic(FicAppli.ConvEHPA.ficLogEpure, swImportConvEHPA);

                    return true;
                }
                catch (Exception myException)
                {
                    sMessErr = "Problème lors de la génération du fichier de log des erreurs du fichier d'import des conventions EHPA.";
                    sMessErr += Environment.NewLine + Environment.NewLine + myException.Message;
                    MessageBox.Show(sMessErr, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            finally
            {
                if (swImportConvEHPA != null)
                {
                    swImportConvEHPA.Close();
                }
            }     
        }
        #endregion
    }
}
