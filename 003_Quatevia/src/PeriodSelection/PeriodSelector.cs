/*
 * Fills the year and period combo boxes and restores the saved choices, then loads the ePOP client
 * configuration from file. CheckAndInitialize fixes the order: integrity check, list filling,
 * directory cleanup, configuration load. A failed check or cleanup stops the remaining steps.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Cst;
using Quatevia.ePOP3;

namespace PeriodSelection
{
    internal class PeriodSelector
    {

        /// <summary>
        /// Vérification de l'application et chargement des listes année / période
        /// </summary>
        /// <param name="comboBoxAnnee"></param>
        /// <param name="comboBoxPeriode"></param>
        /// <param name="configuration"></param>
        public static void CheckAndInitialize(ComboBox comboBoxAnnee, ComboBox comboBoxPeriode, EPOPClientConfiguration configuration)
        {

            // A failed integrity check requests exit and returns at once, so no list is filled and
            // no configuration loaded.
            if (!Moteur.VerificationIntegriteApplication()) { Application.Exit(); return; }

            ///on charge
            ComboBoxAnnee(comboBoxAnnee, comboBoxPeriode);

            // If cleanup fails, the combo boxes stay filled but the ePOP configuration is not
            // loaded.
            if (!Moteur.NettoyageRepAvantTraitement()) return;

            ///on charge la config ePOP
            ChargerConfigurationePOP3(configuration);
        }

        private static void ComboBoxAnnee(ComboBox comboBoxAnnee, ComboBox comboBoxPeriode)
        {
            comboBoxAnnee.Items.Add(Globales.anneeEnCours);

            // The year must parse as an integer because DaysInMonth needs it; month 2 of a leap
            // year gives 29 in its label.
            int annee = Convert.ToInt32(Globales.anneeEnCours);

            // The month number is 1-based, so the last month is read at index numeroMois - 1.
            for (int numeroMois = 1; numeroMois <= Globales.mois.Length; numeroMois++)
            {
                comboBoxPeriode.Items.Add(string.Concat(
                    StringTable.Get(25082),
                    Globales.mois[0],
                    StringTable.Get(25100),
                    DateTime.DaysInMonth(annee, numeroMois),
                    StringTable.Get(25112),
                    Globales.mois[numeroMois - 1],
                    StringTable.Get(25118),
                    Convert.ToString(numeroMois),
                    StringTable.Get(25128)));
            }

            // One extra entry follows the monthly ones.
            comboBoxPeriode.Items.Add(StringTable.Get(25134));

            if (!string.IsNullOrEmpty(SettingsPaprica.lesSettings.AnneeIndex))
            {
                comboBoxAnnee.SelectedText = SettingsPaprica.lesSettings.AnneeLib;
                // The saved index must parse and lie within the filled items, or the assignment
                // throws.
                comboBoxAnnee.SelectedIndex = Convert.ToInt32(SettingsPaprica.lesSettings.AnneeIndex);
            }

            if (!string.IsNullOrEmpty(SettingsPaprica.lesSettings.PeriodeIndex))
            {
                comboBoxPeriode.SelectedText = SettingsPaprica.lesSettings.PeriodeLib;
                comboBoxPeriode.SelectedIndex = Convert.ToInt32(SettingsPaprica.lesSettings.PeriodeIndex);
            }
        }

        private static void ChargerConfigurationePOP3(EPOPClientConfiguration configuration)
        {
            if (configuration == null) configuration = new EPOPClientConfiguration();
            configuration.LoadFromFile();
        }

    }
}
