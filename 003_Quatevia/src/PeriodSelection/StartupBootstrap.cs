/*
 * Prepares a period-selection screen at startup. It checks application integrity and exits if that
 * fails, fills the year and period combo boxes, and cleans a working directory. It loads the
 * client configuration only if the cleanup succeeds. A failed cleanup leaves the combos filled but
 * no configuration loaded.
 */
using System;
using System.Windows.Forms;
using Quatevia.ePOP3;
using Quatevia.Pmsi.Paprica.Cst;
using Quatevia.Pmsi.Paprica.Metier;

namespace PeriodSelection
{
    using System.Resources;
    internal class StartupBootstrap
    {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void RunStartup(ComboBox yearCombo, ComboBox periodCombo, Quatevia.ePOP3.EPOPClientConfiguration clientConfiguration)
        {
            if (Moteur.VerificationIntegriteApplication() == false)
            {
                // Returning right after Exit keeps the combos from being filled while the
                // application shuts down.
                Application.Exit();
                return;
            }
            
            FillPeriodCombos(yearCombo, periodCombo);

            if (Moteur.NettoyageRepAvantTraitement() == false)
            {
                return;
            }

            LoadClientConfiguration(clientConfiguration);
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void FillPeriodCombos(ComboBox yearCombo, System.Windows.Forms.ComboBox periodCombo)
        {
            yearCombo.Items.Add(Quatevia.Pmsi.Paprica.Cst.Globales.anneeEnCours);
            int step = 1;
            int year = Convert.ToInt32(Quatevia.Pmsi.Paprica.Cst.Globales.anneeEnCours);
            // Because step is 1, index + step is the month number, so index 2 gives month 3: its
            // day count in the current year, mois[2], and the ordinal 3.
            for (int index = 0; index < Quatevia.Pmsi.Paprica.Cst.Globales.mois.Length; index += step)
            {
                periodCombo.Items.Add(LocalizedStrings.FOmq02DLI(22392) + Quatevia.Pmsi.Paprica.Cst.Globales.mois[0] + LocalizedStrings.FOmq02DLI(22410) + DateTime.DaysInMonth(year, index + step) + LocalizedStrings.FOmq02DLI(22422) + Quatevia.Pmsi.Paprica.Cst.Globales.mois[index + step - 1] + LocalizedStrings.FOmq02DLI(22428) + Convert.ToString((index + step) / step) + LocalizedStrings.FOmq02DLI(22438));
            }
            // This one entry goes after the months, so the last valid period index equals
            // mois.Length.
            periodCombo.Items.Add(LocalizedStrings.FOmq02DLI(22444));


            // Each saved selection is restored only when its index string is non-empty, and
            // Convert.ToInt32 throws on non-numeric text.
            if (string.IsNullOrEmpty(SettingsPaprica.lesSettings.AnneeIndex) == false)
            {
                yearCombo.SelectedText = SettingsPaprica.lesSettings.AnneeLib;
                yearCombo.SelectedIndex = Convert.ToInt32(SettingsPaprica.lesSettings.AnneeIndex);
            }

            if (string.IsNullOrEmpty(SettingsPaprica.lesSettings.PeriodeIndex) == false)
            {
                periodCombo.SelectedText = SettingsPaprica.lesSettings.PeriodeLib;
                periodCombo.SelectedIndex = Convert.ToInt32(SettingsPaprica.lesSettings.PeriodeIndex);
            }
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void LoadClientConfiguration(EPOPClientConfiguration clientConfiguration)
        {
            if (clientConfiguration == null)
            {
                // The parameter is passed by value, so a replacement created here is loaded but
                // never reaches the caller.
                clientConfiguration = new EPOPClientConfiguration();
            }
            clientConfiguration.LoadFromFile();
        }
    }
}
