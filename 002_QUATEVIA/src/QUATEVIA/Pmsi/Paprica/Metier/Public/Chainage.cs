// Code métier 

using System.Windows.Forms;

using Quatevia.Pmsi.Paprica.Tri;
using Quatevia.Pmsi.Paprica.DAL;
using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace Quatevia.Pmsi.Paprica.Metier.Public
{
    internal class Chainage
    {
        /// <summary>
        /// Routine de création anonymisée
        /// </summary>
        /// <returns>Vrai si aucun problème rencontré, faux sinon</returns>
        public static bool CreaAnoPmsi()
        {
            // Runs before the two file treatments so the step 1 log and error files are set up
            // before anything is written to them.
            Util.GestionLogErrEtape1();

            // The three steps run in order and stop at the first failure, so a later step never
            // runs on the output of a failed one.
            if (!Trier.TrtAnoHosp())
            {
                MessageBox.Show("Problème dans le traitement du fichier ANO-HOSP", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!Trier.TrtHospPmsi())
            {
                MessageBox.Show("Problème dans le traitement du fichier HOSP-PMSI", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Success here means the path returned by the merge exists as a file. If it is
            // missing, the merge counts as failed.
            if (!Util.ExisteFichier(FusionAnohHospp()))
            {
                MessageBox.Show("Problème lors de la fusion ANO-HOSP / HOSP-PMSI", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Routine de chainage
        /// </summary>
        /// <returns>Vrai si aucun problème rencontré, faux sinon</returns>
        public static bool CreaRhaChain()
        {
            // The ANO-PMSI sort writes to the same step 1 log and error files that the step 2 call
            // then receives.
            if (!Trier.TriAnoPmsi(FicAppli.Chainage.LogEtape1 /* log étape 1 */, FicAppli.Chainage.ErrEtape1 /* err étape 1 */))
            {
                MessageBox.Show("Problème dans le traitement du fichier ANO-PMSI", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Only runs when the sort above succeeded.
            if (!AppelDllExternes.AppEtap2(RepAppli.Demarrage, Moteur.ChaineRacineNomTraitement, FicAppli.Chainage.LogEtape1, FicAppli.Chainage.ErrEtape1))
            {
                MessageBox.Show("Problème dans la génération du fichier de chaînage", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fusion du fichier ANO-HOSP et HOSP-PMSI
        /// </summary>
        public static string FusionAnohHospp()
        {
            // Gestion des erreurs
            string ficErreur = string.Empty;

            // Fusion des fichiers ANO-HOSP et HOSP-PMSI dans le log et err de l'étape 1
            Util.FusionAnohHospp(FicAppli.Chainage.LogEtape1);
            // Both the log and the error file of step 1 are merged before the step 1 call, which
            // then gets the error file.
            Util.FusionAnohHospp(FicAppli.Chainage.ErrEtape1);

            // Appel du traitement de l'étape 1
            ficErreur = AppelDllExternes.AppEtap1(RepAppli.Demarrage, RepAppli.Wks, FicAppli.Chainage.ErrEtape1);

            // The caller treats this as a file path and checks that it exists.
            return ficErreur;
        }
    }
}
