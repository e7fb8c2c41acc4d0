/*
 * Prepares a period-selection screen: after an application integrity check passes, it fills a year
 * list and a month-period list, restores saved selections, and then loads the client configuration
 * from file. If the integrity check fails the application exits, and if the pre-processing cleanup
 * fails the configuration is not loaded.
 */
using System.Runtime.CompilerServices;
using System;
using System.Windows.Forms;
using Quatevia.ePOP3;
using Quatevia.Pmsi.Paprica.Metier;

namespace PeriodSetup
{
	internal class PeriodInitializer{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializePeriods(System.Windows.Forms.ComboBox yearCombo, System.Windows.Forms.ComboBox periodCombo, Quatevia.ePOP3.EPOPClientConfiguration clientConfiguration)
		{
			// Exit is requested and the method returns at once, so no list is filled on a failed
			// check.
			if (!Quatevia.Pmsi.Paprica.Metier.Moteur.VerificationIntegriteApplication())
			{
				System.Windows.Forms.Application.Exit();
				return;
			}
			FillPeriodLists(yearCombo, periodCombo);
			// Runs after the lists are filled, so a failed cleanup still leaves the combos
			// populated.
			if (!Quatevia.Pmsi.Paprica.Metier.Moteur.NettoyageRepAvantTraitement())
			{
				return;
			}
			LoadClientConfiguration(clientConfiguration);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void FillPeriodLists(System.Windows.Forms.ComboBox yearCombo, System.Windows.Forms.ComboBox periodCombo)
		{
			yearCombo.Items.Add(Quatevia.Pmsi.Paprica.Cst.Globales.anneeEnCours);
			int step = 1;
			int year = Convert.ToInt32(Quatevia.Pmsi.Paprica.Cst.Globales.anneeEnCours);
			int monthIndex = 0;
			// Adds one entry per element of mois, where entry i describes month i+1 of the current
			// year; for example, i = 1 gives DaysInMonth(year, 2), which is 28 or 29, and month
			// number "2". More than 12 elements would make DaysInMonth throw.
			while (monthIndex < Quatevia.Pmsi.Paprica.Cst.Globales.mois.Length)
			{
				System.Windows.Forms.ComboBox.ObjectCollection items = periodCombo.Items;
				object[] parts = new object[9];
				parts[0] = Resources.StringTable.GetString(0);
				parts[1] = Quatevia.Pmsi.Paprica.Cst.Globales.mois[0];
				parts[2] = Resources.StringTable.GetString(18);
				parts[3] = System.DateTime.DaysInMonth(year, monthIndex + step);
				parts[4] = Resources.StringTable.GetString(30);
				parts[5] = Quatevia.Pmsi.Paprica.Cst.Globales.mois[monthIndex + step - 1];
				parts[6] = Resources.StringTable.GetString(36);
				parts[7] = Convert.ToString((monthIndex + step) / step);
				parts[8] = Resources.StringTable.GetString(46);
				items.Add(string.Concat(parts));
				monthIndex += step;
			}
			// Appended after all the monthly entries, so it is always the last item.
			periodCombo.Items.Add(Resources.StringTable.GetString(52));
			if (!string.IsNullOrEmpty(Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.AnneeIndex))
			{
				yearCombo.SelectedText = Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.AnneeLib;
				// The saved index must parse as an integer and fall within the list, or an
				// exception is thrown.
				yearCombo.SelectedIndex = Convert.ToInt32(Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.AnneeIndex);
			}
			if (!string.IsNullOrEmpty(Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.PeriodeIndex))
			{
				periodCombo.SelectedText = Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.PeriodeLib;
				periodCombo.SelectedIndex = Convert.ToInt32(Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.PeriodeIndex);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LoadClientConfiguration(Quatevia.ePOP3.EPOPClientConfiguration configuration)
		{
			// A null argument is replaced with a new configuration before it is loaded.
			configuration = configuration ?? new Quatevia.ePOP3.EPOPClientConfiguration();
			configuration.LoadFromFile();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PeriodInitializer()
		{
			// Runs on each construction. The static InitializePeriods does not pass through here.
			Startup.AppBootstrap.Initialize();
		}
	}
}
