using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Etapes;

namespace Utilite
{
    public class Util
    {
        public Util()
        {
        }
        /// <summary>
        /// Enregistre la date d'execution du programme dans le fichier d'anomalie
        /// </summary>
        /// <param name="fichierLog"></param>
        public static void EnTeteAno(string fichierLog, string sVerEtap1, string sVerEtap2)
        {

            // Overwrites the anomaly file (append is false), so this header must be written before
            // any of the section headers, which all append.
            StreamWriter oFicAno = new StreamWriter(fichierLog, false, System.Text.Encoding.Default);

            oFicAno.WriteLine("-----------------------------------------------------------------");
            oFicAno.WriteLine("             CHAINAGE DES DONNEES PMSI DE L'HAD                  ");
            oFicAno.WriteLine();
            oFicAno.WriteLine("Version Etape1 : " + sVerEtap1);
            oFicAno.WriteLine("Version Etape2 : " + sVerEtap2);
            oFicAno.WriteLine("Date de traitement : " + System.DateTime.Now);
            oFicAno.WriteLine();
            oFicAno.WriteLine("Pour retrouver les enregistrements posant problème, visualiser le");
            oFicAno.WriteLine("fichier d'erreur (Menu [Visualisation]/[Erreurs de chainage])");

            oFicAno.Close();
        }
        /// <summary>
		/// Inscrit dans le fichier erreur l'en-tête de la première fusion
		/// </summary>
		/// <param name="sTemp"></param>
		public static void FusionAnohHospp(string sTemp)
        {
            // Appends, so it relies on the file already having been started by EnTeteAno; the
            // blank lines separate this section from the previous one.
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine("----------  Association entre patients et séjours  ----------");
            swErr.WriteLine();

            swErr.Close();
        }
        /// <summary>
		/// Inscrit dans le fichier erreur l'en-tête du tri ano-pmsi
		/// </summary>
		/// <param name="sTemp"></param>
		public static void TriAnoPmsi(string sTemp)
        {

            // Appends a section header; the order of calls decides the order of the sections in
            // the error file.
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine("--------  Détection de l'unicité du couple {patient, n° de séjour}  ----------");
            swErr.WriteLine();
            swErr.Close();
        }
        /// <summary>
		/// Inscrit dans le fichier erreur l'en-tête de la fusion des patients et des RPSS
		/// </summary>
		/// <param name="sTemp"></param>
		public static void FusionAnopRam(string sTemp)
        {
            // Appends a section header after the four blank lines, like the other section headers.
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine();
            swErr.WriteLine("---------------------  Association des patients aux RPSS  ---------------------");
            swErr.WriteLine();
            swErr.Close();
        }

        /// <summary>
		/// Inscrit dans le fichier erreur à la partie doublon parfait
		/// </summary>
		/// <param name="sTemp"></param>
		public static void EcriDoubParf(string sTemp)
        {

            // Appends a single line with no blank lines, so the result line (ResPafichierErreur or
            // the records) follows directly.
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            swErr.WriteLine(" - DETECTION DES DOUBLONS PARFAITS ");

            swErr.Close();
        }

        /// <summary>
		/// Inscrit dans le fichier erreur Dans la partie double clé Patient et RPSS
		/// </summary>
		/// <param name="sTemp"></param>
		public static void EcriDoubCleRss(string sTemp)
        {

            // Appends the duplicate RPSS number section, framed by blank lines.
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            swErr.WriteLine();
            swErr.WriteLine(" - DETECTION DES DOUBLONS SUR LE N° RPSS ");
            swErr.WriteLine();

            swErr.Close();
        }
        /// <summary>
		/// Inscrit dans le fichier erreur dans la partie doublon parfaits
		/// </summary>
		/// <param name="sTemp"></param>
		public static void ResPafichierErreur(string sTemp)
        {

            // Appends the result written when no perfect duplicate was found.
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            swErr.WriteLine(" => Aucun doublon détécté");

            swErr.Close();
        }
        /// <summary>
        /// Writes the summary of the patient and stay number uniqueness check; only dPro1 and dFil2
        /// are used. dFil2 = 0 means no faulty record.
        /// </summary>
        public static void NbEnrTtAnoPmsi(string sTemp, decimal dPro1, decimal dFil1, decimal dPro2, decimal dFil2)
        {
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            if (dFil2 != 0)
            {
                // The "##,##0" format groups thousands by culture, for example 12345 gives
                // "12,345" or "12 345".
                swErr.WriteLine("Sur un total de " + dPro1.ToString("##,##0") + " enregistrements lus, " + dFil2.ToString("##,##0") + " sont des enregistrements");
                swErr.WriteLine("pour lesquels le même n° de séjour a été attribué à plusieurs patients.");
                swErr.WriteLine("");
            }
            else
            {
                swErr.WriteLine("- Pas d'enregistrements erronés détéctés.");
                swErr.WriteLine("");
            }
            swErr.WriteLine("Pour retrouver les enregistrements posant problème, visualiser le");
            swErr.WriteLine("fichier d'erreur (Menu [Visualisation]/[Erreurs de chainage])");

            swErr.Close();
        }


