using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier.EHPA;
using UtilPOP;

namespace Quatevia.Pmsi.Paprica
{
    /// <summary>
    /// Appels des dll externes
    /// </summary>
    /// <remarks></remarks>
    public class AppelDllExternes
    {
        /// <summary>
        /// Appel de la dll pour définir les RAPSS de l'export
        /// </summary>
        /// <param name="ficIni">Fichier Ini.</param>
        /// <param name="sdatedeb">Date de début.</param>
        /// <param name="sdatefin">Date de fin.</param>
        /// <returns>Entier : 0 si OK</returns>
        /// <remarks>ATTENTION : ficIni doit se terminer par \ pour les appels de fonction dll</remarks>
        [DllImport("librapss.dll", EntryPoint = "genere_rapss", CallingConvention = CallingConvention.Cdecl)]
        private static extern int genere_rapss(string ficIni, string sdatedeb, string sdatefin);

        /// <summary>
        /// Appel de la dll etape2
        /// </summary>
        /// <param name="drep">Répertoire de travail.</param>
        /// <param name="fnoext">Extensions des fichiers à lire.</param>
        /// <returns>Entier : 0 si OK</returns>
        /// <remarks>ATTENTION : drep doit se terminer par \ pour les appels de fonction dll</remarks>
        [DllImport("etape2.dll", EntryPoint = "etape2", CallingConvention = CallingConvention.Cdecl)]
        private static extern int etape2(string drep, string fnoext);

        /// <summary>
        /// Appel de la dll trific
        /// </summary>
        /// <param name="sNomFicSSP">Fichier à trier.</param>
        /// <param name="dNbLigTT">Nombre total de lignes.</param>
        /// <param name="dNbLigFilt">Nombre de lignes filtrées.</param>
        /// <returns>Entier : 0 si OK</returns>
        [DllImport("trific.dll", EntryPoint = "trific", CallingConvention = CallingConvention.Cdecl)]
        private static extern int trific(string sNomFicSSP, out ulong dNbLigTT, out ulong dNbLigFilt);

        /// <summary>
        /// Appel de ma fonction Génération des RAPSS
        /// </summary>
        /// <param name="ficIni">Fichier Ini.</param>
        /// <param name="sdatedeb">Date de début.</param>
        /// <param name="sdatefin">Date de fin.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        private static int goGenere_rapss(string ficIni, string sdatedeb, string sdatefin)
        {
            int iResultGen;

            // The native result passes straight through; 0 means success, and any other value is
            // for the caller to report.
            iResultGen = genere_rapss(ficIni, sdatedeb, sdatefin);
            return iResultGen;
        }

