/*
 * Runs the first two external processing stages of the chain and stops at the first failure.
 * ValidatePrerequisites prepares the step-1 log and error files, runs two sort checks, then calls
 * RunFirstStep and requires the path it returns to exist. RunSortAndPmsiStep then sorts using the
 * same step-1 log and error files and calls the second external stage. Every failure shows a
 * warning box and returns false, so callers only need the boolean.
 */
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Utilite;


namespace Pipeline
{
    internal class PipelineSteps
    {
        public static bool ValidatePrerequisites()
        {
            // Called ahead of every check, so it runs even when TrtAnoHosp then fails.
            Util.GestionLogErrEtape1();

            if (!Quatevia.Pmsi.Paprica.Tri.Trier.TrtAnoHosp())
            {
                MessageBox.Show(StringResources.DasRAC9RY(45550), StringResources.DasRAC9RY(45648), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!Quatevia.Pmsi.Paprica.Tri.Trier.TrtHospPmsi())
            {
                MessageBox.Show(StringResources.DasRAC9RY(45678), StringResources.DasRAC9RY(45778), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // RunFirstStep is executed here, not only tested, so a true result from
            // ValidatePrerequisites means step 1 has already run and left its output file.
            if (!Util.ExisteFichier(RunFirstStep()))
            {
                MessageBox.Show(StringResources.DasRAC9RY(45808), StringResources.DasRAC9RY(45906), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        public static bool RunSortAndPmsiStep()
        {
            if (!Quatevia.Pmsi.Paprica.Tri.Trier.TriAnoPmsi(Quatevia.Pmsi.Paprica.Metier.FicAppli.Chainage.LogEtape1, Quatevia.Pmsi.Paprica.Metier.FicAppli.Chainage.ErrEtape1))
            {
                MessageBox.Show(StringResources.DasRAC9RY(45936), StringResources.DasRAC9RY(46034), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!AppelDllExternes.AppEtap2(RepAppli.Demarrage, Moteur.ChaineRacineNomTraitement, Quatevia.Pmsi.Paprica.Metier.FicAppli.Chainage.LogEtape1, Quatevia.Pmsi.Paprica.Metier.FicAppli.Chainage.ErrEtape1))
            {
                MessageBox.Show(StringResources.DasRAC9RY(46064), StringResources.DasRAC9RY(46168), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Merges into both step-1 files before AppEtap1 runs, then returns AppEtap1's string
        /// unchanged; ValidatePrerequisites treats that string as a file path.
        /// </summary>
        public static string RunFirstStep()
        {
            Util.FusionAnohHospp(Quatevia.Pmsi.Paprica.Metier.FicAppli.Chainage.LogEtape1);
            Util.FusionAnohHospp(Quatevia.Pmsi.Paprica.Metier.FicAppli.Chainage.ErrEtape1);

            return AppelDllExternes.AppEtap1(RepAppli.Demarrage, RepAppli.Wks, Quatevia.Pmsi.Paprica.Metier.FicAppli.Chainage.ErrEtape1);
        }
    }
}