        /// <summary>
        /// Appends one empty line to the file; each call opens and closes the file again.
        /// </summary>
        public static void LigVid(string sTemp)
        {
            StreamWriter swErr = new StreamWriter(sTemp, true, System.Text.Encoding.Default);

            swErr.WriteLine();

            swErr.Close();

        }
        /// <summary>
        /// Supprime le fichier concerné
        /// </summary>
        /// <param name="sFic"></param>
        public static void Suppr(string sFic)
        {
            // A missing file is not an error and returns quietly; only a failed delete shows a
            // message, and no exception is passed on.
            try
            {
                FileInfo pFileInfo = new FileInfo(sFic);

                if (pFileInfo.Exists == true)
                {
                    pFileInfo.Delete();
                    return;
                }
                return;
            }
            catch
            {
                MessageBox.Show("Erreur dans la suppression du fichier " + sFic, "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }
        /// <summary>
        /// Vérifie l'existence du fichier
        /// </summary>
        /// <param name="sPathFic"></param>
        /// <returns></returns>
        public static bool ExisteFichier(string sPathFic)
        {
            try
            {
                // Any exception (invalid path, access denied) is treated as "does not exist".
                FileInfo pFileInfo = new FileInfo(sPathFic);

                if (pFileInfo.Exists == true)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Copie le fichier sPath1 avec son contenu dans le fichier destination sPath2 avec son contenu
        /// </summary>
        /// <param name="sPath1"></param>
        /// <param name="sPath2"></param>
        /// <returns></returns>
        public static bool CopieFichier(string sPath1, string sPath2)
        {
            try
            {
                // Returns false without copying when the source is missing, and returns false on
                // any copy error instead of throwing.
                if (ExisteFichier(sPath1))
                {
                    // Supprimer le fichier destination s'il existe (x 266) 
                    if (ExisteFichier(sPath2))
                        Suppr(sPath2);

                    // Overwrite is set as well, so the earlier delete only matters if the file is
                    // locked or read-only in a way that Suppr handles differently.
                    File.Copy(sPath1, sPath2, true);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        ///<summary>
        /// Créée un nom de répertoire avec valeur constante à partir du jour et de l'heure
        /// Le Repertoire est : AAAA + MM + JJ + hh + mm + ss (14 car)
        ///</summary>
        ///<returns>
        /// Retourne le nom du répertoire de validation
        ///</returns>	
        public static string NomRepVal()
        {
            char[] delimiteurJj = { '/', ':' };

            DateTime dtTt = System.DateTime.Now;

            //---------
            string[] aDateCalc;
            // Relies on the current culture's short date being day/month/year with '/' or ':'
            // between the parts; for 05/03/2024 at 14:07:09 this gives "20240305140709". Another
            // date order would swap the fields.
            aDateCalc = dtTt.Date.ToString("d").Split(delimiteurJj);
            string sNomRepVal = aDateCalc[2].PadLeft(4, System.Convert.ToChar("0"))
                            + aDateCalc[1].PadLeft(2, System.Convert.ToChar("0"))
                            + aDateCalc[0].PadLeft(2, System.Convert.ToChar("0"))
                            + dtTt.Hour.ToString().PadLeft(2, System.Convert.ToChar("0"))
                            + dtTt.Minute.ToString().PadLeft(2, System.Convert.ToChar("0"))
                            + dtTt.Second.ToString().PadLeft(2, System.Convert.ToChar("0"));

            return sNomRepVal;
        }

        /// <summary>
        /// Affiche les fichiers erreurs Ano-Pmsi
        /// </summary>
        /// <param name="sVarFic"></param>
        public static void Affiche(string sVarFic)
        {
            try
            {
                if ((ExisteFichier(sVarFic)))
                {
                    // Opens the file with the application associated with its extension; a failure
                    // (for example no associated application) ends up in the catch. Under Unix the
                    // file goes to xdg-open, its path written with "/".
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        Process.Start("xdg-open", "\"" + sVarFic.Replace('\\', '/') + "\"");
                    else
                        Process.Start(sVarFic);
                }
                else
                {
                    MessageBox.Show("Le fichier demandé n'existe pas", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Le fichier ne peut s'ouvrir. Vous ne disposez peut-être pas d'application capable d'ouvrir un fichier au format PDF", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        /// <summary>
        ///Supprime les fichiers temporaires d'un chainage
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static void SuppressionFichiersTemporaires(string sPath)
        {
            // Fichier ANOHOSP1.SRT
            Util.Suppr(sPath + @"\ANOHOSP1.SRT");

            // Fichier ANOHOSP1B.SRT
            Util.Suppr(sPath + @"\ANOHOSP1B.SRT");

            // Fichier ANO-PMSI.$$$
            Util.Suppr(sPath + @"\ANO-PMSI.$$$");

            // Fichier ANO-PMSI.$$$.SRT
            Util.Suppr(sPath + @"\ANO-PMSI.$$$.SRT");

            // Fichier ANO-PMSI.$$$.SRT1
            Util.Suppr(sPath + @"\ANO-PMSI.$$$.SRT1");

            // Fichier etape1.err
            Util.Suppr(sPath + @"\etape1.err");

            // Fichier etape1.log
            Util.Suppr(sPath + @"\etape1.log");

            // Fichier fich1.ssp
            Util.Suppr(sPath + @"\fich1.ssp");

            // Fichier fich2.ssp
            Util.Suppr(sPath + @"\fich2.ssp");

            // Fichier ficinterra.txt
            Util.Suppr(sPath + @"\ficinterra.txt");

            // Fichier ficinterra.txt.srt
            Util.Suppr(sPath + @"\ficinterra.txt.srt");

            // Fichier HOSPMSI1.SRT
            Util.Suppr(sPath + @"\HOSPMSI1.SRT");

            // Fichier hospmsi.$$$
            Util.Suppr(sPath + @"\hospmsi.$$$");

            // Fichier SRPSSA.$$$.srt
            Util.Suppr(sPath + @"\SRPSSA.$$$.srt");

            //Fichier bis.txt
            Util.Suppr(sPath + @"\fic_entree.bis.txt");
        }

        #region Suppression des fichiers precedents
        /// <summary>
        /// Empties the export, log and wks folders under appPath; subfolders are kept.
        /// </summary>
        public static void SuppressionFichiersPrecedents(string appPath)
        {
            // Suppression des fichiers du dossier export
            SupprimeFichiers(appPath + @"\export");

            // Suppression des fichiers du dossier Log
            SupprimeFichiers(appPath + @"\log");

            // Suppression des fichiers du dossier wks
            SupprimeFichiers(appPath + @"\wks");
        }

        /// <summary>
        ///  supprime les fichiers présent dans la direstory
        /// </summary>
        /// <param name="sDir"></param>
        public static void SupprimeFichiers(string sDir)
        {
            // GetFiles is outside the try, so a missing folder throws to the caller instead of
            // showing the message.
            System.IO.DirectoryInfo mDirectoryInfo = new System.IO.DirectoryInfo(sDir);
            System.IO.FileInfo[] fi = mDirectoryInfo.GetFiles();

            // Stops at the first file that cannot be deleted; the files after it stay in place.
            try
            {
                // Pour tous les fichiers du dossier
                for (int i = 0; i < fi.Length; i++)
                {
                    fi[i].Delete();
                }

            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Erreur dans la suppression des fichiers du dossier " + mDirectoryInfo.Name);
            }
        }

        #endregion

        /// <summary>
        /// concatene deux fichiers
        /// </summary>
        /// <param name="sNomFic"></param>
        /// <param name="swFic"></param>
        public static void ConcatFic(string sNomFic, StreamWriter swFic)
        {
            // A missing file adds nothing; otherwise WriteLine adds a line break after the
            // content, even if the content already ends with one.
            if (File.Exists(sNomFic))
            {
                StreamReader srFic = new StreamReader(sNomFic, System.Text.Encoding.Default);
                swFic.WriteLine(srFic.ReadToEnd());
                srFic.Close();
            }
        }
        /// <summary>
        /// Teste si le fichier spécifié est vide
        /// </summary>
        /// <param name="cheminFichier">Fichier à tester</param>
        /// <returns>True si le fichier est vide, false s'il y a du contenu</returns>
        public static bool TestFichierVide(string cheminFichier)
        {

            // Returns true only for a file with no characters; a missing file throws because the
            // exception is thrown again.
            StreamReader sr = null;
            bool resultat = true;

            try
            {
                sr = new StreamReader(cheminFichier);

                if (sr.Peek() != -1)
                {
                    resultat = false;
                }
                return resultat;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }
        /// <summary>
        /// Indique si l'utilisateur courant a les droits d'administrateur du poste
        /// </summary>
        /// <returns>true si administrateur</returns>
        public static bool IsAnAdministrator()
        {
            System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }
        /// <summary>
        /// Controle la cohérence d'une date
        /// </summary>
        /// <param name="laDate">date   format ddmmyyyy</param>
        /// <returns></returns>
        public static bool IsDate(string laDate)
        {
            try
            {
                // ParseExact needs exactly 8 digits in day, month, year order; "31022024" is
                // rejected because the date does not exist.
                CultureInfo culture = new CultureInfo("fr-FR", true);
                DateTime.ParseExact(laDate, "ddMMyyyy", culture, DateTimeStyles.None);
                return true;
            }
            catch
            {
                return false;
            }


        }
        /// <summary>
        /// cohérence de la période
        /// </summary>
        /// <param name="dateDebut"></param>
        /// <param name="dateFin"></param>
        /// <returns>true si période cohérente</returns>
        public static bool ControlePeriode(string dateDebut, string dateFin)
        {
            try
            {
                CultureInfo culture = new CultureInfo("fr-FR", true);
                DateTime dtDebut = DateTime.ParseExact(dateDebut, "ddMMyyyy", culture, DateTimeStyles.None);
                DateTime dtFin = DateTime.ParseExact(dateFin, "ddMMyyyy", culture, DateTimeStyles.None);

                // Equal dates are accepted; a start after the end, or an unreadable date, returns
                // false.
                if (DateTime.Compare(dtDebut, dtFin) > 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