        /// <summary>
        /// Appel de ma fonction Etape 1 à partir des .NET
        /// </summary>
        /// <param name="drep">Répertoire de sortie.</param>
        /// <param name="ficanohosp">Fichier ANO-HOSP.</param>
        /// <param name="fhosppmsi">Fichier HOSP-PMSI.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        private static int goLance_etape1(string drep, string ficanohosp, string fhosppmsi)
        {
            // Variables
            int iRes = 0;

            // Traitement
            try
            {
                // Etape1Cs reads ANOHOSP1.SRT and HOSPMSI1.SRT and writes into OutputDir; every
                // path here is built by AppEtap1.
                var etape1 = new GenrsaAndPaprica.Etape1Cs();
                etape1.AnoHospFile = ficanohosp;
                etape1.HospPmsiFile = fhosppmsi;
                etape1.OutputDir = drep;
                etape1.Process();
            }
            catch (Exception ex)
            {
                // A failure of step 1 turns into 1, and the exception text is shown in a dialog,
                // so this runs only on the UI thread.
                iRes = 1;
                MessageBox.Show(ex.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return iRes;
        }

        /// <summary>
        /// Appel de ma fonction Etape 2
        /// </summary>
        /// <param name="drep">Répertoire de travail.</param>
        /// <param name="fnoext">Extensions des fichiers à lire.</param>
        /// <returns></returns>
        private static int goLance_etape2(string drep, string fnoext)
        {
            // drep must end with a backslash when it reaches the native step-2 library; AppEtap2
            // appends it.
            return etape2(drep, fnoext);
        }

        /// <summary>
        /// Public wrapper around the native sort; both counters come back as out values set by
        /// trific.
        /// </summary>
        public static int goTrific(string sNomFicSSP, out ulong dNbLigTT, out ulong dNbLigFilt)
        {
            return trific(sNomFicSSP, out dNbLigTT, out dNbLigFilt);
        }

        /// <summary>
        /// Génère les Zones calculées du fichier RPSS.
        /// </summary>
        /// <param name="sAppDir">Chemin de l'application</param>
        /// <param name="sDateDeb">La date de début du mois concerné.</param>
        /// <param name="sDateFin">La date de fin du mois.</param>
        /// <returns>un int : 0 si ok</returns>
        public static int AppGenrapss(string sAppDir, string sDateDeb, string sDateFin)
        {
            // This catch also covers a missing librapss.dll or a missing entry point, which the
            // runtime raises on the first call; those cases return -1.
            try
            {
                // The ini file always sits directly under sAppDir, so sAppDir must not already end
                // with a backslash, or the path gets a double separator.
                return goGenere_rapss(sAppDir + @"\paprica.ini", sDateDeb, sDateFin);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Chaînage.
        /// </summary>
        /// <param name="appPath">Le chemin de l'application.</param>
        /// <param name="sEtapFolder">Le répertoire de travail.</param>
        /// <param name="fichierErr">Le fichier d'erreurs.</param>
        /// <returns>La chaîne ERREUR si il y a une erreur, le chemin du fichier si OK</returns>
        public static string AppEtap1(string appPath, string sEtapFolder, string fichierErr)
        {
            // Codes other than 0 from step 1 are appended to fichierErr, and the caller only sees
            // the "ERREUR" string.
            int num;

            try
            {
                // The working folder is passed with a trailing backslash, and the two sorted
                // inputs are passed by their fixed names in that same folder.
                num = goLance_etape1(sEtapFolder + @"\",
                                     sEtapFolder + @"\ANOHOSP1.SRT",
                                     sEtapFolder + @"\HOSPMSI1.SRT");
                switch (num)
                {
                    case 0:
                        // On success, the caller gets the path of the ANO-PMSI.$$$ file that step
                        // 1 produced in the working folder.
                        return sEtapFolder + @"\ANO-PMSI.$$$";

                    default:
                        // The error file is opened in append mode, so several runs pile up in one
                        // file; the writer is not closed if WriteLine throws.
                        var sw = new StreamWriter(fichierErr, true, Encoding.Default);
                        sw.WriteLine("Résultat de la création du fichier ANO-PMSI : " + (num));
                        sw.Close();
                        // The sentinel "ERREUR" takes the place of a path, so callers must compare
                        // against it before using the result as a file name.
                        return "ERREUR";
                }
            }
            catch
            {
                // Any exception, including an I/O failure while writing fichierErr, gives the same
                // sentinel with no trace of its own.
                return "ERREUR";
            }
        }

        /// <summary>
        /// Application de l'étape 2.
        /// </summary>
        /// <param name="sEtapFolder">Le répertoire de travail.</param>
        /// <param name="sNoExt">Le répertoire de destination.</param>
        /// <param name="fichierLog">Le fichier de log.</param>
        /// <param name="fichierErr">Le nom du fichier d'erreurs.</param>
        /// <returns>Vrai si traitement Ok, faux si problème</returns>
        public static bool AppEtap2(string sEtapFolder, string sNoExt, string fichierLog, string fichierErr)
        {
            int num;

            // The log and error files are passed to FusionAnopRam before step 2 runs; this order
            // is kept as is.
            Utilite.Util.FusionAnopRam(fichierLog);
            Utilite.Util.FusionAnopRam(fichierErr);
            try
            {
                // sNoExt goes to the native step 2 unchanged, and the working folder gets the
                // trailing backslash it requires.
                num = goLance_etape2(sEtapFolder + @"\", sNoExt);
                switch (num)
                {
                    case 0:
                        return true;

                    default:
                        var sw = new StreamWriter(fichierErr, true, Encoding.Default);
                        // Only the numeric code from step 2 is recorded, appended after whatever
                        // FusionAnopRam left in the file.
                        sw.WriteLine("Résultat du chaînage : " + (num));
                        sw.Close();
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
