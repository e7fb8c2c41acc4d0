using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Quatevia.Pmsi.Paprica.Metier.EHPA;
using UtilPOP;

namespace Quatevia.Pmsi.Paprica
{
    /// <summary>
    /// Fonctions diverses.
    /// </summary>
    public class Routines : object
    {
        #region variables privés de classe
        // Répertoire de départ de l'application exe : le serveur au lancement, puis devient le local de l'utilisateur
        private static string _cheminApplication = string.Empty;

        #endregion

        #region accesseur de classe
        /// <summary>
        /// accesseur de la propriété CheminApplication
        /// </summary>
        /// <value>accesseur de l'attribut privé CheminApplication</value>
        public static string CheminApplication
        {
            // The static value is shared by every caller, and it starts as an empty string until
            // it is assigned.
            get { return _cheminApplication; }
            set { _cheminApplication = value; }
        }
        #endregion

        #region Petites fonctions

        /// <summary>
        /// Recuperation de la version du fichier de cfg.
        /// </summary>
        /// <param name="sVersion">Version recuperee.</param>
        /// <remarks></remarks>
        public static bool RecupVersionCfg(out string sVersion)
        {
            string sRep;
            DirectoryInfo di;
            FileInfo[] afi;
            XmlTextReader xtr;
            bool bResult;

            // The path is taken from the executable's folder, not from CheminApplication.
            sRep = Application.StartupPath;
            di = new DirectoryInfo(sRep + @"\sys");

            // sVersion is set before any early return, because an out parameter must be assigned
            // on every path.
            sVersion = "";

            if (di.Exists)
            {
                // Only the first *.cfg file returned is read; any others in sys are ignored.
                afi = di.GetFiles("*.cfg"); //dossier contenant 1 seul fichier cfg
                if (afi.Length != 0)
                {
                    xtr = new XmlTextReader(afi[0].FullName);

                    try
                    {
                        while (xtr.Read())
                        {
                            // If several paprica elements exist, the last one wins; if none
                            // exists, sVersion stays empty and the method still returns true.
                            if (xtr.Name == "paprica" && xtr.NodeType == XmlNodeType.Element)
                            {
                                // lecture des différents attributs
                                sVersion = xtr.GetAttribute("version");
                            }
                        }
                        // When Read throws, Close is skipped, so the file handle stays open until
                        // the reader is collected.
                        xtr.Close();
                        bResult = true;
                    }
                    catch
                    {
                        bResult = false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return bResult;
        }

        /// <summary>
        /// Fonction CalcCtlCNAM.
        /// </summary>
        /// <returns>Signature CNAM</returns>
        /// <remarks></remarks>
        public static string CalcCtlCNAM()
        {
            // There are seven entries: six tables plus the dll. The array size must match the
            // number of assignments below, or the last one throws IndexOutOfRangeException.
            var ctl = new string[7];
            int indice = 0;
            //tables CNAM à la racine des fichier
            string rep = Application.StartupPath + @"\tables\";
            ctl[indice++] = rep + @"codegeog.tab";
            ctl[indice++] = rep + @"diagctrl.tab";
            ctl[indice++] = rep + @"hadghpec.tab";
            ctl[indice++] = rep + @"reffghad.tab";
            ctl[indice++] = rep + @"transint.tab";
            ctl[indice++] = rep + @"transstd.tab";
            //dll CNAM dans le répertoire de l'application
            ctl[indice++] = Application.StartupPath + @"\librapss.dll";

            try
            {
                // The signature covers exactly these seven files, in this order, so changing the
                // list or its order changes the value computed.
                return ControlIntegrite.CalculVersion(ctl);
            }
            catch (Exception cIntegErr)
            {
                // The new exception keeps the inner exception of the original rather than the
                // original itself, so the original stack trace is lost.
                throw new Exception("Signature CNAM erronée" + Environment.NewLine + cIntegErr.Message, cIntegErr.InnerException);
            }
            finally
            {
                ctl = null;
            }
        }

        /// <summary>
        /// Récupération du nom du fichier d'exportation TT.
        /// </summary>
        /// <returns>le nom du fichier</returns>
        /// <remarks></remarks>
        public static string RecupNomFicTt()
        {
            return Etapes.Traitement.nomFicExport;
        }

        /// <summary>
        /// Fonction d'affiche de la doc utilisateur.
        /// </summary>
        /// <remarks></remarks>
        public static void AfficheManuel()
        {
            string sAppDir;

            sAppDir = Application.StartupPath;

            Utilite.Util.Affiche(sAppDir + @"\doc\paprica.pdf");
        }

        /// <summary>
        /// Renvoie la date borné par le début et fin de mois renseigné.
        /// </summary>
        /// <param name="sDate">Date à borner.</param>
        /// <param name="bDeb">vrai début.</param>
        /// <param name="bFin">vrai fin.</param>
        /// <returns>Retourne un date qui est la date de début - 1 si bDeb à true ou la date de fin + 1 si bFin à true.</returns>
        /// <remarks></remarks>
        public static string RenvoiDateBornePlusOuMoinsUn(string sDate, bool bDeb, bool bFin)
        {
            // sDate must be in DDMMYYYY format. For example, "01032024" is read as day 01, month
            // 03, year 2024; a shorter string makes Substring throw.
            var dDate = new DateTime(Convert.ToInt32(sDate.Substring(4, 4)), Convert.ToInt32(sDate.Substring(2, 2)), Convert.ToInt32(sDate.Substring(0, 2)));

            // When neither flag is set, the result stays at DateTime's default value and is
            // formatted as "01010001".
            DateTime dDateBorne = default(DateTime);
            if (bDeb)
            {
                dDateBorne = dDate.AddDays(-1d);
            }

            // When both flags are true, the later branch wins and the result is the day after.
            if (bFin)
            {
                dDateBorne = dDate.AddDays(1d);
            }

            // The output uses the same DDMMYYYY format as the input. For example, "01032024" with
            // bDeb gives "29022024", because AddDays crosses month and leap-year boundaries.
            return dDateBorne.Day.ToString("00") + dDateBorne.Month.ToString("00") + dDateBorne.Year.ToString("0000");
        }

        /// <summary>
        /// Récupère le n° FINESS dans le fichier des paramètres pour la sécurité en cas de message d'erreur en provenance de l'EPOP.
        /// </summary>
        /// <param name="leCheminApplication">quel chemin</param>
        /// <returns></returns>
        public static string RecuperationFinessDansFichierIni(string leCheminApplication)
        {
            var di = new DirectoryInfo(leCheminApplication);
            Ini.IniFile iniSsp;

            string finess = "";
            try
            {
                //le fichier est toujours unique
                FileInfo[] fis = di.GetFiles("*.ini");
                // Only the first *.ini file is read. When the folder holds no ini file, fis[0]
                // throws and the method returns null instead of an empty string.
                iniSsp = new Ini.IniFile(fis[0].FullName);
                finess = iniSsp.IniReadValue("Param", "Finess");
            }
            catch
            {
                // null means the ini file could not be read, while an empty value means the Finess
                // key is absent or empty; callers can tell the two apart.
                return null;
            }
            return finess;
        }

        /// <summary>
        /// Récupère le répertoire de destination d'export EPOP.
        /// </summary>
        /// <param name="leCheminApplication">chemin de l'application</param>
        /// <returns>EPOP</returns>
        public static string RecuperationEpopDansFichierIni(string leCheminApplication)
        {
            var di = new DirectoryInfo(leCheminApplication);
            Ini.IniFile iniSsp;

            string repEpop = "";
            try
            {
                //le fichier est toujours unique
                FileInfo[] fis = di.GetFiles("*.ini");
                // This has the same single-ini rule as the Finess lookup; here the RepEpop key of
                // the Param section is read.
                iniSsp = new Ini.IniFile(fis[0].FullName);
                repEpop = iniSsp.IniReadValue("Param", "RepEpop");
            }
            catch
            {
                return null;
            }
            return repEpop;
        }

        /// <summary>
        /// Copie d'un fichier.
        /// </summary>
        /// <param name="sPath1">Fichier source.</param>
        /// <param name="sPath2">Fichier destination.</param>
        public static bool CopieFic(string sPath1, string sPath2)
        {
            try
            {
                // A missing source returns false before the destination is touched, so an existing
                // destination is only deleted when a copy is about to be made.
                if (File.Exists(sPath1))
                {
                    // suppression de l'original s'il existe
                    Utilite.Util.Suppr(sPath2);
                    // Copy is called without overwrite, so the deletion just above is what stops
                    // it from failing on an existing file.
                    File.Copy(sPath1, sPath2);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void LogClick(string sVal, bool bLancementValLog)
        {
            // For "FicLigErrLog", the log is shown here; when bLancementValLog is also true, it is
            // shown a second time below.
            if (sVal == "FicLigErrLog")
            {
                var traitement = new Etapes.Traitement();
                traitement.AfficheLog(sVal);
            }

            if (bLancementValLog)
            {
                //on affiche le fichier texte
                var traitement = new Etapes.Traitement();
                traitement.AfficheLog(sVal);
            }
            else
            {
                MessageBox.Show("Aucun traitement lancé, les fichiers annexes ne sont pas encore générés", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Vérifie que le chemin du fichier d'export n'est pas le répertoire d'installation de Paprica.
        /// </summary>
        /// <param name="sPath">Le chemin du fichier d'export.</param>
        /// <returns></returns>
        public static bool noSaveInInstallDirectory(string sPath)
        {
            // The comparison is a plain case-sensitive prefix test, so a different letter case or
            // a sibling folder whose name starts with the same text decides the result.
            if (sPath.StartsWith(Application.StartupPath))
            {
                MessageBox.Show(Cst.Msg.Alertes.notInInstallDirectory, "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
    }
}
