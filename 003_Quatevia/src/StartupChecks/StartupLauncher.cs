/*
 * Runs startup steps in a fixed order. An integrity check comes first and quits the application if
 * it fails. Then the year and period combo boxes are filled and saved selections restored, a
 * directory cleanup runs, and the client configuration is loaded from file. Each step runs only if
 * the earlier check succeeded.
 */
using System;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Cst;
using Quatevia.Pmsi.Paprica.Oqn.Metier;
using Quatevia.ePOP3;

namespace StartupChecks
{
    class StartupLauncher
    {
        #region méthodes statiques

        private static void ParametrageComboBoxPeriode(ComboBox comboBoxAnnee, ComboBox comboPeriod)
        {
            int i;

            comboBoxAnnee.Items.Add(Globales.anneeEnCours);

            int increment = 1;

            int years = System.Convert.ToInt32(Globales.anneeEnCours);
            // Adds one entry per element of Globales.mois; month number i+1 goes to DaysInMonth,
            // which throws past 12. For i=2 the entry uses DaysInMonth(year, 3), mois[2] and the
            // number 3.
            for (i = 0; i < Globales.mois.Length; i += increment)
            {
                comboPeriod.Items.Add(Globales.mois[0] + "1 au " + DateTime.DaysInMonth(years, i+increment) + " " + Globales.mois[i + increment - 1] + " " + System.Convert.ToString((i + increment) / increment) + " am");
            }

            comboPeriod.Items.Add("Inclus congés 2005 et 2006 ...");

            if (!string.IsNullOrEmpty(SettingsPaprica.lesSettings.AnneeIndex))
            {
                comboBoxAnnee.SelectedText = SettingsPaprica.lesSettings.AnneeLib;
                // The year combo holds a single item, so a saved index other than 0 or -1 throws
                // ArgumentOutOfRangeException, and a non-numeric index makes ToInt32 throw
                // FormatException.
                comboBoxAnnee.SelectedIndex = System.Convert.ToInt32(SettingsPaprica.lesSettings.AnneeIndex);
            }

            if (!string.IsNullOrEmpty(SettingsPaprica.lesSettings.PeriodeIndex))
            {
                comboPeriod.SelectedText = SettingsPaprica.lesSettings.PeriodeLib;
                comboPeriod.SelectedIndex = System.Convert.ToInt32(SettingsPaprica.lesSettings.PeriodeIndex);
            }
        }

        public static void RunStartup(ComboBox comboBoxAnnee, ComboBox comboPeriod, EPOPClientConfiguration config)
        {
            if (!Moteur.VerificationIntegriteApplication())
            {
                // Exit returns to the caller, so this return is what stops the remaining startup
                // steps.
                Application.Exit();
                return;
            }

            StartupLauncher.ParametrageComboBoxPeriode(comboBoxAnnee, comboPeriod);

            if (!Moteur.NettoyageRepAvantTraitement())
                return;

            PrologueMethodeFusionSuite(config);
        }

        private static void PrologueMethodeFusionSuite(EPOPClientConfiguration config)
        {
            // A null config is replaced only locally; the caller still holds null.
            if (config == null)
                config = new EPOPClientConfiguration();
            config.LoadFromFile();
        }

        #endregion
    }
}
