/*
 * Runs one processing pass over an input RPSS file from a Windows Forms screen. The user picks the
 * RPSS, ANO-HOSP, optional HOSP-PMSI and medication files plus a period, then Lancer_Traitement
 * passes them step by step to a fresh Etapes.Traitement, stopping or asking at each control.
 * Chosen period, year and establishment type persist in Metier.SettingsPaprica.lesSettings, and
 * run-wide flags such as EHPA convention state are static members of Metier.Moteur. The EHPA
 * buttons reuse the first half of Lancer_Traitement by setting SaisieConvEHPAEnCours first. Export
 * buttons act only after a complete run sets ExportReady.
 */
namespace Quatevia.Pmsi.Paprica
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    /// <summary>
    /// Main processing form: apart from two readiness flags it keeps no state of its own, reading
    /// controls and writing the shared settings and Metier.Moteur members at the moment each
    /// handler runs.
    /// </summary>
    public class frTraitement : System.Windows.Forms.Form
	{
        /// <summary>
        /// Cleared at the start of every Lancer_Traitement call, even when validation then stops
        /// it, and set only after CreaZipEpop2 succeeds, so btExp_Click and btEnvoiEPop_Click
        /// refuse to export after a failed or partial run.
        /// </summary>
        private bool ExportReady;
        /// <summary>
        /// Passed to every Routines.LogClick call from the view menu; it becomes true once
        /// AppelPAPRICA succeeds in a run, and nothing in this form sets it back to false later.
        /// </summary>
        private bool fichierLogReady;

		/// <summary>
		/// Directory holding the running executable, computed once in the constructor.
		/// </summary>
		private string sDirApp = null;

        #region composants formulaire
		/// <summary>
		/// Designer container: components created with it, such as the ttErgonomie tooltip, are
		/// released together in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

        private MenuStrip mnNouvTrait;
        private ToolStripMenuItem fichierToolStripMenuItem;
        private ToolStripMenuItem fermerToolStripMenuItem;
        private ToolStripMenuItem mnVisu;
        private ToolStripMenuItem mnLigErr;
        private ToolStripMenuItem miCtlLog;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnCrPAPRICA;
        private ToolStripMenuItem mnErrBloq;
        private ToolStripMenuItem mnErrNonBloq;
        private ToolStripMenuItem mnDifGrp;
        private ToolStripMenuItem mnCRChain;
        private ToolStripMenuItem mnErrChain;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnuMedEnreg;
        private ToolStripMenuItem mnuMedNonExp;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem mnuJourneesNonIncluses;
        private ToolStripMenuItem mnuFinessEHPAnonValides;
        private ToolStripMenuItem menuItem1;
        private ToolStripMenuItem menuItem2;
        private ToolStripMenuItem mnManuel;
        private ComboBox cbPeriode;
        private ComboBox cbAnnee;
        private GroupBox gbTypEtblt;
        private RadioButton rbDGF;
        private RadioButton rbOQN;
        private GroupBox grbPeriodeTraitement;
        private Label lbPathRhs;
        private TextBox ztPathRs;
        private Button btPathRPSS;
        private Label lbPathAno;
        private TextBox ztPathAno;
        private Button btPathAno;
        private CheckBox chbHospPmsi;
        private GroupBox gbHospPmsi;
        private Label lbPathHosp;
        private Button btPathHosp;
        private TextBox ztPathHosp;
        private GroupBox groupBox2;
        private Button btPathMed;
        private TextBox ztPathMed;
        private Label lblFichierMed;
        private GroupBox groupBox3;
        private Button btSaisieConvEHPA;
        private Label lblDeuxPoss;
        private Button btImportConvEHPA;
        private Button btPathConvEHPA;
        private TextBox ztPathEHPA;
        private Label lblpremposs;
        private Button btLant;
        private Button btExp;
        private Button btAide;
        private Button btRet;
        private Button btEnvoiEPop;
        private OpenFileDialog oFileDlg;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel sbEtape;
        private FolderBrowserDialog fbdSvExp;
        private ToolTip ttErgonomie;
        private ToolStripMenuItem paramétrageToolStripMenuItem;
        private ToolStripMenuItem paramétrageDesRépertoiresToolStripMenuItem;
        private ToolStripMenuItem fichierToolStripMenuItem1;
        private ToolStripMenuItem mnuFermer;
        private ToolStripMenuItem mnuVisualisation;
        private ToolStripMenuItem mnuErreurFormat;
        private ToolStripMenuItem mnuControleSequencement;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem mnuCompteRenduPaprica;
        private ToolStripMenuItem mnuVisuErreursBloquantes;
        private ToolStripMenuItem mnuVisuErreurNonBloquante;
        private ToolStripMenuItem mnuDiffGroupage;
        private ToolStripMenuItem mnuCompteRenduChainage;
        private ToolStripMenuItem mnuErreurChainage;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnuMedicamentErrLong;
        private ToolStripMenuItem mnuMedEnregnonExport;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem mnuEHPAJourSupp;
        private ToolStripMenuItem mnuEHPAFINESSNonValide;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem aProposToolStripMenuItem;
        private ToolStripMenuItem manuelDutilisationToolStripMenuItem;

        #endregion

		/// <summary>
		/// Both flags start false so that exporting and log viewing wait until a run has produced
		/// their files.
		/// </summary>
		public frTraitement()
		{
			InitializeComponent();

            this.ExportReady = false;
            this.fichierLogReady = false;

			// FileInfo.DirectoryName drops the file name from the executable path, leaving only
			// its folder.
			sDirApp = (new System.IO.FileInfo(Application.ExecutablePath)).DirectoryName;
		}

		/// <summary>
		/// Startup sequence whose order matters: the combo boxes are filled before stored indexes
		/// are restored into them, the signature check runs before any file is touched, and the
		/// temporary folders are purged before the EHPA indicators are reset.
		/// </summary>
		private void frTraitement_Load(object sender, System.EventArgs e)
		{
            //----------- info-bulle -----------
            ToolTip Tip = new ToolTip();
            Tip.SetToolTip(btAide, "Aide à l'exportation");

            // Step through the month list; with pas = 1 every month name is visited and the label
            // number (i + pas) / pas is simply i + 1.
            int pas = 1;

            string annee = "2009";

            // Only a single fixed year is offered, so a stored AnneeIndex other than 0 has no
            // matching item.
            cbAnnee.Items.Add(annee);

            // Numeric form of the year, needed by DateTime.DaysInMonth for the period labels.
            int annee1 = Convert.ToInt32(annee);

            // Builds cumulative periods that all start on the first day of the first month; for i
            // = 1 the entry ends on the last day of the second month and reads (M2). DaysInMonth
            // throws ArgumentOutOfRangeException once i + pas exceeds 12, so mois can hold at most
            // twelve names.
            for (int i = 0; i < Cst.Globales.mois.Length; i += pas)
            {
                cbPeriode.Items.Add("du 1er " + Cst.Globales.mois[0] + " au " + DateTime.DaysInMonth(annee1, i + pas) + " " + Cst.Globales.mois[i + pas - 1] + " (M" + Convert.ToString((i + pas) / pas) + ")");
            }

            // Appended after the months; with twelve month names it sits at index 12, and the
            // (SelectedIndex + 1) % 13 mapping used in Lancer_Traitement turns it into period 0
            // while indexes 0 to 11 become periods 1 to 12.
            cbPeriode.Items.Add("Période de Test (M0)");

            //  Controle de la signature
            string sSign = Etapes.Traitement.CalculSignature(Application.StartupPath);
            // The signature is computed from the startup folder and verified before any cleanup;
            // on failure Exit ends the message loop and return skips the rest of Load.
            if (!Etapes.Traitement.VerificationSignature(sSign))
            {
                Application.Exit();
                return;
            }

            //vérifier la base de données ...
            string nomFinal = Application.StartupPath + @"\sys\bd\" + Cst.Globales.nomBaseDonnees;
            System.IO.FileInfo fBDDPaprica = new System.IO.FileInfo(nomFinal);
            // A missing database is reported as an incomplete installation and an application exit
            // is requested.
            if (!fBDDPaprica.Exists)
            {
                MessageBox.Show("La base de données nécessaire à l'application n'a pas été trouvée. L'installation est incomplète : l'application va fermer.",
                                "Paprica - Démarrage de l'application", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            Metier.Moteur.FichierBddPaprica = nomFinal;

            // Cleared at startup so the first Lancer_Traitement call runs the whole pipeline
            // instead of stopping after the EHPA FINESS step.
            Metier.Moteur.SaisieConvEHPAEnCours = false;
            // Cleanup failures are shown as information only and startup continues, so a locked
            // temporary file does not block the application.
            try
            {
                // The wks working folder is emptied but kept in place.
                if (System.IO.Directory.Exists(Application.StartupPath + @"\wks"))
                {
                    Utilite.Util.SupprimeFichiers(Application.StartupPath + @"\wks");
                }

                string repTempo;
                string sRepertoireTempo;
                repTempo = Application.StartupPath + @"\fichComp\";
                if (System.IO.Directory.Exists(repTempo))
                {
                    // Out is emptied and removed before fichComp itself, because Directory.Delete
                    // without its recursive flag only removes an empty directory and would throw
                    // on fichComp while Out still exists.
                    sRepertoireTempo = Application.StartupPath + @"\fichComp\Out\";
                    if (System.IO.Directory.Exists(sRepertoireTempo))
                    {
                        Utilite.Util.SupprimeFichiers(sRepertoireTempo);
                        System.IO.Directory.Delete(sRepertoireTempo);
                    }
                    Utilite.Util.SupprimeFichiers(repTempo);
                    System.IO.Directory.Delete(repTempo);
                }
                // Emptied so that EHPA files left by an earlier session are not taken for the
                // current one.
                if (System.IO.Directory.Exists(RepAppli.Ehpa))
                {
                    Utilite.Util.SupprimeFichiers(RepAppli.Ehpa);
                }
            }
            catch (Exception emsg)
            {
                MessageBox.Show("Une erreur s'est produite lors de la suppression des répertoires temporaires wks et fichComp : veuillez ne pas tenir compte de cette erreur. L'erreur est la suivante : " + emsg.Message, "Paprica - Démarrage de l'application", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Resets the EHPA convention indicators in Metier.Moteur to their starting values for
            // this session.
            Metier.Moteur.ReinitIndicateursConvEHPA();

            // SelectedText is restored first, then a non-empty stored index overrides the
            // selection; Convert.ToInt32 throws FormatException on non-numeric text and
            // SelectedIndex throws when the number exceeds the item count.
            cbAnnee.SelectedText = Metier.SettingsPaprica.lesSettings.AnneeLib;
            if (!string.IsNullOrEmpty(Metier.SettingsPaprica.lesSettings.AnneeIndex))
            {
                cbAnnee.SelectedIndex = Convert.ToInt32(Metier.SettingsPaprica.lesSettings.AnneeIndex);
            }
            cbPeriode.SelectedText = Metier.SettingsPaprica.lesSettings.PeriodeLib;
            if (!string.IsNullOrEmpty(Metier.SettingsPaprica.lesSettings.PeriodeIndex))
            {
                cbPeriode.SelectedIndex = Convert.ToInt32(Metier.SettingsPaprica.lesSettings.PeriodeIndex);
            }

            // The radio button is chosen by comparing the stored type with each button's label;
            // when neither matches, both stay unchecked. Setting Checked raises CheckedChanged,
            // which runs CheckChangeTypeEtab.
            if (Metier.SettingsPaprica.lesSettings.TypeEtablissement == rbOQN.Text)
            {
                rbOQN.Checked = true;
            }
            else if (Metier.SettingsPaprica.lesSettings.TypeEtablissement == rbDGF.Text)
            {
                rbDGF.Checked = true;
            }

            // The title is rebuilt from the settings FINESS, which stays as last saved until an
            // RPSS file is chosen.
            this.Text = string.Empty;
            this.Text = "PAPRICA " + Application.ProductVersion + " [" + Metier.SettingsPaprica.lesSettings.FINESS + "]";
		}

		/// <summary>
		/// RPSS picker: after the dialog, even when cancelled, the FINESS search runs on whatever
		/// path the text box holds. On success the title is rebuilt from the settings FINESS, and
		/// the EHPA indicators are reset so conventions tied to a previous file are not reused.
		/// </summary>
		private void btPathRPSS_Click(object sender, System.EventArgs e)
		{
            Etapes.Traitement cTraitement = new Etapes.Traitement();
            // The same dialog instance serves every picker, so title, starting folder and filter
            // are set again before each use.
            oFileDlg.Title = lbPathRhs.Text;
            oFileDlg.InitialDirectory = "c:\\";
            oFileDlg.Filter = "All Files (*.*)|*.*";

            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                ztPathRs.Text = oFileDlg.FileName;
            }

            if (cTraitement.RechercheFinessFichierRPSS(ztPathRs.Text, rbDGF.Checked, rbOQN.Checked))
            {
                this.Text = string.Empty;
                this.Text = "PAPRICA " + Application.ProductVersion + " [" + Metier.SettingsPaprica.lesSettings.FINESS + "]";
                sbEtape.Text = "Renseignement des fichiers en entrée de traitement";
            }

            Metier.Moteur.ReinitIndicateursConvEHPA();
		}

		/// <summary>
		/// ANO-HOSP picker: only the text box changes here; whether the file exists is checked at
		/// launch time.
		/// </summary>
		private void btPathAno_Click(object sender, System.EventArgs e)
		{
            oFileDlg.Title = lbPathAno.Text;
            oFileDlg.InitialDirectory = "c:\\";
            oFileDlg.Filter = "All Files (*.*)|*.*";

            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                ztPathAno.Text = oFileDlg.FileName;
            }
        }

		/// <summary>
		/// HOSP-PMSI picker; its button is enabled only while chbHospPmsi is checked.
		/// </summary>
		private void btPathHosp_Click(object sender, System.EventArgs e)
		{
            oFileDlg.Title = lbPathHosp.Text;
            oFileDlg.InitialDirectory = "c:\\";
            oFileDlg.Filter = "All Files (*.*)|*.*";

            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                ztPathHosp.Text = oFileDlg.FileName;
            }
		}

		/// <summary>
		/// Medication file picker; the path is read only when TraiteFichiersComplementaires runs.
		/// </summary>
		private void btPathMed_Click(object sender, System.EventArgs e)
		{
			oFileDlg.Title = lblFichierMed.Text;
			oFileDlg.InitialDirectory = "c:\\";
			oFileDlg.Filter = "All Files (*.*)|*.*";

			if (oFileDlg.ShowDialog() == DialogResult.OK)
			{
				ztPathMed.Text = oFileDlg.FileName;
			}
		}

		/// <summary>
		/// Launch button: the whole pipeline lives in Lancer_Traitement so the EHPA convention
		/// buttons can call it too.
		/// </summary>
		private void btLant_Click(object sender, System.EventArgs e)
		{
		    Lancer_Traitement();        
		}

        /// <summary>
        /// Main pipeline: each step runs only if the previous one succeeded, and every failure ends
        /// with a status text and usually a message box. When SaisieConvEHPAEnCours is set it
        /// returns right after the EHPA FINESS check, and the failure branches that set
        /// AfficherSaisieConventions to false tell the EHPA callers not to continue.
        /// </summary>
        void Lancer_Traitement()
        {
            // Choices are saved before any validation, so they are remembered even when the run is
            // refused right after.
            Metier.SettingsPaprica.lesSettings.PeriodeLib = cbPeriode.Text;
            Metier.SettingsPaprica.lesSettings.AnneeLib = cbAnnee.Text;
            if (rbDGF.Checked)
            {
                Metier.SettingsPaprica.lesSettings.TypeEtablissement = rbDGF.Text;
            }
            else if (rbOQN.Checked)
            {
                Metier.SettingsPaprica.lesSettings.TypeEtablissement = rbOQN.Text;
            }

            // An empty selection is stored as -1.
            Metier.SettingsPaprica.lesSettings.AnneeIndex = cbAnnee.SelectedIndex.ToString();
            Metier.SettingsPaprica.lesSettings.PeriodeIndex = cbPeriode.SelectedIndex.ToString();
            Metier.SettingsPaprica.lesSettings.Save();

            // A new Traitement per run: the g_ paths it collects during the run exist only in this
            // instance.
            Etapes.Traitement cTraitement = new Etapes.Traitement();

            // Cleared before validation so a refused or failed run cannot leave an earlier export
            // available.
            this.ExportReady = false;
            string nomFicResult = "";
            long controleRPSSNbErr = 0;
            bool p_CntRpss = true;
            long resultSequencement;
            bool p_FichRpss = true;
            string FicRss_Tri = "";
            string vFinessHorsEntete = "";

            // Returns -1 to stop, 1 for RPSS plus ANO-HOSP, 2 when HOSP-PMSI is also used; the
            // code is passed on to iniPaprica and FinTrait.
            int iVerifRenseignementNomFichiers = VerificationRenseignementNomFichiers(ztPathRs.Text, ztPathAno.Text, ztPathHosp.Text);
            if (iVerifRenseignementNomFichiers == -1)
            {
                return;
            }

            // Starts true for this run; the EHPA FINESS check below may clear it.
            Metier.Moteur.OKPourTraitement = true;

            // Both combo texts must be non-empty; an empty text means no period or year was
            // chosen.
            if (cbPeriode.Text != "" && cbAnnee.Text != "")
            {
                // Création des répertoires pour le traitement
                cTraitement.CreationRepertoiresTravail();

                // Suppression des anciens fichiers de traitement ici
                cTraitement.SuppressionFichiersTraitementPrecedent();

                sbEtape.Text = "Epuration du fichier d'entrée...";
                // The FINESS comes from settings filled by RechercheFinessFichierRPSS; null means
                // no FINESS was found in the RPSS file.
                vFinessHorsEntete = Metier.SettingsPaprica.lesSettings.FINESS;
                if (vFinessHorsEntete == null)
                {
                    MessageBox.Show("Le numéro de Finess n'a pas pu être lu dans votre fichier RPSS. Veuillez vérifier votre fichier : " + ztPathRs.Text,
                                    "Lancement - Numéro de Finess non trouvé", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // mémorisation de la période et de l'année du traitement
                Metier.Moteur.Periode = Convert.ToString((cbPeriode.SelectedIndex + 1) % 13);
                Metier.Moteur.Annee = Metier.SettingsPaprica.lesSettings.AnneeLib;

                // Phase préliminaire : création du fichier epuré
                controleRPSSNbErr = cTraitement.CreaFicEpur(ztPathRs.Text, vFinessHorsEntete, rbDGF.Checked, rbOQN.Checked, ((cbPeriode.SelectedIndex + 1) % 13), Convert.ToInt32(Metier.SettingsPaprica.lesSettings.AnneeLib));


                // The raw RPSS path must exist and purification must not have returned -1;
                // otherwise conventions are not offered.
                if ((Utilite.Util.ExisteFichier(ztPathRs.Text)) && (controleRPSSNbErr != -1))  // s'il existe un e_FichRss
                {
                    // Contrôle format fichier entrée
                    if (cTraitement.ControleFormatFichierRPSS(ztPathRs.Text))
                    {
                        // A positive count opens the rejected-lines report and asks; answering No
                        // only clears p_FichRpss, so the EHPA steps below still run and the
                        // refusal is reported later as an interrupted run.
                        if (controleRPSSNbErr > 0)
                        {
                            cTraitement.AfficheLogWks("LignefichierErr.log.txt");
                            if (MessageBox.Show("Le contrôle de votre fichier d'entrée par PAPRICA a détécté " + controleRPSSNbErr + " lignes en erreurs (Pour avoir des précisions sur les erreurs, veuillez consulter le manuel d'utilisation)" +
                                                '\n' + "Vous pouvez consultez celles-ci sur le rapport affiché." + '\n' + '\n' + "Voulez-vous malgré tout continuer le traitement ?",
                                                "ATTENTION",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                p_FichRpss = false;
                            }
                        }
                        // Deuxième tâche : création du fichier d'entrée à chaîner

                        Metier.Moteur.RacineNomTraitement = NomFicTt();

                        // The EHPA FINESS check runs once until TraitementFinessEHPAEffectue is
                        // cleared; the EHPA buttons clear it to force a fresh check.
                        if (!Metier.Moteur.TraitementFinessEHPAEffectue)
                        {
                            Metier.Moteur.TraiterFinessEHPA();

                            // Invalid EHPA FINESS values: their list is shown and OKPourTraitement
                            // is cleared, which selects the second warning below.
                            if (Metier.Moteur.FinessEHPAnonValides)
                            {
                                string msg = "Des N° de FINESS non valides ont été détectés dans votre fichiers RPSS, un fichier contenant cette liste va s'afficher. Veuillez modifier votre fichier RPSS.";
                                MessageBox.Show(msg, "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Utilite.Util.Affiche(FicAppli.RPSS.ficLogErrFinessEHPA);
                                Metier.Moteur.OKPourTraitement = false;
                            }
                        }

                        // EHPA mode ends here: sorting, controls, processing and export are
                        // skipped, and the calling button goes on to TestOkPourCoventions.
                        if (Metier.Moteur.SaisieConvEHPAEnCours)
                        {
                            sbEtape.Text = "";
                            return;
                        }
                        
                        // The two warnings exclude each other; unvalidated conventions take
                        // precedence over invalid FINESS values, and answering No ends the run
                        // without a status message.
                        if (Metier.Moteur.PresenceFinessEHPA && !Metier.Moteur.ConvEHPAValidees)
                        {
                            if (MessageBox.Show("Il a été détecté des RPSS avec un type domicile renseigné à 3. Il est recommandé d'importer ou de saisir et surtout de valider les conventions EHPA correspondantes. Voulez-vous tout de même lancer le traitement ?"
                                                , "Paprica - Lancement du traitement", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }
                        else if (!Metier.Moteur.OKPourTraitement && Metier.Moteur.FinessEHPAnonValides)
                        {
                            if (MessageBox.Show("Il a été détecté des RPSS avec des N° FINESS EHPA erronés. Il est recommandé de rectifier votre fichier RPSS et d'importer ou de saisir et surtout de valider les conventions EHPA correspondantes. Voulez-vous tout de même lancer le traitement ?"
                                                , "Paprica - Lancement du traitement", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }

                        // p_FichRpss is false only when the user refused to continue after the
                        // rejected-lines report.
                        if (p_FichRpss)
                        {
                            sbEtape.Text = "Création du fichier d'entrée trié...";
                            // An empty string from CreaFicTriEntree means no sorted input was
                            // produced.
                            FicRss_Tri = cTraitement.CreaFicTriEntree();
                            if (FicRss_Tri != "")
                            {
                                cTraitement.g_FicRs = FicRss_Tri;

                                // Recomputed from the settings saved above; with FINESS F and
                                // stored PeriodeIndex "3" the name is F, the year and 4 joined by
                                // dots.
                                nomFicResult = NomFicTt();
                                cTraitement.Param = nomFicResult;
                                // Both the original and the sorted RPSS paths are given, along
                                // with the file code from VerificationRenseignementNomFichiers.
                                cTraitement.iniPaprica(ztPathRs.Text, cTraitement.g_FicRs, iVerifRenseignementNomFichiers, nomFicResult);

                                sbEtape.Text = "Contrôle de séquencement du fichier RPSS ....";

                                // A non-zero sequencing result opens the HTML report; only the
                                // value 4 asks whether to continue, any other non-zero value
                                // continues after showing it.
                                resultSequencement = cTraitement.ControlRpss(cTraitement.g_FicRs, nomFicResult);

                                if (resultSequencement != 0)
                                {
                                    cTraitement.AfficheLogWks("ctrl_ench_rpss.log.html");
                                }

                                if (resultSequencement == 4)
                                {
                                    if (MessageBox.Show("Le contrôle de séquencement de PAPRICA a détécté des erreurs concernant la qualité du fichier d'entrée." +
                                                        '\n' + "Vous pouvez consultez celles-ci sur le rapport affiché." + '\n' + '\n' + "Voulez-vous malgré tout continuer le traitement ?",
                                                        "ATTENTION",
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    {
                                        p_CntRpss = false;
                                    }
                                }

                                if (p_CntRpss)
                                {
                                    sbEtape.Text = "Lancement du traitement sur le fichier RPSS ....";
                                    // The period passed here is the stored PeriodeIndex, not the
                                    // combo's current index.
                                    if (cTraitement.AppelPAPRICA(cTraitement.g_FicRs, Convert.ToInt32(Metier.SettingsPaprica.lesSettings.PeriodeIndex), Metier.SettingsPaprica.lesSettings.AnneeLib))
                                    {
                                        // This cursor stays until the reset after the whole
                                        // branch, whatever the outcome.
                                        Cursor = System.Windows.Forms.Cursors.AppStarting;
                                        fichierLogReady = true;
                                        sbEtape.Text = "Traitement sur le fichier de RPSS terminé ....";

                                        if (iVerifRenseignementNomFichiers != 0)
                                        {
                                            // Chaining needs the files to exist: both ANO-HOSP and
                                            // HOSP-PMSI for code 2, ANO-HOSP alone for code 1.
                                            if ((iVerifRenseignementNomFichiers == 2 && Utilite.Util.ExisteFichier(ztPathAno.Text) && Utilite.Util.ExisteFichier(ztPathHosp.Text)) || (iVerifRenseignementNomFichiers == 1 && Utilite.Util.ExisteFichier(ztPathAno.Text)))
                                            {
                                                cTraitement.g_Ano = ztPathAno.Text;

                                                if (iVerifRenseignementNomFichiers == 2)
                                                {
                                                    cTraitement.g_Hosp = ztPathHosp.Text;
                                                }

                                                sbEtape.Text = "Traitement des fichiers ANO-HOSP, HOSP-PMSI et génération du fichier ANO-PMSI ....";
                                                // Fixed order: ANO-PMSI generation, then the
                                                // chaining file, then the backup, then the
                                                // complementary files; each step runs only if the
                                                // previous one returned true.
                                                if (cTraitement.CreaAnoPmsi())
                                                {
                                                    sbEtape.Text = "Génération du fichier de chaînage ....";
                                                    if (cTraitement.CreaRhaChain(nomFicResult))
                                                    {
                                                        cTraitement.AppelSauvegarde();

                                                        string pRapOut;
                                                        Ini.IniFile config;
                                                        // The output path for the complementary step is read
                                                        // from paprica.ini beside the executable, section
                                                        // PAPRICA, key FicRAPSSsor.
                                                        config = new Ini.IniFile(Application.StartupPath + "\\paprica.ini");
                                                        pRapOut = config.IniReadValue("PAPRICA", "FicRAPSSsor");

                                                        // The period is sent with the same % 13 mapping as
                                                        // CreaFicEpur, so the test entry arrives as 0.
                                                        if (cTraitement.TraiteFichiersComplementaires(nomFicResult, pRapOut, ztPathMed.Text, vFinessHorsEntete, Metier.SettingsPaprica.lesSettings.AnneeLib, Convert.ToString((cbPeriode.SelectedIndex + 1) % 13)))
                                                        {
                                                            // FicRPSSIni must be set before FinTrait, the next
                                                            // call on this instance.
                                                            cTraitement.FicRPSSIni = ztPathRs.Text;

                                                            if (cTraitement.FinTrait(nomFicResult, iVerifRenseignementNomFichiers))
                                                            {
                                                                // Only a successful CreaZipEpop2 makes the run
                                                                // exportable.
                                                                if (cTraitement.CreaZipEpop2(nomFicResult, rbDGF.Checked, rbOQN.Checked, Etapes.Traitement.signatureDatim))
                                                                {
                                                                    ExportReady = true;

                                                                    // Reports open in a fixed order, each only if
                                                                    // present: ANO log, main log, then the medication
                                                                    // log.
                                                                    if (Utilite.Util.ExisteFichier(cTraitement.g_FicLogAno))
                                                                    {
                                                                        Utilite.Util.Affiche(cTraitement.g_FicLogAno);
                                                                    }

                                                                    if (Utilite.Util.ExisteFichier(cTraitement.g_FicLog))
                                                                    {
                                                                        Utilite.Util.Affiche(cTraitement.g_FicLog);
                                                                    }

                                                                    // Same log folder and naming as mnuMedNonExp_Click,
                                                                    // so the menu reopens this report later.
                                                                    string repLog = Application.StartupPath + @"\log\";

                                                                    // Médicament
                                                                    string fMed = repLog + nomFicResult + ".med.log.txt";

                                                                    if (Utilite.Util.ExisteFichier(fMed))
                                                                    {
                                                                        Utilite.Util.Affiche(fMed);
                                                                    }

                                                                    sbEtape.Text = "Traitement terminé";
                                                                    MessageBox.Show("Traitement terminé", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                                }
                                                                else
                                                                {
                                                                    MessageBox.Show("Problème dans la génération des fichiers de sauvegarde. Cependant, l'export peut s'effectuer.", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                                    sbEtape.Text = "Traitement erroné";
                                                                    MessageBox.Show("Traitement erroné", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                MessageBox.Show("Problème dans la génération du fichier d'export. Aucun fichier de sauvegarde n'a été effectué.", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                                sbEtape.Text = "Traitement erroné";
                                                                MessageBox.Show("Le fichier d'export n'a pas pu être généré", "Lancement - Génération du fichier d'export",
                                                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A failed complementary step sets only the status
                                                            // text and shows no dialog.
                                                            sbEtape.Text = "Traitement incomplet - Problème sur le fichier des médicaments";
                                                        }

                                                    }
                                                    else
                                                    {
                                                        sbEtape.Text = "Traitement erroné";
                                                        MessageBox.Show("Le fichier de chaînage n'a pas pu être généré", "Lancement - Chaînage",
                                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    }
                                                }
                                                else
                                                {

                                                    sbEtape.Text = "Traitement erroné";
                                                    MessageBox.Show("Problème dans le traitement des fichiers ANO-HOSP et HOSP-PMSI",
                                                                    "Lancement - Traitement des fichiers ANO-HOSP et HOSP-PMSI",
                                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }

                                            }
                                            else
                                            {
                                                MessageBox.Show("L'un des fichiers de chaînage n'existe pas. Veuillez vérifier le chemin d'accès.", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                sbEtape.Text = "Traitement erroné";
                                                MessageBox.Show("Traitement erroné", "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                        }
                                        else
                                        {
                                            cTraitement.AppelSauvegarde();

                                            if (Utilite.Util.ExisteFichier(cTraitement.g_FicLog))
                                            {
                                                Utilite.Util.Affiche(cTraitement.g_FicLog);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        MessageBox.Show("Problème dans le traitement du fichier RPSS d'entrée", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        sbEtape.Text = "Traitement erroné";
                                        MessageBox.Show("Traitement erroné", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                                else
                                {
                                    sbEtape.Text = "Traitement interrompu";
                                    MessageBox.Show("Traitement interrompu", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                // Reached for every run that produced a sorted file, whatever
                                // happened after sorting.
                                Cursor = System.Windows.Forms.Cursors.Default;

                                // Cleanup of end-of-run files, done after every run that got past
                                // sorting.
                                cTraitement.SupprFinTrait();
                            }
                            else
                            {
                                MessageBox.Show("Le fichier d'entrée n'existe pas", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            sbEtape.Text = "Traitement interrompu";
                            MessageBox.Show("Traitement interrompu", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        sbEtape.Text = "Format RPSS non valide";
                        MessageBox.Show("Votre fichier RPSS n'est pas au bon format", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // Tells TestOkPourCoventions to skip the convention step after this failure.
                    Metier.Moteur.AfficherSaisieConventions = false;
                    sbEtape.Text = "Traitement interrompu";
                    MessageBox.Show("Le fichier de RPSS est vide, n'existe pas ou une des librairies nécessaire n'existe pas", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // Same veto when no period or year is chosen.
                Metier.Moteur.AfficherSaisieConventions = false;
                MessageBox.Show("La période du traitement n'est pas définie, veuillez la remplir", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

		/// <summary>
		/// Copies the export archive to a user-chosen folder, only after a complete run.
		/// </summary>
		private void btExp_Click(object sender, System.EventArgs e)
		{
            Etapes.Traitement cTraitement = new Etapes.Traitement();

            try
            {
                // NomFicTt reads the settings at click time, and changing the period combo updates
                // those settings, so the name can differ from the processed run's name.
                string nomFicResult = NomFicTt();

                if (ExportReady)
                {
                    sbEtape.Text = "Vérification de l'intégrité du fichier export ...";
                    sbEtape.Text = "Vérification de l'intégrité réussie..";
                    this.fbdSvExp.Description = "Enregistrement du fichier d'export, indiquez le dossier où sauvegarder l'archive";
                    if (fbdSvExp.ShowDialog(this) != DialogResult.Cancel) // L'utilisateur a confirmé l'élection du répertoire de sauvegarde
                    {
                        // Rapatriement des fichiers générés dans le répertoire de sauvegarde indiqué
                        string dirSaveExport = fbdSvExp.SelectedPath;

                        // StartsWith is a plain text test: it refuses the installation folder, its
                        // sub-folders and any sibling whose path begins with the same text.
                        if (dirSaveExport.StartsWith(Application.StartupPath))
                        {
                            MessageBox.Show("Chemin incorrect, vous ne pouvez enregistrer des fichiers dans le répertoire d'installation", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // An existing export for the same name is replaced only on Yes.
                        if (cTraitement.VerificationPresenceFichierExport(dirSaveExport, nomFicResult))
                        {
                            if (MessageBox.Show("Vous avez déjà un fichier d'export dans ce répertoire, voulez-vous le remplacer ?", "Export",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                MessageBox.Show("Exportation annulée", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }

                        // CopierFichierExport returning false produces no message.
                        if (cTraitement.CopierFichierExport(dirSaveExport, nomFicResult))
                        {
                            MessageBox.Show("L'export a réussi et le fichier ANO-RAPSS se trouve dans " + dirSaveExport, "Export",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                            sbEtape.Text = "Exportation terminée";
                        }
                    }
                    else
                    {
                        MessageBox.Show("Exportation annulée", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Vous ne pouvez pas faire d'export, il n'a pas été fait de traitement valide", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception eMsg)
            {
                // Any exception in the export path, dialogs included, ends here with the export
                // marked as cancelled.
                sbEtape.Text = "Exportation annulée";
                MessageBox.Show("Une erreur s'est produite lors de l'export : " + Environment.NewLine + eMsg.Message,
                                "Problème lors de l'export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

		/// <summary>
		/// Hands the archive to an external export application: finds the archive, resolves the
		/// application's folder, records that folder and the archive path in ini files, then starts
		/// the executable.
		/// </summary>
		private void btEnvoiEPop_Click(object sender, System.EventArgs e)
		{
            string fichier = string.Empty;
            string myFile = string.Empty;
            try
            {
                sbEtape.Text = "Exportation en cours ...";
                if (ExportReady)
                {
                    string directoryName = Application.StartupPath + @"\export";
                    // Only the first *.ano_rapss.zip found is used; Directory.GetFiles does not
                    // guarantee any order between several matches.
                    string[] mesFixhiers = System.IO.Directory.GetFiles(directoryName, "*.ano_rapss.zip");
                    if (mesFixhiers.Length > 0)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(mesFixhiers[0]);
                        myFile = fi.Name;
                        // Rebuilds the full path from the export folder and the bare file name.
                        myFile = directoryName + "\\" + myFile;

                        if (!Utilite.Util.ExisteFichier(myFile))
                        {
                            MessageBox.Show("Vous ne pouvez pas faire d'export, le fichier d'export n'existe pas. Veuillez relancer le traitement.", "Export E-pop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Vous ne pouvez pas faire d'export, le fichier d'export n'existe pas. Veuillez relancer le traitement.", "Export E-pop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Folder read from the ini file; an empty value or one specific install path
                    // is replaced by the default folder constant.
                    fichier = Routines.RecuperationEpopDansFichierIni(Application.StartupPath);

                    if (fichier == string.Empty || fichier == "C:\\Program Files\\POP-T2A\\e-POP")
                    {
                        fichier = Cst.Globales.repertoireEpopParDefaut;
                    }

                    // répertoire par défaut existe ?
                    System.IO.FileInfo fiEpopExec = new System.IO.FileInfo(fichier + Cst.Globales.fichierEpopExecutable);
                    // Missing executable in the resolved folder: the user is asked to point to the
                    // application's folder.
                    if (!fiEpopExec.Exists)
                    {
                        MessageBox.Show("L'application e-POP ne se trouve pas dans le répertoire par défaut", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        fbdSvExp.Description = "Emplacement de l'application e-POP";
                        fbdSvExp.ShowNewFolderButton = false;

                        if (fbdSvExp.ShowDialog() == DialogResult.Cancel)
                        {
                            MessageBox.Show("Exportation annulée");
                        }
                        else
                        {
                            fichier = fbdSvExp.SelectedPath;

                            // A folder picked by hand is checked for a fixed executable name, not
                            // the constant used above.
                            System.IO.FileInfo fiverif = new System.IO.FileInfo(fichier + "\\e-POP.exe");
                            if (!fiverif.Exists)
                            {
                                MessageBox.Show("Le fichier e-Pop.exe ne se trouve pas dans le répertoire : " + fichier, "Export E-pop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    //----------- mémorisation de nouveau répertoire pour E-pop -----------
                    System.IO.DirectoryInfo ch1 = new System.IO.DirectoryInfo(Application.StartupPath);
                    System.IO.FileInfo[] fichiers = ch1.GetFiles("*.ini");

                    Ini.IniFile config;
                    config = new Ini.IniFile(fichiers[0].FullName);
                    config.IniWriteValue("Param", "RepEpop", fichier);

                    // The archive path reaches the external application only through its own ini
                    // file, written just before the process starts.
                    Ini.IniFile config1 = new Ini.IniFile(fichier + "\\epop.ini");
                    config1.IniWriteValue("export", "nomfic", myFile);

                    System.Diagnostics.Process.Start(fichier + "\\e-POP.exe");
                }
                else
                {
                    MessageBox.Show("Vous ne pouvez faire d'export, il n'a pas été fait de traitement valide avec ces paramètres.", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception eMsg)
            {
                // Any failure, including a failing Process.Start, is reported in the same way.
                sbEtape.Text = "Exportation annulée";
                MessageBox.Show("Exportation" + Environment.NewLine + eMsg.Message, "Export E-pop", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		private void mnCrPAPRICA_Click(object sender, System.EventArgs e)
		{
            // Each view handler passes a key naming one log; the readiness flag travels with it.
            Routines.LogClick("FicLog", fichierLogReady);
		}

		private void mnDifGrp_Click(object sender, System.EventArgs e)
		{
            Routines.LogClick("FicDiff", fichierLogReady);
		}

		private void mnCRChain_Click(object sender, System.EventArgs e)
		{
				Routines.LogClick("FicanoLog", fichierLogReady);
		}

		private void mnErrChain_Click(object sender, System.EventArgs e)
		{
				Routines.LogClick("FicanoErr", fichierLogReady);
		}

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // The About box opens modally with this form as owner.
            Apropos cApropos = new Apropos();
            cApropos.ShowDialog(this);
            cApropos.Icon = this.Icon;
        }

		/// <summary>
		/// Toggles the HOSP-PMSI section; unchecking also clears the path, so
		/// VerificationRenseignementNomFichiers then returns 1 and a hidden path is never used.
		/// </summary>
		private void chbHospPmsi_CheckedChanged(object sender, System.EventArgs e)
		{
            if (!chbHospPmsi.Checked)
            {
                ztPathHosp.Text = "";
                ztPathHosp.Enabled = false;
                btPathHosp.Enabled = false;
                lbPathHosp.Enabled = false;
                gbHospPmsi.Enabled = false;
                btPathHosp.Cursor = System.Windows.Forms.Cursors.Default;
                // Tint that marks the section as disabled; checking restores the parent's colour.
                gbHospPmsi.BackColor = System.Drawing.Color.FromArgb(205, 203, 252);
            }
            else
            {
                ztPathHosp.Enabled = true;
                btPathHosp.Enabled = true;
                gbHospPmsi.Enabled = true;
                lbPathHosp.Enabled = true;
                btPathHosp.Cursor = System.Windows.Forms.Cursors.Hand;
                gbHospPmsi.BackColor = gbHospPmsi.Parent.BackColor;
            }
		}

		/// <summary>
		/// Stores the index, or "0" when its text equals Cst.Globales.periodeTest, plus the item
		/// label.
		/// </summary>
		private void cbPeriode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            Etapes.Traitement cTraitement = new Etapes.Traitement();
            int cbIndex = cbPeriode.SelectedIndex;
            if (cbIndex.ToString() == Cst.Globales.periodeTest)
            {
                Metier.SettingsPaprica.lesSettings.PeriodeIndex = "0";
            }
            else
            {
                Metier.SettingsPaprica.lesSettings.PeriodeIndex = cbPeriode.SelectedIndex.ToString();
            }

            Metier.SettingsPaprica.lesSettings.PeriodeLib = cbPeriode.SelectedItem.ToString();
        }

        private void cbAnnee_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Both the year label and AnneeIndex receive the selected item's text.
            Metier.SettingsPaprica.lesSettings.AnneeLib = cbAnnee.SelectedItem.ToString();
            Metier.SettingsPaprica.lesSettings.AnneeIndex = cbAnnee.SelectedItem.ToString();
        }

        private void btAide_Click(object sender, System.EventArgs e)
		{
            // Help text only, with no effect on state.
            MessageBox.Show("Pour effectuer l'export de vos fichiers : " + '\n' +
                            "Transmettez votre fichier d'export dans le panier d'e-POP en cliquant sur [Ajout dans le panier d'e-POP]." + '\n' +
                            " N'utilisez le bouton [Export] que dans le cas où vous ne disposez pas d'accès Internet.",
                            "Aide à l'exportation", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void miCtlLog_Click(object sender, System.EventArgs e)
		{
            // Opens the sequencing control log.
            Routines.LogClick("FicCtlLog", fichierLogReady);
		}

        private void rbDGF_CheckedChanged(object sender, EventArgs e)
        {
            CheckChangeTypeEtab(rbDGF.Text);
        }

        private void rbOQN_CheckedChanged(object sender, EventArgs e)
        {
            CheckChangeTypeEtab(rbOQN.Text);
        }

        /// <summary>
        /// Stores the chosen type, then re-runs the FINESS search on the current RPSS file so a
        /// type switch is checked against it; a warning appears only when the file exists and the
        /// search fails.
        /// </summary>
        private void CheckChangeTypeEtab(string sTypeEtbt)
        {
			Etapes.Traitement cTraitement = new Etapes.Traitement();

            Metier.SettingsPaprica.lesSettings.TypeEtablissement = sTypeEtbt;

            if ((Utilite.Util.ExisteFichier(ztPathRs.Text)) && (!cTraitement.RechercheFinessFichierRPSS(ztPathRs.Text, rbDGF.Checked, rbOQN.Checked)))
            {
                MessageBox.Show("Le FINESS de votre fichier RPSS est érroné : veuillez vérifier votre fichier " + ztPathRs.Text,
                                "Numéro de Finess non valide", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

		private void mnLigErr_Click(object sender, System.EventArgs e)
		{
            // Explains the accepted record formats before opening the rejected-lines log.
            MessageBox.Show("Le fichier que vous allez visualiser est constitué des enregistrements de votre fichier d'entrée ne correspondant pas aux formats en vigueur (H02, HA2 et H12 ou HB2 acceptés)",
            "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);                                    
            Routines.LogClick("FicLigErrLog", fichierLogReady);
		}

        private void mnManuel_Click(object sender, System.EventArgs e)
        {
            // Opens the user manual.
            Routines.AfficheManuel();
        }


        private void mnErrBloq_Click(object sender, System.EventArgs e)
        {
            Routines.LogClick("FicErrBloq", fichierLogReady);
        }

        private void mnErrNonBloq_Click(object sender, System.EventArgs e)
        {
            Routines.LogClick("FicErrNonBloq", fichierLogReady);
        }


        /// <summary>
        /// Nommage des fichiers dans l'application en fonction de la période, de l'année et du finess
        /// </summary>
        public string NomFicTt()
        {
            string rebutMois;
            string nomTransfert;
            try
            {
                // Stored index plus one, with 13 wrapped to 0: "11" gives 12 and "12" gives 0.
                // Unparsable text makes the catch return ".."; a null index reads as 0 and gives
                // 1.
                rebutMois = Convert.ToString(Convert.ToInt32(Metier.SettingsPaprica.lesSettings.PeriodeIndex) + 1);
                if (rebutMois == "13")
                {
                    rebutMois = "0";
                }
                nomTransfert = Metier.SettingsPaprica.lesSettings.FINESS + '.' + Metier.SettingsPaprica.lesSettings.AnneeLib + '.' + rebutMois;
            }
            catch
            {
                nomTransfert = "..";
            }
            return nomTransfert;
        }

        /// <summary>
        /// Returns -1 to stop, 1 for RPSS plus ANO-HOSP, 2 when HOSP-PMSI is also supplied. An
        /// empty RPSS path always stops, with a warning.
        /// </summary>
        public int VerificationRenseignementNomFichiers(string sFicRPSS, string sFicAno, string sFicHosp)
        {
            if (sFicRPSS.Length == 0)
            {
                MessageBox.Show("Le fichier de RPSS n'est pas indiqué. Le traitement demandé ne peut être éxecuté",
                                "Fichier RPSS absent", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }

            // In EHPA mode the check stops after the RPSS path, so conventions can be entered
            // without chaining files.
            if(Metier.Moteur.SaisieConvEHPAEnCours)
            {
                return 1;
            }

            if (sFicAno.Length == 0)
            {
                MessageBox.Show("Le fichier ANO-HOSP est absent. Le chaînage ne pourra pas s'effectuer.", "Fichier chainage absent",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }


            // Checked with an empty path asks, Yes giving 1 and No giving -1; unchecked gives 1;
            // checked with a path gives 2. The non-short-circuit & evaluates both sides, which
            // changes nothing here.
            if ((sFicHosp.Length == 0) & chbHospPmsi.Checked == true)
            {

                if (MessageBox.Show("Le fichier HOSP-PMSI n'est pas indiqué. Cependant, si vous confirmez ce choix, le traitement s'effectuera tout de même.", "Fichier HOSP-PMSI absent",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (chbHospPmsi.Checked == false)
            {
                return 1;
            }

            return 2;
        }

        /// <summary>
        /// Shared by the Quitter button and both Fermer menu items.
        /// </summary>
        private void btRet_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

		private void mnuMedEnreg_Click(object sender, System.EventArgs e)
		{
            // Name rebuilt from the current settings, so the report follows the chosen period and
            // year.
            string nomFicResult = NomFicTt();
            string repLog = Application.StartupPath + @"\log\";

            // Médicament
            string fMed = repLog + nomFicResult + ".med.pblg.txt";

            Utilite.Util.Affiche(fMed);
		}

		private void mnuMedNonExp_Click(object sender, System.EventArgs e)
		{
            // Same report that Lancer_Traitement opens after a successful run.
            string nomFicResult = NomFicTt();
            string repLog = Application.StartupPath + @"\log\";

            // Médicament
            string fMed = repLog + nomFicResult + ".med.log.txt";

            Utilite.Util.Affiche(fMed);
		}

		/// <summary>
		/// Manual convention entry: clears old EHPA files, forces a fresh EHPA FINESS check, runs
		/// Lancer_Traitement in EHPA mode, then opens the entry dialog if TestOkPourCoventions
		/// allows it.
		/// </summary>
		private void btSaisieConvEHPA_Click(object sender, System.EventArgs e)
		{
            Metier.Moteur.SaisieConvEHPAEnCours = true;
            // Cleared so that entered conventions must be validated again before launching skips
            // the warning.
            Metier.Moteur.ConvEHPAValidees = false;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if (System.IO.Directory.Exists(RepAppli.Ehpa))
            {
                Utilite.Util.SupprimeFichiers(RepAppli.Ehpa);
            }

            sbEtape.Text = "Traitement du fichier RPSS pour les FINESS EHPA ...";

            // pour permettre le traitement du fichier rpss sans le traiter en entier
            Metier.Moteur.TraitementFinessEHPAEffectue = false;
            Metier.Moteur.SaisieConvEHPAEnCours = true;

            // Returns after the EHPA FINESS check because SaisieConvEHPAEnCours is set, unless it
            // stops earlier on a validation failure.
            Lancer_Traitement();

            // On refusal TestOkPourCoventions already restores the cursor and clears the EHPA mode
            // flag.
            if(!this.TestOkPourCoventions())
            {
                return;
            }

            sbEtape.Text = "Saisie des conventions EHPA ...";
            UI.EHPA.frEHPA frEHPA = new UI.EHPA.frEHPA();
            // Modal; the mode flag is cleared only after the dialog closes, so the next launch
            // runs the whole pipeline.
            frEHPA.ShowDialog();

            sbEtape.Text = "";
            this.Cursor = System.Windows.Forms.Cursors.Default;
            Metier.Moteur.SaisieConvEHPAEnCours = false;
		}


		private void btPathConvEHPA_Click(object sender, System.EventArgs e)
		{
            oFileDlg.Title = "Paprica - Sélection du fichier des Conventions EHPA";
            oFileDlg.InitialDirectory = "c:\\";
            oFileDlg.Filter = "All Files (*.*)|*.*";

            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                ztPathEHPA.Text = oFileDlg.FileName;
            }
		}

		/// <summary>
		/// Convention import: validates the chosen path before running Lancer_Traitement in EHPA
		/// mode, then imports the file. Each early exit restores the cursor and clears the mode
		/// flag.
		/// </summary>
		private void btImportConvEHPA_Click(object sender, System.EventArgs e)
		{
            string msg = string.Empty;
            Metier.Moteur.SaisieConvEHPAEnCours = true;
            Metier.Moteur.ConvEHPAValidees = false;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if (System.IO.Directory.Exists(RepAppli.Ehpa))
            {
                Utilite.Util.SupprimeFichiers(RepAppli.Ehpa);
            }

            sbEtape.Text = "Traitement du fichier RPSS pour les FINESS EHPA ...";

            // An empty path is refused before any processing.
            if (ztPathEHPA.Text == string.Empty)
            {
                msg = "Vous devez renseigner un fichier d'import des conventions EHPA !";
                ztPathEHPA.Focus();
                MessageBox.Show(msg, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Metier.Moteur.SaisieConvEHPAEnCours = false;
                return;
            }

            if (!System.IO.File.Exists(ztPathEHPA.Text))
            {
                msg = "Le fichier d'import des conventions EHPA renseigné :";
                msg += ztPathEHPA.Text + " ";
                msg += "n'existe pas ou n'est pas accessible. Veuillez vérifier votre fichier.";
                ztPathEHPA.Focus();
                MessageBox.Show(msg, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Metier.Moteur.SaisieConvEHPAEnCours = false;
                return;
            }

            // An empty file gets the same message as a missing one.
            if (Utilite.Util.TestFichierVide(ztPathEHPA.Text))
            {
                msg = "Le fichier d'import des conventions EHPA renseigné :";
                msg += ztPathEHPA.Text + " ";
                msg += "n'existe pas ou n'est pas accessible. Veuillez vérifier votre fichier.";
                ztPathEHPA.Focus();
                MessageBox.Show(msg, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Metier.Moteur.SaisieConvEHPAEnCours = false;
                return;
            }

            // pour permettre le traitement du fichier rpss sans le traiter en entier
            Metier.Moteur.TraitementFinessEHPAEffectue = false;
            Metier.Moteur.SaisieConvEHPAEnCours = true;

            Lancer_Traitement();
            
            // Same gate as for manual entry.
            if (!this.TestOkPourCoventions())
            {
                return;
            }

            sbEtape.Text = "Importation des conventions EHPA ...";

            // The import path reaches ImportFichierConvEHPA only through this static member.
            Metier.Moteur.FichierImportConvEHPA = ztPathEHPA.Text;
            if(!Metier.Moteur.ImportFichierConvEHPA())
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Metier.Moteur.SaisieConvEHPAEnCours = false;
                return;
            }

            sbEtape.Text = "";

            this.Cursor = System.Windows.Forms.Cursors.Default;
            Metier.Moteur.SaisieConvEHPAEnCours = false;
		}

        /// <summary>
        /// Allows the convention step only if the run reached the EHPA check and the RPSS format
        /// was accepted. AfficherSaisieConventions works as a one-shot veto: it is put back to true
        /// here.
        /// </summary>
        private bool TestOkPourCoventions()
        {
            if (!Metier.Moteur.AfficherSaisieConventions)
            {
                // pour la prochaine fois
                Metier.Moteur.AfficherSaisieConventions = true;
                ReinitSaisieConventions();
                return false;
            }

            if(!Metier.Moteur.FicRpssAuBonFormat)
            {
                ReinitSaisieConventions();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared reset for refused convention steps.
        /// </summary>
        private void ReinitSaisieConventions()
        {
            sbEtape.Text = "";
            this.Cursor = System.Windows.Forms.Cursors.Default;
            Metier.Moteur.SaisieConvEHPAEnCours = false;
        }

		private void mnuJourneesNonIncluses_Click(object sender, System.EventArgs e)
		{
            // Opens the list of days removed as outside a convention.
            Utilite.Util.Affiche(Metier.Moteur.FicEHPAJoursSuppr);
		}

		private void mnuFinessEHPAnonValides_Click(object sender, System.EventArgs e)
		{
            // Same invalid-FINESS list that Lancer_Traitement opens automatically.
            Utilite.Util.Affiche(FicAppli.RPSS.ficLogErrFinessEHPA);
		}

		private void btErasePathConvEHPA_Click(object sender, System.EventArgs e)
		{
			// Effacer le chemin du fichier de convention
			ztPathEHPA.Text = string.Empty;
		}

		private void btErasePathMed_Click(object sender, System.EventArgs e)
		{
			// Effacer le chemin du fichier médicament
			ztPathMed.Text = string.Empty;
		}

        /// <summary>
        /// Reports an unhandled UI-thread exception.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) 
        {
            try 
            {
                // {0} is a line break used four times: message and stack trace are each preceded
                // by a blank line.
                string text = string.Format("Une erreur s'est produite : {0} {0} {1} {0} {0} {2}",
                Environment.NewLine, e.Exception.Message, e.Exception.StackTrace); 
    
                DialogResult ans = MessageBox.Show(text, "Paprica - Erreur inattendue",
                              MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                // Only Abort exits; Retry and Ignore both return to the application.
                if (ans == DialogResult.Abort) 
                    Application.Exit(); 
            } 
            catch 
            { 
                // If the first dialog fails, a last message is tried, and the finally block exits
                // even if that one fails too.
                try 
                { 
                    MessageBox.Show("L'application va s'interrompre", "Erreur fatale",  
                    MessageBoxButtons.OK, MessageBoxIcon.Error); 
                } 
                finally 
                { 
                    Application.Exit(); 
                } 
            } 
        } 

        /// <summary>
        /// affiche le chemin d'accès complet en info-bulle
        /// </summary>
		private void ztPathRs_MouseHover(object sender, System.EventArgs e)
		{
			// Shows the full path on hover; the text is read at each hover, so a new path is
			// picked up.
			ttErgonomie.SetToolTip(ztPathRs, ztPathRs.Text);		
		}

		private void ztPathAno_MouseHover(object sender, System.EventArgs e)
		{
			ttErgonomie.SetToolTip(ztPathAno, ztPathAno.Text);
		}

		private void ztPathHosp_MouseHover(object sender, System.EventArgs e)
		{
			ttErgonomie.SetToolTip(ztPathHosp, ztPathHosp.Text);
		}

		private void ztPathMed_MouseHover(object sender, System.EventArgs e)
		{
			ttErgonomie.SetToolTip(ztPathMed, ztPathMed.Text);
		}

		private void ztPathEHPA_MouseHover(object sender, System.EventArgs e)
		{
			ttErgonomie.SetToolTip(ztPathEHPA, ztPathEHPA.Text);

		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer components only on an explicit dispose, before the base form
			// releases its own resources.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

            #region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Designer-generated layout and event wiring. The HOSP-PMSI group, text box, button and
		/// label start disabled, matching the initially unchecked chbHospPmsi, and items of several
		/// menus share the same click handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frTraitement));
            this.mnNouvTrait = new System.Windows.Forms.MenuStrip();
            this.fichierToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFermer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVisualisation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuErreurFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuControleSequencement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCompteRenduPaprica = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVisuErreursBloquantes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVisuErreurNonBloquante = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDiffGroupage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCompteRenduChainage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuErreurChainage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMedicamentErrLong = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMedEnregnonExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEHPAJourSupp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEHPAFINESSNonValide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.aProposToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manuelDutilisationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fichierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fermerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnVisu = new System.Windows.Forms.ToolStripMenuItem();
            this.mnLigErr = new System.Windows.Forms.ToolStripMenuItem();
            this.miCtlLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnCrPAPRICA = new System.Windows.Forms.ToolStripMenuItem();
            this.mnErrBloq = new System.Windows.Forms.ToolStripMenuItem();
            this.mnErrNonBloq = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDifGrp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnCRChain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnErrChain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMedEnreg = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMedNonExp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuJourneesNonIncluses = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFinessEHPAnonValides = new System.Windows.Forms.ToolStripMenuItem();
            this.paramétrageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.paramétrageDesRépertoiresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnManuel = new System.Windows.Forms.ToolStripMenuItem();
            this.cbPeriode = new System.Windows.Forms.ComboBox();
            this.cbAnnee = new System.Windows.Forms.ComboBox();
            this.gbTypEtblt = new System.Windows.Forms.GroupBox();
            this.rbOQN = new System.Windows.Forms.RadioButton();
            this.rbDGF = new System.Windows.Forms.RadioButton();
            this.grbPeriodeTraitement = new System.Windows.Forms.GroupBox();
            this.lbPathRhs = new System.Windows.Forms.Label();
            this.ztPathRs = new System.Windows.Forms.TextBox();
            this.btPathRPSS = new System.Windows.Forms.Button();
            this.lbPathAno = new System.Windows.Forms.Label();
            this.ztPathAno = new System.Windows.Forms.TextBox();
            this.btPathAno = new System.Windows.Forms.Button();
            this.chbHospPmsi = new System.Windows.Forms.CheckBox();
            this.gbHospPmsi = new System.Windows.Forms.GroupBox();
            this.btPathHosp = new System.Windows.Forms.Button();
            this.ztPathHosp = new System.Windows.Forms.TextBox();
            this.lbPathHosp = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btPathMed = new System.Windows.Forms.Button();
            this.ztPathMed = new System.Windows.Forms.TextBox();
            this.lblFichierMed = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btSaisieConvEHPA = new System.Windows.Forms.Button();
            this.lblDeuxPoss = new System.Windows.Forms.Label();
            this.btImportConvEHPA = new System.Windows.Forms.Button();
            this.btPathConvEHPA = new System.Windows.Forms.Button();
            this.ztPathEHPA = new System.Windows.Forms.TextBox();
            this.lblpremposs = new System.Windows.Forms.Label();
            this.btLant = new System.Windows.Forms.Button();
            this.btExp = new System.Windows.Forms.Button();
            this.btAide = new System.Windows.Forms.Button();
            this.btRet = new System.Windows.Forms.Button();
            this.btEnvoiEPop = new System.Windows.Forms.Button();
            this.oFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.sbEtape = new System.Windows.Forms.ToolStripStatusLabel();
            this.fbdSvExp = new System.Windows.Forms.FolderBrowserDialog();
            this.ttErgonomie = new System.Windows.Forms.ToolTip(this.components);
            this.mnNouvTrait.SuspendLayout();
            this.gbTypEtblt.SuspendLayout();
            this.grbPeriodeTraitement.SuspendLayout();
            this.gbHospPmsi.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnNouvTrait
            // 
            this.mnNouvTrait.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fichierToolStripMenuItem1,
            this.mnuVisualisation,
            this.toolStripMenuItem8});
            this.mnNouvTrait.Location = new System.Drawing.Point(0, 0);
            this.mnNouvTrait.Name = "mnNouvTrait";
            this.mnNouvTrait.Size = new System.Drawing.Size(686, 24);
            this.mnNouvTrait.TabIndex = 0;
            this.mnNouvTrait.Text = "menuStrip1";
            // 
            // fichierToolStripMenuItem1
            // 
            this.fichierToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFermer});
            this.fichierToolStripMenuItem1.Name = "fichierToolStripMenuItem1";
            this.fichierToolStripMenuItem1.Size = new System.Drawing.Size(50, 20);
            this.fichierToolStripMenuItem1.Text = "Fichier";
            // 
            // mnuFermer
            // 
            this.mnuFermer.Name = "mnuFermer";
            this.mnuFermer.Size = new System.Drawing.Size(108, 22);
            this.mnuFermer.Text = "Fermer";
            this.mnuFermer.Click += new System.EventHandler(this.btRet_Click);
            // 
            // mnuVisualisation
            // 
            this.mnuVisualisation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuErreurFormat,
            this.mnuControleSequencement,
            this.toolStripMenuItem4,
            this.mnuCompteRenduPaprica,
            this.mnuVisuErreursBloquantes,
            this.mnuVisuErreurNonBloquante,
            this.mnuDiffGroupage,
            this.mnuCompteRenduChainage,
            this.mnuErreurChainage,
            this.toolStripMenuItem5,
            this.mnuMedicamentErrLong,
            this.mnuMedEnregnonExport,
            this.toolStripMenuItem7,
            this.mnuEHPAJourSupp,
            this.mnuEHPAFINESSNonValide});
            this.mnuVisualisation.Name = "mnuVisualisation";
            this.mnuVisualisation.Size = new System.Drawing.Size(77, 20);
            this.mnuVisualisation.Text = "Visualisation";
            // 
            // mnuErreurFormat
            // 
            this.mnuErreurFormat.Name = "mnuErreurFormat";
            this.mnuErreurFormat.Size = new System.Drawing.Size(303, 22);
            this.mnuErreurFormat.Text = "Erreurs de format";
            this.mnuErreurFormat.Click += new System.EventHandler(this.mnLigErr_Click);
            // 
            // mnuControleSequencement
            // 
            this.mnuControleSequencement.Name = "mnuControleSequencement";
            this.mnuControleSequencement.Size = new System.Drawing.Size(303, 22);
            this.mnuControleSequencement.Text = "Contrôle de séquencement";
            this.mnuControleSequencement.Click += new System.EventHandler(this.miCtlLog_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(300, 6);
            // 
            // mnuCompteRenduPaprica
            // 
            this.mnuCompteRenduPaprica.Name = "mnuCompteRenduPaprica";
            this.mnuCompteRenduPaprica.Size = new System.Drawing.Size(303, 22);
            this.mnuCompteRenduPaprica.Text = "Compte-rendu de PAPRICA";
            this.mnuCompteRenduPaprica.Click += new System.EventHandler(this.mnCrPAPRICA_Click);
            // 
            // mnuVisuErreursBloquantes
            // 
            this.mnuVisuErreursBloquantes.Name = "mnuVisuErreursBloquantes";
            this.mnuVisuErreursBloquantes.Size = new System.Drawing.Size(303, 22);
            this.mnuVisuErreursBloquantes.Text = "Visualisation des erreurs bloquantes";
            this.mnuVisuErreursBloquantes.Click += new System.EventHandler(this.mnErrBloq_Click);
            // 
            // mnuVisuErreurNonBloquante
            // 
            this.mnuVisuErreurNonBloquante.Name = "mnuVisuErreurNonBloquante";
            this.mnuVisuErreurNonBloquante.Size = new System.Drawing.Size(303, 22);
            this.mnuVisuErreurNonBloquante.Text = "Visualisation des erreurs non bloquantes";
            this.mnuVisuErreurNonBloquante.Click += new System.EventHandler(this.mnErrNonBloq_Click);
            // 
            // mnuDiffGroupage
            // 
            this.mnuDiffGroupage.Name = "mnuDiffGroupage";
            this.mnuDiffGroupage.Size = new System.Drawing.Size(303, 22);
            this.mnuDiffGroupage.Text = "Différence de groupage";
            this.mnuDiffGroupage.Click += new System.EventHandler(this.mnDifGrp_Click);
            // 
            // mnuCompteRenduChainage
            // 
            this.mnuCompteRenduChainage.Name = "mnuCompteRenduChainage";
            this.mnuCompteRenduChainage.Size = new System.Drawing.Size(303, 22);
            this.mnuCompteRenduChainage.Text = "Compte-rendu de chaînage";
            this.mnuCompteRenduChainage.Click += new System.EventHandler(this.mnCRChain_Click);
            // 
            // mnuErreurChainage
            // 
            this.mnuErreurChainage.Name = "mnuErreurChainage";
            this.mnuErreurChainage.Size = new System.Drawing.Size(303, 22);
            this.mnuErreurChainage.Text = "Erreurs de chaînage";
            this.mnuErreurChainage.Click += new System.EventHandler(this.mnErrChain_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(300, 6);
            // 
            // mnuMedicamentErrLong
            // 
            this.mnuMedicamentErrLong.Name = "mnuMedicamentErrLong";
            this.mnuMedicamentErrLong.Size = new System.Drawing.Size(303, 22);
            this.mnuMedicamentErrLong.Text = "Médicaments - Enreg. longueur incorrecte";
            this.mnuMedicamentErrLong.Click += new System.EventHandler(this.mnuMedEnreg_Click);
            // 
            // mnuMedEnregnonExport
            // 
            this.mnuMedEnregnonExport.Name = "mnuMedEnregnonExport";
            this.mnuMedEnregnonExport.Size = new System.Drawing.Size(303, 22);
            this.mnuMedEnregnonExport.Text = "Médicaments - Enreg. non exportés ";
            this.mnuMedEnregnonExport.Click += new System.EventHandler(this.mnuMedNonExp_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(300, 6);
            // 
            // mnuEHPAJourSupp
            // 
            this.mnuEHPAJourSupp.Name = "mnuEHPAJourSupp";
            this.mnuEHPAJourSupp.Size = new System.Drawing.Size(303, 22);
            this.mnuEHPAJourSupp.Text = "EHPA - Journées supprimés car hors convention";
            this.mnuEHPAJourSupp.Click += new System.EventHandler(this.mnuJourneesNonIncluses_Click);
            // 
            // mnuEHPAFINESSNonValide
            // 
            this.mnuEHPAFINESSNonValide.Name = "mnuEHPAFINESSNonValide";
            this.mnuEHPAFINESSNonValide.Size = new System.Drawing.Size(303, 22);
            this.mnuEHPAFINESSNonValide.Text = "EHPA - N° FINESS non valides dans fichier RPSS";
            this.mnuEHPAFINESSNonValide.Click += new System.EventHandler(this.mnuFinessEHPAnonValides_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aProposToolStripMenuItem,
            this.manuelDutilisationToolStripMenuItem});
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem8.Text = "?";
            // 
            // aProposToolStripMenuItem
            // 
            this.aProposToolStripMenuItem.Name = "aProposToolStripMenuItem";
            this.aProposToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.aProposToolStripMenuItem.Text = "A propos";
            this.aProposToolStripMenuItem.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // manuelDutilisationToolStripMenuItem
            // 
            this.manuelDutilisationToolStripMenuItem.Name = "manuelDutilisationToolStripMenuItem";
            this.manuelDutilisationToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.manuelDutilisationToolStripMenuItem.Text = "Manuel d\'utilisation";
            this.manuelDutilisationToolStripMenuItem.Click += new System.EventHandler(this.mnManuel_Click);
            // 
            // fichierToolStripMenuItem
            // 
            this.fichierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fermerToolStripMenuItem});
            this.fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
            this.fichierToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.fichierToolStripMenuItem.Text = "Fichier";
            // 
            // fermerToolStripMenuItem
            // 
            this.fermerToolStripMenuItem.Name = "fermerToolStripMenuItem";
            this.fermerToolStripMenuItem.Size = new System.Drawing.Size(108, 22);
            this.fermerToolStripMenuItem.Text = "Fermer";
            this.fermerToolStripMenuItem.Click += new System.EventHandler(this.btRet_Click);
            // 
            // mnVisu
            // 
            this.mnVisu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnLigErr,
            this.miCtlLog,
            this.toolStripMenuItem1,
            this.mnCrPAPRICA,
            this.mnErrBloq,
            this.mnErrNonBloq,
            this.mnDifGrp,
            this.mnCRChain,
            this.mnErrChain,
            this.toolStripMenuItem2,
            this.mnuMedEnreg,
            this.mnuMedNonExp,
            this.toolStripMenuItem3,
            this.mnuJourneesNonIncluses,
            this.mnuFinessEHPAnonValides});
            this.mnVisu.Name = "mnVisu";
            this.mnVisu.Size = new System.Drawing.Size(77, 20);
            this.mnVisu.Text = "Visualisation";
            // 
            // mnLigErr
            // 
            this.mnLigErr.Name = "mnLigErr";
            this.mnLigErr.Size = new System.Drawing.Size(303, 22);
            this.mnLigErr.Text = "Erreurs de format";
            this.mnLigErr.Click += new System.EventHandler(this.mnLigErr_Click);
            // 
            // miCtlLog
            // 
            this.miCtlLog.Name = "miCtlLog";
            this.miCtlLog.Size = new System.Drawing.Size(303, 22);
            this.miCtlLog.Text = "Contrôle de séquencement";
            this.miCtlLog.Click += new System.EventHandler(this.miCtlLog_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(300, 6);
            // 
            // mnCrPAPRICA
            // 
            this.mnCrPAPRICA.Name = "mnCrPAPRICA";
            this.mnCrPAPRICA.Size = new System.Drawing.Size(303, 22);
            this.mnCrPAPRICA.Text = "Compte-rendu de PAPRICA";
            this.mnCrPAPRICA.Click += new System.EventHandler(this.mnCrPAPRICA_Click);
            // 
            // mnErrBloq
            // 
            this.mnErrBloq.Name = "mnErrBloq";
            this.mnErrBloq.Size = new System.Drawing.Size(303, 22);
            this.mnErrBloq.Text = "Visualisation des erreurs bloquantes";
            this.mnErrBloq.Click += new System.EventHandler(this.mnErrBloq_Click);
            // 
            // mnErrNonBloq
            // 
            this.mnErrNonBloq.Name = "mnErrNonBloq";
            this.mnErrNonBloq.Size = new System.Drawing.Size(303, 22);
            this.mnErrNonBloq.Text = "Visualisation des erreurs non bloquantes";
            this.mnErrNonBloq.Click += new System.EventHandler(this.mnErrNonBloq_Click);
            // 
            // mnDifGrp
            // 
            this.mnDifGrp.Name = "mnDifGrp";
            this.mnDifGrp.Size = new System.Drawing.Size(303, 22);
            this.mnDifGrp.Text = "Différence de groupage";
            this.mnDifGrp.Click += new System.EventHandler(this.mnDifGrp_Click);
            // 
            // mnCRChain
            // 
            this.mnCRChain.Name = "mnCRChain";
            this.mnCRChain.Size = new System.Drawing.Size(303, 22);
            this.mnCRChain.Text = "Compte-rendu de chaînage";
            this.mnCRChain.Click += new System.EventHandler(this.mnCRChain_Click);
            // 
            // mnErrChain
            // 
            this.mnErrChain.Name = "mnErrChain";
            this.mnErrChain.Size = new System.Drawing.Size(303, 22);
            this.mnErrChain.Text = "Erreurs de chaînage";
            this.mnErrChain.Click += new System.EventHandler(this.mnErrChain_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(300, 6);
            // 
            // mnuMedEnreg
            // 
            this.mnuMedEnreg.Name = "mnuMedEnreg";
            this.mnuMedEnreg.Size = new System.Drawing.Size(303, 22);
            this.mnuMedEnreg.Text = "Médicaments - Enreg. longueur incorrecte";
            this.mnuMedEnreg.Click += new System.EventHandler(this.mnuMedEnreg_Click);
            // 
            // mnuMedNonExp
            // 
            this.mnuMedNonExp.Name = "mnuMedNonExp";
            this.mnuMedNonExp.Size = new System.Drawing.Size(303, 22);
            this.mnuMedNonExp.Text = "Médicaments - Enreg. non exportés ";
            this.mnuMedNonExp.Click += new System.EventHandler(this.mnuMedNonExp_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(300, 6);
            // 
            // mnuJourneesNonIncluses
            // 
            this.mnuJourneesNonIncluses.Name = "mnuJourneesNonIncluses";
            this.mnuJourneesNonIncluses.Size = new System.Drawing.Size(303, 22);
            this.mnuJourneesNonIncluses.Text = "EHPA - Journées supprimés car hors convention";
            this.mnuJourneesNonIncluses.Click += new System.EventHandler(this.mnuJourneesNonIncluses_Click);
            // 
            // mnuFinessEHPAnonValides
            // 
            this.mnuFinessEHPAnonValides.Name = "mnuFinessEHPAnonValides";
            this.mnuFinessEHPAnonValides.Size = new System.Drawing.Size(303, 22);
            this.mnuFinessEHPAnonValides.Text = "EHPA - N° FINESS non valides dans fichier RPSS";
            this.mnuFinessEHPAnonValides.Click += new System.EventHandler(this.mnuFinessEHPAnonValides_Click);
            // 
            // paramétrageToolStripMenuItem
            // 
            this.paramétrageToolStripMenuItem.Name = "paramétrageToolStripMenuItem";
            this.paramétrageToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
            this.paramétrageToolStripMenuItem.Text = "Paramétrage";
            // 
            // paramétrageDesRépertoiresToolStripMenuItem
            // 
            this.paramétrageDesRépertoiresToolStripMenuItem.Name = "paramétrageDesRépertoiresToolStripMenuItem";
            this.paramétrageDesRépertoiresToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.paramétrageDesRépertoiresToolStripMenuItem.Text = "Paramétrage des répertoires";
            // 
            // menuItem1
            // 
            this.menuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem2,
            this.mnManuel});
            this.menuItem1.Name = "menuItem1";
            this.menuItem1.Size = new System.Drawing.Size(24, 20);
            this.menuItem1.Text = "?";
            // 
            // menuItem2
            // 
            this.menuItem2.Name = "menuItem2";
            this.menuItem2.Size = new System.Drawing.Size(164, 22);
            this.menuItem2.Text = "A propos";
            // 
            // mnManuel
            // 
            this.mnManuel.Name = "mnManuel";
            this.mnManuel.Size = new System.Drawing.Size(164, 22);
            this.mnManuel.Text = "Manuel d\'utilisation";
            this.mnManuel.Click += new System.EventHandler(this.mnManuel_Click);
            // 
            // cbPeriode
            // 
            this.cbPeriode.FormattingEnabled = true;
            this.cbPeriode.Location = new System.Drawing.Point(6, 35);
            this.cbPeriode.Name = "cbPeriode";
            this.cbPeriode.Size = new System.Drawing.Size(292, 21);
            this.cbPeriode.TabIndex = 2;
            // 
            // cbAnnee
            // 
            this.cbAnnee.FormattingEnabled = true;
            this.cbAnnee.Location = new System.Drawing.Point(304, 35);
            this.cbAnnee.Name = "cbAnnee";
            this.cbAnnee.Size = new System.Drawing.Size(72, 21);
            this.cbAnnee.TabIndex = 3;
            // 
            // gbTypEtblt
            // 
            this.gbTypEtblt.Controls.Add(this.rbOQN);
            this.gbTypEtblt.Controls.Add(this.rbDGF);
            this.gbTypEtblt.Location = new System.Drawing.Point(413, 39);
            this.gbTypEtblt.Name = "gbTypEtblt";
            this.gbTypEtblt.Size = new System.Drawing.Size(153, 87);
            this.gbTypEtblt.TabIndex = 4;
            this.gbTypEtblt.TabStop = false;
            this.gbTypEtblt.Text = "Statut établissement";
            // 
            // rbOQN
            // 
            this.rbOQN.AutoSize = true;
            this.rbOQN.Location = new System.Drawing.Point(7, 54);
            this.rbOQN.Name = "rbOQN";
            this.rbOQN.Size = new System.Drawing.Size(63, 17);
            this.rbOQN.TabIndex = 1;
            this.rbOQN.TabStop = true;
            this.rbOQN.Text = "ex OQN";
            this.rbOQN.UseVisualStyleBackColor = true;
            this.rbOQN.CheckedChanged += new System.EventHandler(this.rbOQN_CheckedChanged);
            // 
            // rbDGF
            // 
            this.rbDGF.AutoSize = true;
            this.rbDGF.Location = new System.Drawing.Point(7, 20);
            this.rbDGF.Name = "rbDGF";
            this.rbDGF.Size = new System.Drawing.Size(61, 17);
            this.rbDGF.TabIndex = 0;
            this.rbDGF.TabStop = true;
            this.rbDGF.Text = "ex DGF";
            this.rbDGF.UseVisualStyleBackColor = true;
            this.rbDGF.CheckedChanged += new System.EventHandler(this.rbDGF_CheckedChanged);
            // 
            // grbPeriodeTraitement
            // 
            this.grbPeriodeTraitement.Controls.Add(this.cbPeriode);
            this.grbPeriodeTraitement.Controls.Add(this.cbAnnee);
            this.grbPeriodeTraitement.Location = new System.Drawing.Point(12, 39);
            this.grbPeriodeTraitement.Name = "grbPeriodeTraitement";
            this.grbPeriodeTraitement.Size = new System.Drawing.Size(386, 87);
            this.grbPeriodeTraitement.TabIndex = 5;
            this.grbPeriodeTraitement.TabStop = false;
            this.grbPeriodeTraitement.Text = "Période de traitement";
            // 
            // lbPathRhs
            // 
            this.lbPathRhs.AutoSize = true;
            this.lbPathRhs.Location = new System.Drawing.Point(12, 143);
            this.lbPathRhs.Name = "lbPathRhs";
            this.lbPathRhs.Size = new System.Drawing.Size(107, 13);
            this.lbPathRhs.TabIndex = 6;
            this.lbPathRhs.Text = "Nom du fichier RPSS";
            // 
            // ztPathRs
            // 
            this.ztPathRs.BackColor = System.Drawing.SystemColors.Menu;
            this.ztPathRs.Cursor = System.Windows.Forms.Cursors.Default;
            this.ztPathRs.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ztPathRs.Location = new System.Drawing.Point(159, 140);
            this.ztPathRs.Name = "ztPathRs";
            this.ztPathRs.Size = new System.Drawing.Size(475, 20);
            this.ztPathRs.TabIndex = 7;
            this.ztPathRs.MouseHover += new System.EventHandler(this.ztPathRs_MouseHover);
            // 
            // btPathRPSS
            // 
            this.btPathRPSS.Image = ((System.Drawing.Image)(resources.GetObject("btPathRPSS.Image")));
            this.btPathRPSS.Location = new System.Drawing.Point(641, 130);
            this.btPathRPSS.Name = "btPathRPSS";
            this.btPathRPSS.Size = new System.Drawing.Size(38, 39);
            this.btPathRPSS.TabIndex = 8;
            this.btPathRPSS.UseVisualStyleBackColor = true;
            this.btPathRPSS.Click += new System.EventHandler(this.btPathRPSS_Click);
            // 
            // lbPathAno
            // 
            this.lbPathAno.AutoSize = true;
            this.lbPathAno.Location = new System.Drawing.Point(12, 188);
            this.lbPathAno.Name = "lbPathAno";
            this.lbPathAno.Size = new System.Drawing.Size(134, 13);
            this.lbPathAno.TabIndex = 9;
            this.lbPathAno.Text = "Nom du fichier ANO-HOSP";
            // 
            // ztPathAno
            // 
            this.ztPathAno.BackColor = System.Drawing.SystemColors.Menu;
            this.ztPathAno.Cursor = System.Windows.Forms.Cursors.Default;
            this.ztPathAno.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ztPathAno.Location = new System.Drawing.Point(159, 185);
            this.ztPathAno.Name = "ztPathAno";
            this.ztPathAno.Size = new System.Drawing.Size(475, 20);
            this.ztPathAno.TabIndex = 10;
            this.ztPathAno.MouseHover += new System.EventHandler(this.ztPathAno_MouseHover);
            // 
            // btPathAno
            // 
            this.btPathAno.Image = ((System.Drawing.Image)(resources.GetObject("btPathAno.Image")));
            this.btPathAno.Location = new System.Drawing.Point(640, 175);
            this.btPathAno.Name = "btPathAno";
            this.btPathAno.Size = new System.Drawing.Size(38, 39);
            this.btPathAno.TabIndex = 11;
            this.btPathAno.UseVisualStyleBackColor = true;
            this.btPathAno.Click += new System.EventHandler(this.btPathAno_Click);
            // 
            // chbHospPmsi
            // 
            this.chbHospPmsi.AutoSize = true;
            this.chbHospPmsi.Location = new System.Drawing.Point(12, 226);
            this.chbHospPmsi.Name = "chbHospPmsi";
            this.chbHospPmsi.Size = new System.Drawing.Size(15, 14);
            this.chbHospPmsi.TabIndex = 12;
            this.chbHospPmsi.UseVisualStyleBackColor = true;
            this.chbHospPmsi.CheckedChanged += new System.EventHandler(this.chbHospPmsi_CheckedChanged);
            // 
            // gbHospPmsi
            // 
            this.gbHospPmsi.Controls.Add(this.btPathHosp);
            this.gbHospPmsi.Controls.Add(this.ztPathHosp);
            this.gbHospPmsi.Controls.Add(this.lbPathHosp);
            this.gbHospPmsi.Enabled = false;
            this.gbHospPmsi.Location = new System.Drawing.Point(33, 226);
            this.gbHospPmsi.Name = "gbHospPmsi";
            this.gbHospPmsi.Size = new System.Drawing.Size(645, 100);
            this.gbHospPmsi.TabIndex = 13;
            this.gbHospPmsi.TabStop = false;
            this.gbHospPmsi.Text = "Utilisation du fichier HOSP-PMSI";
            // 
            // btPathHosp
            // 
            this.btPathHosp.Enabled = false;
            this.btPathHosp.Image = ((System.Drawing.Image)(resources.GetObject("btPathHosp.Image")));
            this.btPathHosp.Location = new System.Drawing.Point(601, 36);
            this.btPathHosp.Name = "btPathHosp";
            this.btPathHosp.Size = new System.Drawing.Size(38, 39);
            this.btPathHosp.TabIndex = 14;
            this.btPathHosp.UseVisualStyleBackColor = true;
            this.btPathHosp.Click += new System.EventHandler(this.btPathHosp_Click);
            // 
            // ztPathHosp
            // 
            this.ztPathHosp.BackColor = System.Drawing.SystemColors.Menu;
            this.ztPathHosp.Cursor = System.Windows.Forms.Cursors.Default;
            this.ztPathHosp.Enabled = false;
            this.ztPathHosp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ztPathHosp.Location = new System.Drawing.Point(149, 46);
            this.ztPathHosp.Name = "ztPathHosp";
            this.ztPathHosp.Size = new System.Drawing.Size(446, 20);
            this.ztPathHosp.TabIndex = 14;
            this.ztPathHosp.MouseHover += new System.EventHandler(this.ztPathHosp_MouseHover);
            // 
            // lbPathHosp
            // 
            this.lbPathHosp.AutoSize = true;
            this.lbPathHosp.Enabled = false;
            this.lbPathHosp.Location = new System.Drawing.Point(6, 49);
            this.lbPathHosp.Name = "lbPathHosp";
            this.lbPathHosp.Size = new System.Drawing.Size(137, 13);
            this.lbPathHosp.TabIndex = 14;
            this.lbPathHosp.Text = "Nom du fichier HOSP-PMSI";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btPathMed);
            this.groupBox2.Controls.Add(this.ztPathMed);
            this.groupBox2.Controls.Add(this.lblFichierMed);
            this.groupBox2.Location = new System.Drawing.Point(12, 345);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(667, 100);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Fichier FichComp";
            // 
            // btPathMed
            // 
            this.btPathMed.Image = ((System.Drawing.Image)(resources.GetObject("btPathMed.Image")));
            this.btPathMed.Location = new System.Drawing.Point(623, 28);
            this.btPathMed.Name = "btPathMed";
            this.btPathMed.Size = new System.Drawing.Size(38, 39);
            this.btPathMed.TabIndex = 15;
            this.btPathMed.UseVisualStyleBackColor = true;
            this.btPathMed.Click += new System.EventHandler(this.btPathMed_Click);
            // 
            // ztPathMed
            // 
            this.ztPathMed.BackColor = System.Drawing.SystemColors.Menu;
            this.ztPathMed.Cursor = System.Windows.Forms.Cursors.Default;
            this.ztPathMed.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ztPathMed.Location = new System.Drawing.Point(111, 38);
            this.ztPathMed.Name = "ztPathMed";
            this.ztPathMed.Size = new System.Drawing.Size(505, 20);
            this.ztPathMed.TabIndex = 15;
            this.ztPathMed.MouseHover += new System.EventHandler(this.ztPathMed_MouseHover);
            // 
            // lblFichierMed
            // 
            this.lblFichierMed.AutoSize = true;
            this.lblFichierMed.Location = new System.Drawing.Point(7, 41);
            this.lblFichierMed.Name = "lblFichierMed";
            this.lblFichierMed.Size = new System.Drawing.Size(98, 13);
            this.lblFichierMed.TabIndex = 0;
            this.lblFichierMed.Text = "Fichier médicament";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btSaisieConvEHPA);
            this.groupBox3.Controls.Add(this.lblDeuxPoss);
            this.groupBox3.Controls.Add(this.btImportConvEHPA);
            this.groupBox3.Controls.Add(this.btPathConvEHPA);
            this.groupBox3.Controls.Add(this.ztPathEHPA);
            this.groupBox3.Controls.Add(this.lblpremposs);
            this.groupBox3.Location = new System.Drawing.Point(13, 452);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(666, 148);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Conventions HAD-EHPA";
            // 
            // btSaisieConvEHPA
            // 
            this.btSaisieConvEHPA.Location = new System.Drawing.Point(10, 117);
            this.btSaisieConvEHPA.Name = "btSaisieConvEHPA";
            this.btSaisieConvEHPA.Size = new System.Drawing.Size(153, 23);
            this.btSaisieConvEHPA.TabIndex = 19;
            this.btSaisieConvEHPA.Text = "Renseigner les conventions EHPA";
            this.btSaisieConvEHPA.UseVisualStyleBackColor = true;
            this.btSaisieConvEHPA.Click += new System.EventHandler(this.btSaisieConvEHPA_Click);
            // 
            // lblDeuxPoss
            // 
            this.lblDeuxPoss.AutoSize = true;
            this.lblDeuxPoss.Location = new System.Drawing.Point(7, 100);
            this.lblDeuxPoss.Name = "lblDeuxPoss";
            this.lblDeuxPoss.Size = new System.Drawing.Size(134, 13);
            this.lblDeuxPoss.TabIndex = 18;
            this.lblDeuxPoss.Text = "2ème possibilité : par saisie";
            // 
            // btImportConvEHPA
            // 
            this.btImportConvEHPA.Location = new System.Drawing.Point(10, 63);
            this.btImportConvEHPA.Name = "btImportConvEHPA";
            this.btImportConvEHPA.Size = new System.Drawing.Size(153, 23);
            this.btImportConvEHPA.TabIndex = 17;
            this.btImportConvEHPA.Text = "Importer les conventions EHPA";
            this.btImportConvEHPA.UseVisualStyleBackColor = true;
            this.btImportConvEHPA.Click += new System.EventHandler(this.btImportConvEHPA_Click);
            // 
            // btPathConvEHPA
            // 
            this.btPathConvEHPA.Image = ((System.Drawing.Image)(resources.GetObject("btPathConvEHPA.Image")));
            this.btPathConvEHPA.Location = new System.Drawing.Point(622, 20);
            this.btPathConvEHPA.Name = "btPathConvEHPA";
            this.btPathConvEHPA.Size = new System.Drawing.Size(38, 39);
            this.btPathConvEHPA.TabIndex = 16;
            this.btPathConvEHPA.UseVisualStyleBackColor = true;
            this.btPathConvEHPA.Click += new System.EventHandler(this.btPathConvEHPA_Click);
            // 
            // ztPathEHPA
            // 
            this.ztPathEHPA.Location = new System.Drawing.Point(10, 36);
            this.ztPathEHPA.Name = "ztPathEHPA";
            this.ztPathEHPA.Size = new System.Drawing.Size(605, 20);
            this.ztPathEHPA.TabIndex = 1;
            this.ztPathEHPA.MouseHover += new System.EventHandler(this.ztPathEHPA_MouseHover);
            // 
            // lblpremposs
            // 
            this.lblpremposs.AutoSize = true;
            this.lblpremposs.Location = new System.Drawing.Point(7, 20);
            this.lblpremposs.Name = "lblpremposs";
            this.lblpremposs.Size = new System.Drawing.Size(200, 13);
            this.lblpremposs.TabIndex = 0;
            this.lblpremposs.Text = "1ère possibilité : par importation de fichier";
            // 
            // btLant
            // 
            this.btLant.Location = new System.Drawing.Point(15, 616);
            this.btLant.Name = "btLant";
            this.btLant.Size = new System.Drawing.Size(75, 23);
            this.btLant.TabIndex = 16;
            this.btLant.Text = "Lancement";
            this.btLant.UseVisualStyleBackColor = true;
            this.btLant.Click += new System.EventHandler(this.btLant_Click);
            // 
            // btExp
            // 
            this.btExp.Location = new System.Drawing.Point(96, 616);
            this.btExp.Name = "btExp";
            this.btExp.Size = new System.Drawing.Size(75, 23);
            this.btExp.TabIndex = 17;
            this.btExp.Text = "Export";
            this.btExp.UseVisualStyleBackColor = true;
            this.btExp.Click += new System.EventHandler(this.btExp_Click);
            // 
            // btAide
            // 
            this.btAide.Location = new System.Drawing.Point(292, 616);
            this.btAide.Name = "btAide";
            this.btAide.Size = new System.Drawing.Size(27, 23);
            this.btAide.TabIndex = 18;
            this.btAide.Text = "?";
            this.btAide.UseVisualStyleBackColor = true;
            this.btAide.Click += new System.EventHandler(this.btAide_Click);
            // 
            // btRet
            // 
            this.btRet.Location = new System.Drawing.Point(598, 616);
            this.btRet.Name = "btRet";
            this.btRet.Size = new System.Drawing.Size(75, 23);
            this.btRet.TabIndex = 19;
            this.btRet.Text = "Quitter";
            this.btRet.UseVisualStyleBackColor = true;
            this.btRet.Click += new System.EventHandler(this.btRet_Click);
            // 
            // btEnvoiEPop
            // 
            this.btEnvoiEPop.Location = new System.Drawing.Point(178, 615);
            this.btEnvoiEPop.Name = "btEnvoiEPop";
            this.btEnvoiEPop.Size = new System.Drawing.Size(108, 23);
            this.btEnvoiEPop.TabIndex = 20;
            this.btEnvoiEPop.Text = "Ajout Panier EPop";
            this.btEnvoiEPop.UseVisualStyleBackColor = true;
            this.btEnvoiEPop.Click += new System.EventHandler(this.btEnvoiEPop_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbEtape});
            this.statusStrip1.Location = new System.Drawing.Point(0, 652);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(686, 22);
            this.statusStrip1.TabIndex = 21;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // sbEtape
            // 
            this.sbEtape.Name = "sbEtape";
            this.sbEtape.Size = new System.Drawing.Size(0, 17);
            // 
            // frTraitement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(686, 674);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btEnvoiEPop);
            this.Controls.Add(this.btRet);
            this.Controls.Add(this.btAide);
            this.Controls.Add(this.btExp);
            this.Controls.Add(this.btLant);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbHospPmsi);
            this.Controls.Add(this.chbHospPmsi);
            this.Controls.Add(this.btPathAno);
            this.Controls.Add(this.ztPathAno);
            this.Controls.Add(this.lbPathAno);
            this.Controls.Add(this.btPathRPSS);
            this.Controls.Add(this.ztPathRs);
            this.Controls.Add(this.lbPathRhs);
            this.Controls.Add(this.grbPeriodeTraitement);
            this.Controls.Add(this.gbTypEtblt);
            this.Controls.Add(this.mnNouvTrait);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnNouvTrait;
            this.Name = "frTraitement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PAPRICA";
            this.Load += new System.EventHandler(this.frTraitement_Load);
            this.mnNouvTrait.ResumeLayout(false);
            this.mnNouvTrait.PerformLayout();
            this.gbTypEtblt.ResumeLayout(false);
            this.gbTypEtblt.PerformLayout();
            this.grbPeriodeTraitement.ResumeLayout(false);
            this.gbHospPmsi.ResumeLayout(false);
            this.gbHospPmsi.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
