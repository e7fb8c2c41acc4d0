using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace Quatevia.Pmsi.Paprica.Metier.FichComp
{
    using Quatevia.Pmsi.Paprica.Modeles;
    using Quatevia.Pmsi.Paprica.Libttficpat;

    /// <summary>
    /// Gestion des fichiers complémentaires
    /// </summary>
    public class GestionFichComp
    {

        /// <summary>
        /// Gère les étapes du traitement des fichiers complémentaires.
        /// Les fichiers complémentaires sont des tables Access métier qui alimentent la base TTF
        /// de façon à obtenir des droits pour des RUM de type U ou J.
        /// </summary>
        /// <returns>Vrai en cas d'exécution sans erreur bloquante</returns>
        public static bool TraiterFichComp()
        {
            // No configured path means there is no supplementary file, and this counts as success.
            // A configured path that is missing blocks the run.
            try
            {
                //si pas de chemin comp => sors
                if (string.IsNullOrEmpty(ImportSession.FichierCompCheminCourant()))
                    return true;

                //contrôle présence
                if (!File.Exists(ImportSession.FichierCompCheminCourant()))
                {
                    System.Windows.Forms.MessageBox.Show(
                        "Le fichier complémentaire est inexistant." + Environment.NewLine + "Les traitements ne peuvent pas se lancer",
                        "Paprica... Informations",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return false;
                }

                //copier le fichier comp dans le répertoire application 
                ImportSession.FichierCompCopy(ImportSession.FichierCompCheminCourant());

                //pré-traitement (formatage des fichiers)
                string sFichCompCodeActeDest = RepAppli.FichComp + FichAccessComp.CODE_ACTE;
                // The procedure-code file must be reformatted before tt_MED, which reads the
                // reformatted copy from the work folder.
                TraiterFichCompCama(ImportSession.FichierCompCheminCourant(), sFichCompCodeActeDest);

                CFichComp cFichComp = new CFichComp(Moteur.ChaineProviderBddPaprica);

                //Intégrer les fichiers complémentaires dans la base wks
                string sFichCompUM = RepAppli.FichComp + FichAccessComp.UM;
                string sFmtCompUM = RepAppli.Fmt + FmtFichAccessComp.UM;

                // The output folder is created before any engine call writes into it.
                if (!Directory.Exists(RepAppli.FichCompOut))
                    Directory.CreateDirectory(RepAppli.FichCompOut);

                cFichComp.CreerTabCor(sFichCompUM, sFmtCompUM, RepAppli.FichCompOut);

                string sFichCompRapss = RepAppli.FichComp + FichAccessComp.RAPSS;
                string sFmtCompRapss = RepAppli.Fmt + FmtFichAccessComp.RAPSS;
                cFichComp.Creer_RAPSS_Admin(sFichCompRapss, sFmtCompRapss, RepAppli.FichCompOut);

                string sFmtCompActe = RepAppli.Fmt + FmtFichAccessComp.ACTE;
                cFichComp.ImporterCodesUCD(RepAppli.Ref + "REF__UCDCOMP.TXT", RepAppli.Wks);

                // Only -1 is treated as blocking here. In that case no result is copied and the
                // flag below stays unset.
                int iRet = cFichComp.tt_MED(Moteur.ChaineNoFiness, Moteur.ChaineAnnee, Moteur.ChainePeriode, sFichCompCodeActeDest, sFmtCompActe, RepAppli.FichCompOut);

                if (iRet == -1)
                    return false;

                // on indique à la couche métier de tenir compte des fichiers complémentaires en fin de traitement
                ImportSession.TraiterFichComp = true;

                //copier les fichiers résultats et log dans l'environnement de l'application
                Routines.CopieFic(RepAppli.FichCompOut + FichComp.ext_HOP_COR, RepAppli.Wks + Moteur.ChaineRacineNomTraitement + Wks.HOP_COR);
                // Each result goes to two places: a copy under the work area name used by the
                // later steps, and a copy under the log folder name.
                Routines.CopieFic(RepAppli.FichCompOut + FichComp.ext_HOP_COR, RepAppli.Log + Moteur.ChaineRacineNomTraitement + FichComp.ext_HOP_COR);

                Routines.CopieFic(RepAppli.FichCompOut + FichComp.ext_HOP_RAPSSADMIN, RepAppli.Wks + Moteur.ChaineRacineNomTraitement + Wks.HOP_RAPSSADMIN);
                Routines.CopieFic(RepAppli.FichCompOut + FichComp.ext_HOP_RAPSSADMIN, RepAppli.Log + Moteur.ChaineRacineNomTraitement + FichComp.ext_HOP_RAPSSADMIN);

                // The result file is copied to the work area only if it exists. If it is missing,
                // the user is warned and processing stops.
                if (File.Exists(RepAppli.FichCompOut + FichComp.ext_remplace_action_comp))
                    Routines.CopieFic(RepAppli.FichCompOut + FichComp.ext_remplace_action_comp, RepAppli.Wks + Moteur.ChaineRacineNomTraitement + Wks.remplace_action);
                else
                {
                    MessageBox.Show("Le fichier '" + FichCompCStr.remplace_action_onco + "' est manquant dans le répertoire de travail" + Environment.NewLine + "Les traitements ne peuvent pas se lancer",
                                    "Paprica... Informations",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                    return false;
                }

                return true;
            }

            catch (Exception e)
            {
                // Every unexpected exception is shown to the user and turned into a false return,
                // so callers never see the exception.
                MessageBox.Show(
                    "Un problème est survenue pendant le traitement des fichiers complémentaires. Détail de l'erreur :" + Environment.NewLine +
                    e.Message,
                    "Paprica... Exclamation",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                return false;
            }

        }





        /// <summary>
        /// Retire la partie médico-sociale du fichier des codes CaMa.
        /// Ajout partie administrative à blanc
        /// </summary>
        /// <param name="sCaMaDest">Chemin du fichier d'où doit être retiré la partie médico-sociale</param>
        /// <param name="sCaMASource">Chemin du fichier à compléter qui ne comporte pas la partie médico-sociale</param>
        private static void TraiterFichCompCama(string sCaMaDest, string sCaMASource)
        {
            int iOCC = 92;
            string sLigne = string.Empty;

            StringBuilder sTampon = null;
            StreamReader sr = null;
            StreamWriter sw = null;

            try
            {
                sTampon = new StringBuilder();

                // The first argument is the file read and the second is the file overwritten. The
                // call site passes the configured file first and the work copy second.
                sr = new StreamReader(sCaMaDest, System.Text.Encoding.Default);
                sw = new StreamWriter(sCaMASource, false, System.Text.Encoding.Default);


                // Retire la partie médico-sociale du fichier des codes CaMa.
                while ((sLigne = sr.ReadLine()) != null)
                {
                    // The buffer is reused for every line, so it is cleared first. Otherwise each
                    // output line would carry the text of the previous ones.
                    sTampon.Remove(0, sTampon.Length);

                    if (sLigne.Length == iOCC)
                    {
                        // Only lines exactly 92 characters long are reformatted. Columns 31-40 and
                        // 49-56 are skipped, and 9+2+20+8+35 = 74 characters are kept in their
                        // original order.
                        sTampon.Append(sLigne.Substring(0, 9)); //RHA
                        sTampon.Append(sLigne.Substring(9, 2)); //Numéro de séquence
                        sTampon.Append(sLigne.Substring(11, 20)); //Libellé ligne
                        sTampon.Append(sLigne.Substring(41, 8));//Date ligne
                        sTampon.Append(sLigne.Substring(57, 35)); //Code actes + mention
                        //ajout de la partie administrative à blanc
                        sTampon.Append("2222222222222222222222222222222222222222222222222".
                                        PadLeft(93, '2').Substring(1));
                        sTampon.Append(string.Empty.PadLeft(30));
                    }

                    else
                    {
                        // A line of any other length, including an empty one, is written through
                        // unchanged.
                        sTampon.Append(sLigne);
                    }

                    sw.WriteLine(sTampon.ToString());
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Both streams are closed even when reading or writing throws, so the files are
                // not left locked. The exception still reaches the caller's handler.
                if (sr != null)
                    sr.Close();

                if (sw != null)
                    sw.Close();
            }
        }
    }
}
