using System;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Dgf.Metier;
using Quatevia.Pmsi.Paprica.Cst;
using Quatevia.ePOP3.Interface.Client;
using Quatevia.ePOP3.Interface;
using Quatevia.ePOP3;

namespace Selectors
{
    /// <summary>
    /// Prepares the year and cumulative-period combo boxes for a form.
    /// </summary>
    class PeriodSelector
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Prepare(ComboBox cmbAnnee, ComboBox cmbPeriode, EPOPClientConfiguration ep_config)
        {
            if (!Moteur.VerificationIntegriteApplication())
            {
                System.Windows.Forms.Application.Exit();
                return;
            }

            RemplirListes(cmbAnnee, cmbPeriode);

            // If cleaning fails the lists are already filled but no configuration is loaded.
            if (!Moteur.NettoyageRepAvantTraitement())
            {
                return;
            }
            ChargerConfiguration(ep_config);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RemplirListes(ComboBox cmbAnnee, ComboBox cmbPeriode)
        {
            cmbAnnee.Items.Add(Globales.anneeEnCours);
            int nbMois = 1;
            int iAnnee = Convert.ToInt32(Globales.anneeEnCours);
            // With nbMois 1 there is one entry per month; mois must hold at most 12 items since
            // DaysInMonth rejects months above 12.
            for (int iElts = 0; iElts < Globales.mois.Length; iElts += nbMois)
            {
                // Each entry runs from mois[0] to mois[i]; for i = 1 it uses month 2, 28 or 29
                // days by year, and number 2.
                cmbPeriode.Items.Add(StringResources.ResourceStrings.AWp9yypC4(24558) + Globales.mois[0] + StringResources.ResourceStrings.AWp9yypC4(24576) + System.DateTime.DaysInMonth(iAnnee, iElts + nbMois) + StringResources.ResourceStrings.AWp9yypC4(24588) + Globales.mois[iElts + nbMois - 1] + StringResources.ResourceStrings.AWp9yypC4(24594) + System.Convert.ToString(((iElts + nbMois) / nbMois)) + StringResources.ResourceStrings.AWp9yypC4(24604));
            }
            // One more fixed entry follows the monthly ones.
            cmbPeriode.Items.Add(StringResources.ResourceStrings.AWp9yypC4(24610));

            if (!string.IsNullOrEmpty(SettingsPaprica.lesSettings.AnneeIndex))
            {
                cmbAnnee.SelectedText = SettingsPaprica.lesSettings.AnneeLib;
                // SelectedIndex overrides the text set above; a non-numeric or out-of-range stored
                // index throws.
                cmbAnnee.SelectedIndex = Convert.ToInt32(SettingsPaprica.lesSettings.AnneeIndex);
            }
            if (!string.IsNullOrEmpty(SettingsPaprica.lesSettings.PeriodeIndex))
            {
                cmbPeriode.SelectedText = SettingsPaprica.lesSettings.PeriodeLib;
                cmbPeriode.SelectedIndex = Convert.ToInt32(SettingsPaprica.lesSettings.PeriodeIndex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ChargerConfiguration(EPOPClientConfiguration obj_ep_config)
        {
            if (obj_ep_config == null)
            {
                obj_ep_config = new EPOPClientConfiguration();
            }
            obj_ep_config.LoadFromFile();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PeriodSelector()
        {
            App.Placeholders.Placeholder.Prime();
        }
    }
}
