/*
 * Main window of the application: the user picks a period and year, an RPS file and an MCO or
 * RIM-P file, then launches processing, views report files, exports results and imports or edits
 * EHPA conventions. Processing state is not kept in the form but in static members of Moteur,
 * which nearly every handler reads or sets, so the order of clicks matters. Load fills the year
 * and period combos and hands the status label to Suivi. Choosing the RPS file looks up the
 * FINESS, and Envoyer passes both paths and the combos to Moteur.Initialiser and then
 * Moteur.Lancer. Closing the form unmounts the FOIN virtual disk if it is mounted.
 */
using System;
using Quatevia.Pmsi.Commun;
using Quatevia.Pmsi.Paprica;
using Quatevia.Pmsi.Paprica.Metier;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier.Utilite;
using Quatevia.Pmsi.Paprica.UI.EHPA;
using Quatevia.ePOP3;
using Quatevia.ePOP3.Interface.Client;

namespace Quatevia.Pmsi.Paprica
{
	/// <summary>
	/// Apart from its controls, the only instance state is configClientEpop; flags such as
	/// BoolExportReady and BoolSaisieConvEHPAEnCours live in Moteur and persist across handlers and
	/// runs.
	/// </summary>
	public class Prive : System.Windows.Forms.Form
	{
		#region "Variables generales"
		/// <summary>
		/// Nothing in this form assigns it before Load passes it to InitialiserComboAnnéeMois, so
		/// it is whatever a caller set on this public field; btnExporter_Click replaces it with a
		/// configuration freshly loaded from file on every export.
		/// </summary>
		public Quatevia.ePOP3.EPOPClientConfiguration configClientEpop;
		#endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		public Prive()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent and owns the tooltip, so disposing it
			// also releases toolTipPERV; the null test covers a form whose initialization never
			// ran.
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			// The base call must run whether or not disposing is true, so the Form can release its
			// handle and its child controls.
			base.Dispose(disposing);
		}

		#region "Code généré par le Concepteur Windows Form"
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent() {
   this.components = new System.ComponentModel.Container();
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Prive));
   this.MenuPrincipal = new System.Windows.Forms.MenuStrip();
   this.mnuFichier = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuQuitter = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuRapport = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuBilanErreurs = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuAnomaliesLEG = new System.Windows.Forms.ToolStripMenuItem();
   this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
   this.mnuRapportsErreurs = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuErreursBloquantes = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuErreursNonBloquantes = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuVisuDiff = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuLogAnos = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuLogErrAnos = new System.Windows.Forms.ToolStripMenuItem();
   this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
   this.mnuPropriétéFinessConv = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuFilTraitementVersionConv = new System.Windows.Forms.ToolStripMenuItem();
   this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
   this.mnuSiteQuatevia = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuSiteInternat = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuConfiguration = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuParamètres = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuAide = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuAPropos = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuManuel = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuFichierBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuQuitterBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuRapportBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuBilanErreursBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuAnomaliesLEGBis = new System.Windows.Forms.ToolStripMenuItem();
   this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
   this.mnuRapportsErreursBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuErreursBloquantesBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuErreursNonBloquantesBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuVisuDiffBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuLogAnosBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuLogErrAnosBis = new System.Windows.Forms.ToolStripMenuItem();
   this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
   this.mnuPropriétéFinessConvBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuFilTraitementVersionConvBis = new System.Windows.Forms.ToolStripMenuItem();
   this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
   this.mnuSiteQuateviaBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuSiteInternatBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuFichierAide = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuVersAuteur = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuAideBis = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuVersionPMSI = new System.Windows.Forms.ToolStripMenuItem();
   this.mnuManuelBis = new System.Windows.Forms.ToolStripMenuItem();
   this.cbPeriode = new System.Windows.Forms.ComboBox();
   this.cbAnnee = new System.Windows.Forms.ComboBox();
   this.grpPeriode = new System.Windows.Forms.GroupBox();
   this.lblFichierRPS = new System.Windows.Forms.Label();
   this.txtNomFichierRPS = new System.Windows.Forms.TextBox();
   this.btnProduireRapport = new System.Windows.Forms.Button();
   this.lblFichierMCO_PMSI_RIMP = new System.Windows.Forms.Label();
   this.txtNomFichierMCO_PMSI_RIMP = new System.Windows.Forms.TextBox();
   this.btnTraiter = new System.Windows.Forms.Button();
   this.btnReceptionnerNouvelleVersion = new System.Windows.Forms.Button();
   this.btnPropriétéFinessConv = new System.Windows.Forms.Button();
   this.btnVisuLogFile = new System.Windows.Forms.Button();
   this.btnViderTout = new System.Windows.Forms.Button();
   this.btnQuitter = new System.Windows.Forms.Button();
   this.dlgFichierRPS = new System.Windows.Forms.OpenFileDialog();
   this.dlgRep = new System.Windows.Forms.FolderBrowserDialog();
   this.toolTipPERV = new System.Windows.Forms.ToolTip(this.components);
   this.statusStrip1 = new System.Windows.Forms.StatusStrip();
   this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
   this.grpConventionEHPA = new System.Windows.Forms.GroupBox();
   this.btnCallFrmExportEHPA = new System.Windows.Forms.Button();
   this.lblVersionConvention = new System.Windows.Forms.Label();
   this.btnExportEHPA = new System.Windows.Forms.Button();
   this.lblCheminJeuDeTest = new System.Windows.Forms.Button();
   this.txtFichierExportEHPA = new System.Windows.Forms.TextBox();
   this.lbFichierExportEHPA = new System.Windows.Forms.Label();
   this.MenuPrincipal.SuspendLayout();
   this.grpPeriode.SuspendLayout();
   this.statusStrip1.SuspendLayout();
   this.grpConventionEHPA.SuspendLayout();
   this.SuspendLayout();
   this.MenuPrincipal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFichier,
            this.mnuRapport,
            this.mnuConfiguration,
            this.mnuAide});
   this.MenuPrincipal.Location = new System.Drawing.Point(0, 0);
   this.MenuPrincipal.Name = "MenuPrincipal";
   this.MenuPrincipal.Size = new System.Drawing.Size(686, 24);
   this.MenuPrincipal.TabIndex = 0;
   this.MenuPrincipal.Text = "menuStrip1";
   this.mnuFichier.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuQuitter});
   this.mnuFichier.Name = "mnuFichier";
   this.mnuFichier.Size = new System.Drawing.Size(50, 20);
   this.mnuFichier.Text = "&Fichier";
   this.mnuQuitter.Name = "mnuQuitter";
   this.mnuQuitter.Size = new System.Drawing.Size(119, 22);
   this.mnuQuitter.Text = "&Quitter";
   this.mnuQuitter.Click += new System.EventHandler(this.btnQuitter_Click1);
   this.mnuRapport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBilanErreurs,
            this.mnuAnomaliesLEG,
            this.toolStripMenuItem3,
            this.mnuRapportsErreurs,
            this.mnuErreursBloquantes,
            this.mnuErreursNonBloquantes,
            this.mnuVisuDiff,
            this.mnuLogAnos,
            this.mnuLogErrAnos,
            this.toolStripMenuItem4,
            this.mnuPropriétéFinessConv,
            this.mnuFilTraitementVersionConv,
            this.toolStripMenuItem5,
            this.mnuSiteQuatevia,
            this.mnuSiteInternat});
   this.mnuRapport.Name = "mnuRapport";
   this.mnuRapport.Size = new System.Drawing.Size(77, 20);
   this.mnuRapport.Text = "&Rapport";
   this.mnuBilanErreurs.Name = "mnuBilanErreurs";
   this.mnuBilanErreurs.Size = new System.Drawing.Size(314, 22);
   this.mnuBilanErreurs.Text = "Bilan des erreurs &fonctionnelles";
   this.mnuBilanErreurs.Click += new System.EventHandler(this.mnuBilanErreurs_Click);
   this.mnuAnomaliesLEG.Name = "mnuAnomaliesLEG";
   this.mnuAnomaliesLEG.Size = new System.Drawing.Size(314, 22);
   this.mnuAnomaliesLEG.Text = "Consulter le rapport des anomalies sur le LEG";
   this.mnuAnomaliesLEG.Click += new System.EventHandler(this.mnuAnomaliesLEG_Click);
   this.toolStripMenuItem3.Name = "toolStripMenuItem3";
   this.toolStripMenuItem3.Size = new System.Drawing.Size(311, 6);
   this.mnuRapportsErreurs.Name = "mnuRapportsErreurs";
   this.mnuRapportsErreurs.Size = new System.Drawing.Size(314, 22);
   this.mnuRapportsErreurs.Text = "Consulter le rapport de &contrôle fonctionnel PRC";
   this.mnuRapportsErreurs.Click += new System.EventHandler(this.mnuRapportsErreurs_Click);
   this.mnuErreursBloquantes.Name = "mnuErreursBloquantes";
   this.mnuErreursBloquantes.Size = new System.Drawing.Size(314, 22);
   this.mnuErreursBloquantes.Text = "Consulter les erreurs &bloquantes PRC";
   this.mnuErreursBloquantes.Click += new System.EventHandler(this.mnuErreursBloquantes_Click);
   this.mnuErreursNonBloquantes.Name = "mnuErreursNonBloquantes";
   this.mnuErreursNonBloquantes.Size = new System.Drawing.Size(314, 22);
   this.mnuErreursNonBloquantes.Text = "Consulter les erreurs &non bloquantes PRC";
   this.mnuErreursNonBloquantes.Click += new System.EventHandler(this.mnuErreursNonBloquantes_Click);
   this.mnuVisuDiff.Name = "mnuVisuDiff";
   this.mnuVisuDiff.Size = new System.Drawing.Size(314, 22);
   this.mnuVisuDiff.Text = "&Consulter le log QUATEVIA des anos fonctionnelles";
   this.mnuVisuDiff.Click += new System.EventHandler(this.mnuVisuDiff_Click);
   this.mnuLogAnos.Name = "mnuLogAnos";
   this.mnuLogAnos.Size = new System.Drawing.Size(314, 22);
   this.mnuLogAnos.Text = "Consulter le &log PRC des anos fonctionnelles";
   this.mnuLogAnos.Click += new System.EventHandler(this.mnuLogAnos_Click);
   this.mnuLogErrAnos.Name = "mnuLogErrAnos";
   this.mnuLogErrAnos.Size = new System.Drawing.Size(314, 22);
   this.mnuLogErrAnos.Text = "Consulter le log PRC des anos fonct&ionnelles sur erreurs";
   this.mnuLogErrAnos.Click += new System.EventHandler(this.mnuLogErrAnos_Click);
   this.toolStripMenuItem4.Name = "toolStripMenuItem4";
   this.toolStripMenuItem4.Size = new System.Drawing.Size(311, 6);
   this.mnuPropriétéFinessConv.Name = "mnuPropriétéFinessConv";
   this.mnuPropriétéFinessConv.Size = new System.Drawing.Size(314, 22);
   this.mnuPropriétéFinessConv.Text = "Consulter le rapport &des items d\'information";
   this.mnuPropriétéFinessConv.Click += new System.EventHandler(this.mnuPropriétéFinessConv_Click);
   this.mnuFilTraitementVersionConv.Name = "mnuFilTraitementVersionConv";
   this.mnuFilTraitementVersionConv.Size = new System.Drawing.Size(314, 22);
   this.mnuFilTraitementVersionConv.Text = "Consulter le rapport des diagnostics et actes format Zip\'00";
   this.mnuFilTraitementVersionConv.Click += new System.EventHandler(this.mnuFilTraitementVersionConv_Click);
   this.toolStripMenuItem5.Name = "toolStripMenuItem5";
   this.toolStripMenuItem5.Size = new System.Drawing.Size(311, 6);
   this.mnuSiteQuatevia.Name = "mnuSiteQuatevia";
   this.mnuSiteQuatevia.Size = new System.Drawing.Size(314, 22);
   this.mnuSiteQuatevia.Text = "&Consulter le log des versions des CIM et CCAM";
   this.mnuSiteQuatevia.Click += new System.EventHandler(this.mnuSiteQuatevia_Click);
   this.mnuSiteInternat.Name = "mnuSiteInternat";
   this.mnuSiteInternat.Size = new System.Drawing.Size(314, 22);
   this.mnuSiteInternat.Text = "Consulter le &panier d\'orientation des VOSO DGF";
   this.mnuSiteInternat.Click += new System.EventHandler(this.mnuSiteInternat_Click);
   this.mnuConfiguration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuParamètres});
   this.mnuConfiguration.Name = "mnuConfiguration";
   this.mnuConfiguration.Size = new System.Drawing.Size(74, 20);
   this.mnuConfiguration.Text = "&Configurer";
   this.mnuParamètres.Name = "mnuParamètres";
   this.mnuParamètres.Size = new System.Drawing.Size(180, 22);
   this.mnuParamètres.Text = "&Paramètres Poptransfert";
   this.mnuParamètres.Click += new System.EventHandler(this.btnParametrage_Click);
   this.mnuAide.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAPropos,
            this.mnuManuel});
   this.mnuAide.Name = "mnuAide";
   this.mnuAide.Size = new System.Drawing.Size(24, 20);
   this.mnuAide.Text = "&?";
   this.mnuAPropos.Name = "mnuAPropos";
   this.mnuAPropos.Size = new System.Drawing.Size(175, 22);
   this.mnuAPropos.Text = "&A Propos de PAPRICA";
   this.mnuAPropos.Click += new System.EventHandler(this.mnuAPropos_Click);
   this.mnuManuel.Name = "mnuManuel";
   this.mnuManuel.Size = new System.Drawing.Size(175, 22);
   this.mnuManuel.Text = "&Manuel de PAPRICA";
   this.mnuManuel.Click += new System.EventHandler(this.mnuManuel_Click);
   this.mnuFichierBis.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuQuitterBis});
   this.mnuFichierBis.Name = "mnuFichierBis";
   this.mnuFichierBis.Size = new System.Drawing.Size(50, 20);
   this.mnuFichierBis.Text = "&Fichier";
   this.mnuQuitterBis.Name = "mnuQuitterBis";
   this.mnuQuitterBis.Size = new System.Drawing.Size(119, 22);
   this.mnuQuitterBis.Text = "&Quitter";
   this.mnuQuitterBis.Click += new System.EventHandler(this.btnQuitter_Click);
   this.mnuRapportBis.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBilanErreursBis,
            this.mnuAnomaliesLEGBis,
            this.toolStripMenuItem6,
            this.mnuRapportsErreursBis,
            this.mnuErreursBloquantesBis,
            this.mnuErreursNonBloquantesBis,
            this.mnuVisuDiffBis,
            this.mnuLogAnosBis,
            this.mnuLogErrAnosBis,
            this.toolStripMenuItem7,
            this.mnuPropriétéFinessConvBis,
            this.mnuFilTraitementVersionConvBis,
            this.toolStripMenuItem8,
            this.mnuSiteQuateviaBis,
            this.mnuSiteInternatBis});
   this.mnuRapportBis.Name = "mnuRapportBis";
   this.mnuRapportBis.Size = new System.Drawing.Size(77, 20);
   this.mnuRapportBis.Text = "&Rapport";
   this.mnuBilanErreursBis.Name = "mnuBilanErreursBis";
   this.mnuBilanErreursBis.Size = new System.Drawing.Size(314, 22);
   this.mnuBilanErreursBis.Text = "Bilan des erreurs &fonctionnelles";
   this.mnuBilanErreursBis.Click += new System.EventHandler(this.mnuBilanErreurs_Click);
   this.mnuAnomaliesLEGBis.Name = "mnuAnomaliesLEGBis";
   this.mnuAnomaliesLEGBis.Size = new System.Drawing.Size(314, 22);
   this.mnuAnomaliesLEGBis.Text = "Consulter le rapport des anomalies sur le LEG";
   this.mnuAnomaliesLEGBis.Click += new System.EventHandler(this.mnuAnomaliesLEG_Click);
   this.toolStripMenuItem6.Name = "toolStripMenuItem6";
   this.toolStripMenuItem6.Size = new System.Drawing.Size(311, 6);
   this.mnuRapportsErreursBis.Name = "mnuRapportsErreursBis";
   this.mnuRapportsErreursBis.Size = new System.Drawing.Size(314, 22);
   this.mnuRapportsErreursBis.Text = "Consulter le rapport de &contrôle fonctionnel PRC";
   this.mnuRapportsErreursBis.Click += new System.EventHandler(this.mnuRapportsErreurs_Click);
   this.mnuErreursBloquantesBis.Name = "mnuErreursBloquantesBis";
   this.mnuErreursBloquantesBis.Size = new System.Drawing.Size(314, 22);
   this.mnuErreursBloquantesBis.Text = "Consulter les erreurs &bloquantes PRC";
   this.mnuErreursBloquantesBis.Click += new System.EventHandler(this.mnuErreursBloquantes_Click);
   this.mnuErreursNonBloquantesBis.Name = "mnuErreursNonBloquantesBis";
   this.mnuErreursNonBloquantesBis.Size = new System.Drawing.Size(314, 22);
   this.mnuErreursNonBloquantesBis.Text = "Consulter les erreurs &non bloquantes PRC";
   this.mnuErreursNonBloquantesBis.Click += new System.EventHandler(this.mnuErreursNonBloquantes_Click);
   this.mnuVisuDiffBis.Name = "mnuVisuDiffBis";
   this.mnuVisuDiffBis.Size = new System.Drawing.Size(314, 22);
   this.mnuVisuDiffBis.Text = "&Consulter le log QUATEVIA des anos fonctionnelles";
   this.mnuVisuDiffBis.Click += new System.EventHandler(this.mnuVisuDiff_Click);
   this.mnuLogAnosBis.Name = "mnuLogAnosBis";
   this.mnuLogAnosBis.Size = new System.Drawing.Size(314, 22);
   this.mnuLogAnosBis.Text = "Consulter le &log PRC des anos fonctionnelles";
   this.mnuLogAnosBis.Click += new System.EventHandler(this.mnuLogAnos_Click);
   this.mnuLogErrAnosBis.Name = "mnuLogErrAnosBis";
   this.mnuLogErrAnosBis.Size = new System.Drawing.Size(314, 22);
   this.mnuLogErrAnosBis.Text = "Consulter le log PRC des anos fonct&ionnelles sur erreurs";
   this.mnuLogErrAnosBis.Click += new System.EventHandler(this.mnuLogErrAnos_Click);
   this.toolStripMenuItem7.Name = "toolStripMenuItem7";
   this.toolStripMenuItem7.Size = new System.Drawing.Size(311, 6);
   this.mnuPropriétéFinessConvBis.Name = "mnuPropriétéFinessConvBis";
   this.mnuPropriétéFinessConvBis.Size = new System.Drawing.Size(314, 22);
   this.mnuPropriétéFinessConvBis.Text = "Consulter le rapport &des items d\'information";
   this.mnuPropriétéFinessConvBis.Click += new System.EventHandler(this.mnuPropriétéFinessConv_Click);
   this.mnuFilTraitementVersionConvBis.Name = "mnuFilTraitementVersionConvBis";
   this.mnuFilTraitementVersionConvBis.Size = new System.Drawing.Size(314, 22);
   this.mnuFilTraitementVersionConvBis.Text = "Consulter le rapport des diagnostics et actes format Zip\'00";
   this.mnuFilTraitementVersionConvBis.Click += new System.EventHandler(this.mnuFilTraitementVersionConv_Click);
   this.toolStripMenuItem8.Name = "toolStripMenuItem8";
   this.toolStripMenuItem8.Size = new System.Drawing.Size(311, 6);
   this.mnuSiteQuateviaBis.Name = "mnuSiteQuateviaBis";
   this.mnuSiteQuateviaBis.Size = new System.Drawing.Size(314, 22);
   this.mnuSiteQuateviaBis.Text = "&Consulter le log des versions des CIM et CCAM";
   this.mnuSiteQuateviaBis.Click += new System.EventHandler(this.mnuSiteQuatevia_Click);
   this.mnuSiteInternatBis.Name = "mnuSiteInternatBis";
   this.mnuSiteInternatBis.Size = new System.Drawing.Size(314, 22);
   this.mnuSiteInternatBis.Text = "Consulter le &panier d\'orientation des VOSO DGF";
   this.mnuSiteInternatBis.Click += new System.EventHandler(this.mnuSiteInternat_Click);
   this.mnuFichierAide.Name = "mnuFichierAide";
   this.mnuFichierAide.Size = new System.Drawing.Size(81, 20);
   this.mnuFichierAide.Text = "&Aide en ligne";
   this.mnuVersAuteur.Name = "mnuVersAuteur";
   this.mnuVersAuteur.Size = new System.Drawing.Size(212, 22);
   this.mnuVersAuteur.Text = "VisuDataLink";
   this.mnuAideBis.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuVersionPMSI,
            this.mnuManuelBis});
   this.mnuAideBis.Name = "mnuAideBis";
   this.mnuAideBis.Size = new System.Drawing.Size(24, 20);
   this.mnuAideBis.Text = "&?";
   this.mnuVersionPMSI.Name = "mnuVersionPMSI";
   this.mnuVersionPMSI.Size = new System.Drawing.Size(175, 22);
   this.mnuVersionPMSI.Text = "Version du &PMSI";
   this.mnuManuelBis.Name = "mnuManuelBis";
   this.mnuManuelBis.Size = new System.Drawing.Size(175, 22);
   this.mnuManuelBis.Text = "&Manuel de PAPRICA";
   this.mnuManuelBis.Click += new System.EventHandler(this.mnuManuel_Click);
   this.cbPeriode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.cbPeriode.FormattingEnabled = true;
   this.cbPeriode.Location = new System.Drawing.Point(6, 35);
   this.cbPeriode.Name = "cbPeriode";
   this.cbPeriode.Size = new System.Drawing.Size(292, 21);
   this.cbPeriode.TabIndex = 2;
   this.cbPeriode.SelectedIndexChanged += new System.EventHandler(this.cbPeriode_SelectedIndexChanged);
   this.cbAnnee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.cbAnnee.FormattingEnabled = true;
   this.cbAnnee.Location = new System.Drawing.Point(304, 35);
   this.cbAnnee.Name = "cbAnnee";
   this.cbAnnee.Size = new System.Drawing.Size(72, 21);
   this.cbAnnee.TabIndex = 3;
   this.cbAnnee.SelectedIndexChanged += new System.EventHandler(this.cbAnnee_SelectedIndexChanged);
   this.grpPeriode.Controls.Add(this.cbPeriode);
   this.grpPeriode.Controls.Add(this.cbAnnee);
   this.grpPeriode.Location = new System.Drawing.Point(12, 39);
   this.grpPeriode.Name = "grpPeriode";
   this.grpPeriode.Size = new System.Drawing.Size(386, 87);
   this.grpPeriode.TabIndex = 5;
   this.grpPeriode.TabStop = false;
   this.grpPeriode.Text = "Période de traitement";
   this.lblFichierRPS.AutoSize = true;
   this.lblFichierRPS.Location = new System.Drawing.Point(12, 143);
   this.lblFichierRPS.Name = "lblFichierRPS";
   this.lblFichierRPS.Size = new System.Drawing.Size(107, 13);
   this.lblFichierRPS.TabIndex = 6;
   this.lblFichierRPS.Text = "Fichier des RPS mois";
   this.txtNomFichierRPS.BackColor = System.Drawing.SystemColors.Window;
   this.txtNomFichierRPS.Cursor = System.Windows.Forms.Cursors.Default;
   this.txtNomFichierRPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.txtNomFichierRPS.Location = new System.Drawing.Point(159, 140);
   this.txtNomFichierRPS.Name = "txtNomFichierRPS";
   this.txtNomFichierRPS.Size = new System.Drawing.Size(475, 20);
   this.txtNomFichierRPS.TabIndex = 7;
   this.txtNomFichierRPS.MouseHover += new System.EventHandler(this.mouseHoverFichierInput);
   this.btnProduireRapport.Image = (System.Drawing.Image)(resources.GetObject("btnProduireRapport.Image"));
   this.btnProduireRapport.Location = new System.Drawing.Point(641, 130);
   this.btnProduireRapport.Name = "btnProduireRapport";
   this.btnProduireRapport.Size = new System.Drawing.Size(38, 39);
   this.btnProduireRapport.TabIndex = 8;
   this.btnProduireRapport.UseVisualStyleBackColor = true;
   this.btnProduireRapport.Click += new System.EventHandler(this.btnRecherche_Click);
   this.lblFichierMCO_PMSI_RIMP.AutoSize = true;
   this.lblFichierMCO_PMSI_RIMP.Location = new System.Drawing.Point(12, 188);
   this.lblFichierMCO_PMSI_RIMP.Name = "lblFichierMCO_PMSI_RIMP";
   this.lblFichierMCO_PMSI_RIMP.Size = new System.Drawing.Size(99, 13);
   this.lblFichierMCO_PMSI_RIMP.TabIndex = 9;
   this.lblFichierMCO_PMSI_RIMP.Text = "Fichier des RIMP";
   this.txtNomFichierMCO_PMSI_RIMP.BackColor = System.Drawing.SystemColors.Window;
   this.txtNomFichierMCO_PMSI_RIMP.Cursor = System.Windows.Forms.Cursors.Default;
   this.txtNomFichierMCO_PMSI_RIMP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.txtNomFichierMCO_PMSI_RIMP.Location = new System.Drawing.Point(159, 185);
   this.txtNomFichierMCO_PMSI_RIMP.Name = "txtNomFichierMCO_PMSI_RIMP";
   this.txtNomFichierMCO_PMSI_RIMP.Size = new System.Drawing.Size(475, 20);
   this.txtNomFichierMCO_PMSI_RIMP.TabIndex = 10;
   this.btnTraiter.Image = (System.Drawing.Image)(resources.GetObject("btnTraiter.Image"));
   this.btnTraiter.Location = new System.Drawing.Point(640, 175);
   this.btnTraiter.Name = "btnTraiter";
   this.btnTraiter.Size = new System.Drawing.Size(38, 39);
   this.btnTraiter.TabIndex = 11;
   this.btnTraiter.UseVisualStyleBackColor = true;
   this.btnTraiter.Click += new System.EventHandler(this.btnTraiter_Click);
   this.btnReceptionnerNouvelleVersion.Location = new System.Drawing.Point(374, 405);
   this.btnReceptionnerNouvelleVersion.Name = "btnReceptionnerNouvelleVersion";
   this.btnReceptionnerNouvelleVersion.Size = new System.Drawing.Size(75, 23);
   this.btnReceptionnerNouvelleVersion.TabIndex = 16;
   this.btnReceptionnerNouvelleVersion.Text = "Envoyer";
   this.btnReceptionnerNouvelleVersion.UseVisualStyleBackColor = true;
   this.btnReceptionnerNouvelleVersion.Click += new System.EventHandler(this.btnReceptionnerNouvelleVersion_Click);
   this.btnPropriétéFinessConv.Location = new System.Drawing.Point(455, 405);
   this.btnPropriétéFinessConv.Name = "btnPropriétéFinessConv";
   this.btnPropriétéFinessConv.Size = new System.Drawing.Size(75, 23);
   this.btnPropriétéFinessConv.TabIndex = 17;
   this.btnPropriétéFinessConv.Text = "Finess";
   this.btnPropriétéFinessConv.UseVisualStyleBackColor = true;
   this.btnPropriétéFinessConv.Click += new System.EventHandler(this.btnPropriétéFinessConv_Click);
   this.btnVisuLogFile.Location = new System.Drawing.Point(650, 404);
   this.btnVisuLogFile.Name = "btnVisuLogFile";
   this.btnVisuLogFile.Size = new System.Drawing.Size(27, 23);
   this.btnVisuLogFile.TabIndex = 18;
   this.btnVisuLogFile.Text = "...";
   this.btnVisuLogFile.UseVisualStyleBackColor = true;
   this.btnVisuLogFile.Click += new System.EventHandler(this.btnVisuLogFile_Click);
   this.btnViderTout.Location = new System.Drawing.Point(597, 615);
   this.btnViderTout.Name = "btnViderTout";
   this.btnViderTout.Size = new System.Drawing.Size(75, 23);
   this.btnViderTout.TabIndex = 19;
   this.btnViderTout.Text = "&Quitter";
   this.btnViderTout.UseVisualStyleBackColor = true;
   this.btnViderTout.Click += new System.EventHandler(this.btnQuitter_Click);
   this.btnQuitter.Location = new System.Drawing.Point(536, 404);
   this.btnQuitter.Name = "btnQuitter";
   this.btnQuitter.Size = new System.Drawing.Size(108, 23);
   this.btnQuitter.TabIndex = 20;
   this.btnQuitter.Text = "InstallationFOIN";
   this.btnQuitter.UseVisualStyleBackColor = true;
   this.btnQuitter.Click += new System.EventHandler(this.btnExporter_Click);
   this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
   this.statusStrip1.Location = new System.Drawing.Point(0, 443);
   this.statusStrip1.Name = "statusStrip1";
   this.statusStrip1.Size = new System.Drawing.Size(686, 22);
   this.statusStrip1.TabIndex = 21;
   this.statusStrip1.Text = "statusStrip1";
   this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
   this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
   this.grpConventionEHPA.Controls.Add(this.btnCallFrmExportEHPA);
   this.grpConventionEHPA.Controls.Add(this.lblVersionConvention);
   this.grpConventionEHPA.Controls.Add(this.btnExportEHPA);
   this.grpConventionEHPA.Controls.Add(this.lblCheminJeuDeTest);
   this.grpConventionEHPA.Controls.Add(this.txtFichierExportEHPA);
   this.grpConventionEHPA.Controls.Add(this.lbFichierExportEHPA);
   this.grpConventionEHPA.Location = new System.Drawing.Point(12, 241);
   this.grpConventionEHPA.Name = "grpConventionEHPA";
   this.grpConventionEHPA.Size = new System.Drawing.Size(666, 148);
   this.grpConventionEHPA.TabIndex = 22;
   this.grpConventionEHPA.TabStop = false;
   this.grpConventionEHPA.Text = "Export des conventions EHPA";
   this.btnCallFrmExportEHPA.Location = new System.Drawing.Point(10, 117);
   this.btnCallFrmExportEHPA.Name = "btnCallFrmExportEHPA";
   this.btnCallFrmExportEHPA.Size = new System.Drawing.Size(153, 23);
   this.btnCallFrmExportEHPA.TabIndex = 19;
   this.btnCallFrmExportEHPA.Text = "Créer ou Modifier les conventions";
   this.btnCallFrmExportEHPA.UseVisualStyleBackColor = true;
   this.btnCallFrmExportEHPA.Click += new System.EventHandler(this.btnCallFrmExportEHPA_Click);
   this.lblVersionConvention.AutoSize = true;
   this.lblVersionConvention.Location = new System.Drawing.Point(7, 100);
   this.lblVersionConvention.Name = "lblVersionConvention";
   this.lblVersionConvention.Size = new System.Drawing.Size(134, 13);
   this.lblVersionConvention.TabIndex = 18;
   this.lblVersionConvention.Text = "Saisie des conventions EHPA";
   this.btnExportEHPA.Location = new System.Drawing.Point(10, 63);
   this.btnExportEHPA.Name = "btnExportEHPA";
   this.btnExportEHPA.Size = new System.Drawing.Size(153, 23);
   this.btnExportEHPA.TabIndex = 17;
   this.btnExportEHPA.Text = "Générer un fichier d\'export";
   this.btnExportEHPA.UseVisualStyleBackColor = true;
   this.btnExportEHPA.Click += new System.EventHandler(this.btnExportEHPA_Click);
   this.lblCheminJeuDeTest.Image = (System.Drawing.Image)(resources.GetObject("lblCheminJeuDeTest.Image"));
   this.lblCheminJeuDeTest.Location = new System.Drawing.Point(622, 20);
   this.lblCheminJeuDeTest.Name = "lblCheminJeuDeTest";
   this.lblCheminJeuDeTest.Size = new System.Drawing.Size(38, 39);
   this.lblCheminJeuDeTest.TabIndex = 16;
   this.lblCheminJeuDeTest.UseVisualStyleBackColor = true;
   this.lblCheminJeuDeTest.Click += new System.EventHandler(this.lblCheminJeuDeTest_Click);
   this.txtFichierExportEHPA.Location = new System.Drawing.Point(10, 36);
   this.txtFichierExportEHPA.Name = "txtFichierExportEHPA";
   this.txtFichierExportEHPA.Size = new System.Drawing.Size(605, 20);
   this.txtFichierExportEHPA.TabIndex = 1;
   this.lbFichierExportEHPA.AutoSize = true;
   this.lbFichierExportEHPA.Location = new System.Drawing.Point(7, 20);
   this.lbFichierExportEHPA.Name = "lbFichierExportEHPA";
   this.lbFichierExportEHPA.Size = new System.Drawing.Size(200, 13);
   this.lbFichierExportEHPA.TabIndex = 0;
   this.lbFichierExportEHPA.Text = "Fichier d\'import des période des convention ";
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.BackColor = System.Drawing.Color.DarkSeaGreen;
   this.ClientSize = new System.Drawing.Size(686, 465);
   this.Controls.Add(this.grpConventionEHPA);
   this.Controls.Add(this.statusStrip1);
   this.Controls.Add(this.btnQuitter);
   this.Controls.Add(this.btnViderTout);
   this.Controls.Add(this.btnVisuLogFile);
   this.Controls.Add(this.btnPropriétéFinessConv);
   this.Controls.Add(this.btnReceptionnerNouvelleVersion);
   this.Controls.Add(this.btnTraiter);
   this.Controls.Add(this.txtNomFichierMCO_PMSI_RIMP);
   this.Controls.Add(this.lblFichierMCO_PMSI_RIMP);
   this.Controls.Add(this.btnProduireRapport);
   this.Controls.Add(this.txtNomFichierRPS);
   this.Controls.Add(this.lblFichierRPS);
   this.Controls.Add(this.grpPeriode);
   this.Controls.Add(this.MenuPrincipal);
   this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
   this.MainMenuStrip = this.MenuPrincipal;
   this.Name = "Prive";
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
   this.Text = "PAPRICA - France";
   this.Load += new System.EventHandler(this.PRICREF_VF_Load);
   this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PRICREF_VF_FormClosing);
   this.MenuPrincipal.ResumeLayout(false);
   this.MenuPrincipal.PerformLayout();
   this.grpPeriode.ResumeLayout(false);
   this.statusStrip1.ResumeLayout(false);
   this.statusStrip1.PerformLayout();
   this.grpConventionEHPA.ResumeLayout(false);
   this.grpConventionEHPA.PerformLayout();
   this.ResumeLayout(false);
   this.PerformLayout();
  }

#endregion

		#region "Événements (Form Load, Form close, Bouton...)"
		/// <summary>
		/// Form Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PRICREF_VF_Load(object sender, System.EventArgs e)
		{
			//initialisation de la liste à partir du fichier Settings Paprica
			InitialisationCombos.InitialiserComboAnnéeMois(cbAnnee, cbPeriode, configClientEpop);
			// Suivi receives the status label and the form cursor at load time, before any button
			// can start processing.
			Suivi.Etape = toolStripStatusLabel1;
			Suivi.Curseur = this.Cursor;
			// This is the base title; btnRecherche_Click later rebuilds it with the FINESS
			// appended.
			this.Text = "PAPRICA - France " + Application.ProductVersion;
		}
		/// <summary>
		/// Sélection du fichier des RPS
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRecherche_Click(Object sender, System.EventArgs e)
		{
			// The same dialog is reused by three pickers, so Title, InitialDirectory and Filter
			// are reset each time before it is shown.
			dlgFichierRPS.Title = "Sélectionner le fichier réponse des prestations";
			dlgFichierRPS.InitialDirectory =@"\";			
			// Each ? matches exactly one character, so this accepts names such as DATA.A01 but not
			// DATA.A1 or DATA.ABCD.
			dlgFichierRPS.Filter = "Fichier RPS|*.A??";

			if (dlgFichierRPS.ShowDialog() == DialogResult.OK)
			{
				txtNomFichierRPS.Text = dlgFichierRPS.FileName;
			}

			// This runs whether or not the dialog was confirmed, so after a cancel the search uses
			// the path already in the box, which may be empty; only on success are the title and
			// status bar changed.
			if ( Moteur.RechercheFinessFichierRPSS(txtNomFichierRPS.Text))
			{
				this.Text = "PAPRICA - France " + Application.ProductVersion + " " + "FINESS DE TRAVAIL = " + Moteur.ChaineNoFiness;
				toolStripStatusLabel1.Text = "Le FINESS a été trouvé dans le fichier RPS.";
			}
			// RAZ des indicateurs de gestion des conventions au cas ou un traitement précédent aurait déjà eu lieu
			Moteur.ReinitIndicateursConvEHPA();
		}

		private void btnTraiter_Click(System.Object o, System.EventArgs e)
		{
			dlgFichierRPS.Title = "Sélectionner le fichier MCO ou RIM-P";
			dlgFichierRPS.InitialDirectory =@"\";			
			// The first entry is the default, so Z-prefixed RIM-P names are listed first; the
			// second entry accepts any extension beginning with m, such as .mco.
			dlgFichierRPS.Filter = "Fichier RIMP|Z*.*|Fichier MCO|*.m*";

			if (dlgFichierRPS.ShowDialog() == DialogResult.OK)
			{
				txtNomFichierMCO_PMSI_RIMP.Text = dlgFichierRPS.FileName;
			}
		}

		private void btnReceptionnerNouvelleVersion_Click(System.Object o, System.EventArgs e)
		{
			// The combos are passed rather than their values, so Initialiser reads the selected
			// year and period itself; the two empty strings and false are fixed arguments. A false
			// result stops here without calling Lancer.
			if (!Moteur.Initialiser(txtNomFichierRPS.Text, txtNomFichierMCO_PMSI_RIMP.Text, string.Empty, string.Empty, false, cbAnnee, cbPeriode))
			{
				return;
			}
			Moteur.Lancer();
		}

		private bool VerifierFinessSettings()
		{
			Moteur.ChaineNoFiness = Properties.Settings.Default.FINESS;
			if (Moteur.ChaineNoFiness == null)
			{
				MessageBox.Show("le fichier RPS choisi ne possède pas de FINESS : " + txtNomFichierRPS.Text, "FINESS absent", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else
			{
				Moteur.FichierRPSS = txtNomFichierRPS.Text;
				Moteur.ChainePeriode = Convert.ToString((cbPeriode.SelectedIndex + 1) % 13);
				Moteur.ChaineAnnee = Properties.Settings.Default.AnneeLib;
			}
			return true;
		}

		/// <summary>
		/// Generates the export files into a folder the user chooses, but only once
		/// Moteur.BoolExportReady is set. The checks run in order: cancelled dialog, folder under
		/// the application directory, existing files needing confirmation; only then is
		/// GenererFichierExport called. Any exception is shown in a message box and the status bar.
		/// </summary>
		private void btnPropriétéFinessConv_Click(System.Object o, System.EventArgs e)
		{
			Etapes.Traitement objtraitement= new Etapes.Traitement ();
			try
			{
				
				if (Moteur.BoolExportReady)
				{
					toolStripStatusLabel1.Text= "Attente de réponse du bilan des erreurs fonctionnelles ...";
					toolStripStatusLabel1.Text= "Processus de génération du Bilan des erreurs fonctionnelles en cours ...";
					dlgRep.Description = "Sélectionnez le répertoire d'export PMTAM: ";
					if (dlgRep.ShowDialog(this) != DialogResult.Cancel)
					{
						string repEnregRapportPRC = dlgRep.SelectedPath;
						//gestion des gardes fous
						// l'utilisateur ne doit pas sauvegarder dans le répertoire de l'application
						if (repEnregRapportPRC.StartsWith(Application.StartupPath))
						{
							// StartsWith is a plain prefix test, so a subfolder such as
							// StartupPath\Export is refused as well as StartupPath itself.
							MessageBox.Show("Attention, il est impossible de sauvegarder dans le répertoire des applications.", "Répertoire de sauvegarde", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						else if (objtraitement.VerificationPresenceFichierExport(repEnregRapportPRC, Moteur.ChaineRacineNomTraitement))
						{
							// Yes falls through to generation and the existing files are
							// overwritten; No returns without generating.
							if (MessageBox.Show("Les fichiers existent dans le répertoire choisi. Les écraser ou non ?\nEcraser = Oui\nArrêter le traitement = Non", "Fichiers existants", MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
							{
								MessageBox.Show("Pour changer de répertoire de sauvegarde cliquez à nouveau sur le bouton Rapport.", "Répertoire de sauvegarde", MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
						// When GenererFichierExport returns false, no message is shown here and
						// the status text stays unchanged.
						if (Moteur.GenererFichierExport(repEnregRapportPRC, Moteur.ChaineRacineNomTraitement))
						{
							MessageBox.Show("Le traitement est correctement terminé.\nVous retrouverez les résultats dans " + repEnregRapportPRC, "Fin", MessageBoxButtons.OK, MessageBoxIcon.Information);
							toolStripStatusLabel1.Text = "Le traitement est correctement terminé.";
						}
					}
					else
					{
						MessageBox.Show("Le traitement a été annulé.", "Fin traitement", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					// fichier existe, mais est non conforme aux formats LE ou REIMP ou READMIS pour mémoire
					MessageBox.Show("Le fichier RPS indiqué n'est ni un fichier légitime ni contrôlable de PAPRICA.", "Rapport de bilan des erreurs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception e1)
			{
				toolStripStatusLabel1.Text = "Problème pendant produireRapport()";
				MessageBox.Show("Un problème est survenu lors de la genération du rapport des erreurs" + Environment.NewLine + e1.Message, "Produire Rapport", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Sends the first export file found in RepAppli.Export through ePOP3. The file must match
		/// L*_FEAT_*.*, and it is packed into a one-file Basket and transmitted with a
		/// configuration reloaded from disk. A failure inside the transmission is shown, then
		/// reaches the outer catch, which shows its own message.
		/// </summary>
		private void btnExporter_Click(System.Object o, System.EventArgs e)
		{
			string Poplogfilepath = string.Empty;

			try
			{
				toolStripStatusLabel1.Text = "Attente de réponse...";
				if (Moteur.BoolExportReady)
				{
					// Retourne les noms des fichiers correspondant au masque
					string[] files = Directory.GetFiles(RepAppli.Export, "L*_FEAT_*.*");

					if (files.Length != 0)
					{
						Poplogfilepath = new FileInfo(files[0]).Name;
						// Only the file name is kept and RepAppli.Export is put back in front of
						// it, so the path is well formed only if RepAppli.Export ends with a
						// separator; for example, C:\App\Export\ plus L12_FEAT_01.txt.
						Poplogfilepath = RepAppli.Export + Poplogfilepath;
						if (!Util.ExisteFichier(Poplogfilepath))
						{
							MessageBox.Show("Fichier export des erreurs fonctionnelles introuvable.", "Fichier non existant", MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return;
						}
					}
					else
					{
						MessageBox.Show("Fichier export des erreurs fonctionnelles introuvable.", "Fichier non existant", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					
					try
					{
						configClientEpop = new EPOPClientConfiguration();
						// The configuration is reloaded on every export rather than cached, so
						// settings saved since the last export are used.
						configClientEpop.LoadFromFile();
						
						Quatevia.ePOP3.Basket poplogs = new Quatevia.ePOP3.Basket("");
						poplogs.AddFile(Poplogfilepath);
				
						Quatevia.ePOP3.Interface.Client.ClientTransmitter.TransmitBasket(poplogs,configClientEpop);
						
					}
					catch(Exception ee)
					{
						MessageBox.Show(ee.Message);
						throw ee;
					}
					finally
					{
						// These steps run even when transmission throws, and they run before the
						// outer catch shows its message, so the form is usable again behind that
						// box.
						this.Enabled = true;
						this.Cursor = System.Windows.Forms.Cursors.Default;
						this.Focus();
						this.BringToFront();
					}
				}
				else
				{
					MessageBox.Show("Le fichier export des erreurs fonctionnelles n'existe pas.", "Fichier non existant", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				
			}
			catch (Exception e1)
			{
				toolStripStatusLabel1.Text = "Problème pendant l'export de fichier";
				string mess = "Un problème est survenu lors de l'export du fichier résultats PAPRICA";
				MessageBox.Show(mess + Environment.NewLine + e1.Message, "Export du fichier résultat", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Each report menu item hands Util.Affiche a path held in Moteur. The path is read at
		/// click time, so it reflects whatever the latest run stored.
		/// </summary>
		private void mnuRapportsErreurs_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(Moteur.FichierLog);
		}

		private void mnuVisuDiff_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(Moteur.FichierDiff);
		}

		private void mnuLogAnos_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(Moteur.FichierLogAno);
		}

		private void mnuLogErrAnos_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(Moteur.FichierErrAno);
		}

		private void cbPeriode_SelectedIndexChanged(System.Object o, System.EventArgs e)
		{
			// Every change of selection is passed to SettingsPaprica at once; no validation
			// happens here.
			SettingsPaprica.RenseignerPeriode(cbPeriode);
		}

		private void cbAnnee_SelectedIndexChanged(System.Object o, System.EventArgs e)
		{
			SettingsPaprica.RenseignerAnnee(cbAnnee);
		}

		private void btnVisuLogFile_Click(System.Object o, System.EventArgs e)
		{
			MessageBox.Show("Explication de la procédure d'exploitation des fichiers de bilan" + '\n' +
				"Produire le rapport en début de traitement pour identifier des potentielles erreurs bloquantes." + '\n' +
				"Produire le rapport en fin de traitement pour connaître le bilan des erreurs/warnings.", 
										"Procédure d'exploitation des erreurs", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void mnuAnomaliesLEG_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(Moteur.FichierLogLEG);
		}

		private void mnuBilanErreurs_Click(System.Object o, System.EventArgs e)
		{
			MessageBox.Show("La comparaison avec les données du guide méthodologique PMSI se base sur les chemins de courrier Internat de Saisie." + '\n' +
											"Cette série de fichier de comparaison est placée dans le répertoire Web\\GMPMSI\\ResultatsPRC\\", "Consolidation des données du Guide Méthodologique du PMSI", MessageBoxButtons.OK, MessageBoxIcon.Information);
			// MessageBox.Show blocks, so the results folder under RepAppli.Wks opens only after
			// the explanation is dismissed.
			Util.Affiche(RepAppli.Wks + @"\ResultGMPMSI\");
		}

		private void mnuManuel_Click(System.Object o, System.EventArgs e)
		{
			Routines.AfficheManuel();
		}

		private void mnuErreursBloquantes_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(Moteur.FichierErrBloq);
		}

		private void mnuErreursNonBloquantes_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(Moteur.FichierErrNonBloq);
		}

		private void btnQuitter_Click(System.Object o, System.EventArgs e)
		{
			// Close raises FormClosing, so the virtual disk check in PRICREF_VF_FormClosing also
			// runs on this path.
			Close();
		}

		private void mnuPropriétéFinessConv_Click(System.Object o, System.EventArgs e)
		{
		}

		private void mnuFilTraitementVersionConv_Click(System.Object o, System.EventArgs e)
		{
			string laChaine = Moteur.ChaineRacineNomTraitement;
			string repTemp = Application.StartupPath + @"\Temporaire\";
			// For a processing root of ABC this gives StartupPath\Temporaire\ABC_FEAT\; with an
			// empty root it becomes Temporaire\_FEAT\.
			string strDestination = repTemp + laChaine + @"_FEAT\";
			Util.Affiche(strDestination);
		}

		/// <summary>
		/// Opens the convention editor without an import file. The flags are set first: entry in
		/// progress, not validated, FINESS step not done. Then files in RepAppli.Ehpa are removed
		/// so the editor starts clean. The in-progress flag is cleared only after the modal form
		/// closes.
		/// </summary>
		private void btnCallFrmExportEHPA_Click(System.Object o, System.EventArgs e)
		{
			Moteur.BoolSaisieConvEHPAEnCours = true;
			Moteur.BoolConvEHPAValidees = false;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// The existence test keeps SupprimeFichiers from being called on a folder that has not
			// been created yet.
			if (Directory.Exists(RepAppli.Ehpa))
			{
				Util.SupprimeFichiers(RepAppli.Ehpa);
			}
			toolStripStatusLabel1.Text = "Chargement de la nomenclature EHPA en cours ...";		
			Moteur.BoolTraitFinessEHPAEffectue = false;
			Moteur.BoolSaisieConvEHPAEnCours = true;
			toolStripStatusLabel1.Text = "Le chargement des conventions peut prendre plusieurs minutes ...";
			frEHPA fom = new frEHPA();
			// ShowDialog blocks until frEHPA closes, which is why the status, cursor and flag are
			// restored only on the following lines.
			fom.ShowDialog();
			toolStripStatusLabel1.Text = "";
			this.Cursor = System.Windows.Forms.Cursors.Default;
			Moteur.BoolSaisieConvEHPAEnCours = false;
		}

		private void lblCheminJeuDeTest_Click(System.Object o, System.EventArgs e)
		{
			dlgFichierRPS.Title = "Sélectionner le fichier de conventions d\'import";
			dlgFichierRPS.InitialDirectory =@"\";			
			// Only files with a .CONV extension are listed.
			dlgFichierRPS.Filter = "Fichier en position|*.CONV";
			if (dlgFichierRPS.ShowDialog() == DialogResult.OK)
			{
				txtFichierExportEHPA.Text = dlgFichierRPS.FileName;
			}
		}

		/// <summary>
		/// Imports a convention file, then opens the editor showing the import report.
		/// RepAppli.Ehpa is emptied before the input is validated, so even a rejected file leaves
		/// that folder cleared. Each rejection restores the cursor and clears
		/// BoolSaisieConvEHPAEnCours before returning, keeping that flag false whenever this form
		/// is idle.
		/// </summary>
		private void btnExportEHPA_Click(System.Object o, System.EventArgs e)
		{
			frEHPA fom;
			string mess = string.Empty;
			Moteur.BoolSaisieConvEHPAEnCours = true;
			Moteur.BoolConvEHPAValidees = false;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			if (Directory.Exists(RepAppli.Ehpa))
			{
				Util.SupprimeFichiers(RepAppli.Ehpa);
			}
			toolStripStatusLabel1.Text = "Traitement du fichier d\'import en cours ...";

			// The empty name is tested first, so File.Exists and TestFichierVide never receive an
			// empty path.
			if (txtFichierExportEHPA.Text == string.Empty)
			{
				//condition 1 pour lancer l'export ou l'import
				mess = "Le nom du fichier d' import de convention est obligatoire.";
				txtFichierExportEHPA.Focus();
				MessageBox.Show(mess, "Fichier d\'import non choisi", MessageBoxButtons.OK, MessageBoxIcon.Information);							
				this.Cursor = System.Windows.Forms.Cursors.Default;				
				Moteur.BoolSaisieConvEHPAEnCours = false;
				return;
			}
			else if (!File.Exists(txtFichierExportEHPA.Text))
			{
				//condition 2 pour lancer l'export ou l'import
				mess = "Le fichier d\'import EHPA que vous avez choisi : ";
				mess = mess + txtFichierExportEHPA.Text + " n'existe pas.";
				mess = mess + " Vérifiez le chemin d'accès.";
				txtFichierExportEHPA.Focus();
				MessageBox.Show(mess, "Fichier d\'import non existant", MessageBoxButtons.OK, MessageBoxIcon.Information);							
				this.Cursor = System.Windows.Forms.Cursors.Default;				
				Moteur.BoolSaisieConvEHPAEnCours = false;
				return;
			}
			else if (Util.TestFichierVide(txtFichierExportEHPA.Text))
			{
				//condition 3 pour lancer l'export ou l'import
				mess = "Le fichier d\'import EHPA que vous avez choisi : ";
				mess = mess + txtFichierExportEHPA.Text + " est vide.";
				mess = mess + " Vérifiez le chemin d'accès.";
				txtFichierExportEHPA.Focus();
				MessageBox.Show(mess, "Fichier d\'import non existant", MessageBoxButtons.OK, MessageBoxIcon.Information);							
				this.Cursor = System.Windows.Forms.Cursors.Default;
				Moteur.BoolSaisieConvEHPAEnCours = false;
				return;
			}
			Moteur.BoolTraitFinessEHPAEffectue = false;
			Moteur.BoolSaisieConvEHPAEnCours = true;
			toolStripStatusLabel1.Text = "Le chargement des conventions peut prendre plusieurs minutes ...";

			// ImportFichierConvEHPA takes no argument, so the path must be stored in Moteur before
			// the call.
			Moteur.FichierImportConvEHPA = txtFichierExportEHPA.Text;
			if (Moteur.ImportFichierConvEHPA())
			{
				fom = new frEHPA();			
				// Set before ShowDialog; btnCallFrmExportEHPA_Click opens the same form without
				// setting it.
				fom.AfficherRapportImport = true;
				fom.ShowDialog();			
			}
			else
			{
				// A failed import shows no message here and does not open the editor, but the
				// cursor and flag are still reset.
				this.Cursor = System.Windows.Forms.Cursors.Default;
				Moteur.BoolSaisieConvEHPAEnCours = false;
				return;			
			}
			toolStripStatusLabel1.Text = "";
			this.Cursor = System.Windows.Forms.Cursors.Default;
			Moteur.BoolSaisieConvEHPAEnCours = false;
		}

		private void TerminerSaisieConvEHPA()
		{
			toolStripStatusLabel1.Text = "";
			this.Cursor = System.Windows.Forms.Cursors.Default;
			Moteur.BoolSaisieConvEHPAEnCours = false;
		}

		private void mnuSiteQuatevia_Click(System.Object o, System.EventArgs e)
		{
			// Like the other report items, the path is read from Moteur when the item is clicked.
			Util.Affiche(Moteur.FichierEHPAJoursSuppr);
		}

		private void mnuSiteInternat_Click(System.Object o, System.EventArgs e)
		{
			Util.Affiche(FicAppli.RPSS.ficLogErrFinessEHPA);
		}

		private void ViderFichierExportEHPA(System.Object o, System.EventArgs e)
		{
			txtFichierExportEHPA.Text = string.Empty;
		}
		#endregion

		#region "Gestion des Exceptions non gérées"

		private static void Application_ThreadException(System.Object o, System.Threading.ThreadExceptionEventArgs e)
		{
			try
			{
				string errorMsg = string.Format("Une erreur non gérée est survenue fait par l'utilisateur de PAPRICA." + "{0} {0}{1}{0}{0}Stack Trace: {2}{0}", Environment.NewLine, e.Exception.Message, e.Exception.StackTrace);
				DialogResult result = MessageBox.Show(errorMsg, "Erreur non gérée", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);

				if (result == DialogResult.Abort)
				{
					Application.Exit ();
				}
			}
			catch
			{
				try
				{
					MessageBox.Show("Une erreur non gérée est survenue fait par l'utilisateur de PAPRICA.", "Erreur non gérée", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				finally
				{
					Application.Exit ();
				}
			}
		}

		#endregion

		private void mouseHoverFichierInput(System.Object sender, System.EventArgs e)
		{
			// The tooltip text is refreshed on each hover, so it always shows the full current
			// path even when it is wider than the box.
			this.toolTipPERV.SetToolTip(txtNomFichierRPS, txtNomFichierRPS.Text);
		}

		private void mouseHoverFichierExportEHPA(System.Object sender, System.EventArgs e)
		{
			this.toolTipPERV.SetToolTip(txtFichierExportEHPA, txtFichierExportEHPA.Text);
		}

		/// <summary>
		/// mnuQuitter is wired here, while mnuQuitterBis and btnViderTout are wired to
		/// btnQuitter_Click; both simply close the form.
		/// </summary>
		private void btnQuitter_Click1(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnParametrage_Click(System.Object sender, System.EventArgs e)
		{
			frmOptions frm = new frmOptions();
			// Show is modeless and returns at once, so the options window can stay open alongside
			// this one.
			frm.Show();
		}

		private void mnuAPropos_Click(System.Object sender, System.EventArgs e)
		{
			// The box is modal, owned by this form and given the same icon.
			AproposBox a = new AproposBox();
			a.Icon = this.Icon;
			a.ShowDialog(this);
		}

		/// <summary>
		/// FormClosing fires for every way of closing, whether through the menu, a button or the
		/// window frame. The test makes closing harmless when no disk is mounted, and Cancel is
		/// never set, so closing always proceeds.
		/// </summary>
		private void PRICREF_VF_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			//démontage du disque virtuel s'il est monté
			if (VirtualFoin.TestMountDiskFoin())
			{
				VirtualFoin.UnMountDiskFoin();
			}
		}
		#region "Code primaire"

		/// <summary>
		/// Owns the tooltip created with it and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MenuStrip MenuPrincipal;
		private System.Windows.Forms.ToolStripMenuItem mnuFichier;
		private System.Windows.Forms.ToolStripMenuItem mnuQuitter;
		private System.Windows.Forms.ToolStripMenuItem mnuRapport;
		private System.Windows.Forms.ToolStripMenuItem mnuBilanErreurs;
		private System.Windows.Forms.ToolStripMenuItem mnuVisuDiff;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem mnuLogAnos;
		private System.Windows.Forms.ToolStripMenuItem mnuLogErrAnos;
		private System.Windows.Forms.ToolStripMenuItem mnuRapportsErreurs;
		private System.Windows.Forms.ToolStripMenuItem mnuErreursBloquantes;
		private System.Windows.Forms.ToolStripMenuItem mnuErreursNonBloquantes;
		private System.Windows.Forms.ToolStripMenuItem mnuAnomaliesLEG;
		private System.Windows.Forms.ToolStripMenuItem mnuPropriétéFinessConv;
		private System.Windows.Forms.ToolStripMenuItem mnuFilTraitementVersionConv;
		private System.Windows.Forms.ToolStripMenuItem mnuSiteQuatevia;
		private System.Windows.Forms.ToolStripMenuItem mnuSiteInternat;
		private System.Windows.Forms.ToolStripMenuItem mnuConfiguration;
		private System.Windows.Forms.ToolStripMenuItem mnuParamètres;
		private System.Windows.Forms.ToolStripMenuItem mnuAide;
		private System.Windows.Forms.ToolStripMenuItem mnuFichierAide;
		private System.Windows.Forms.ToolStripMenuItem mnuVersionPMSI;
		private System.Windows.Forms.ToolStripMenuItem mnuVersAuteur;
		private System.Windows.Forms.ToolStripMenuItem mnuManuel;
		private System.Windows.Forms.ToolStripMenuItem mnuAPropos;
		/// <summary>
		/// These combos are public and are passed as objects to InitialiserComboAnnéeMois and
		/// Moteur.Initialiser.
		/// </summary>
		public System.Windows.Forms.ComboBox cbPeriode;
		public System.Windows.Forms.ComboBox cbAnnee;
		private System.Windows.Forms.GroupBox grpPeriode;
		private System.Windows.Forms.Label lblFichierRPS;
		private System.Windows.Forms.TextBox txtNomFichierRPS;
		private System.Windows.Forms.Button btnProduireRapport;
		private System.Windows.Forms.Label lblFichierMCO_PMSI_RIMP;
		private System.Windows.Forms.TextBox txtNomFichierMCO_PMSI_RIMP;
		private System.Windows.Forms.Button btnTraiter;
		private System.Windows.Forms.Button btnReceptionnerNouvelleVersion;
		private System.Windows.Forms.Button btnPropriétéFinessConv;
		private System.Windows.Forms.Button btnVisuLogFile;
		/// <summary>
		/// This button is labelled Quitter and closes the form through btnQuitter_Click.
		/// </summary>
		private System.Windows.Forms.Button btnViderTout;
		/// <summary>
		/// This button is labelled InstallationFOIN and is wired to btnExporter_Click, not to a
		/// close handler.
		/// </summary>
		private System.Windows.Forms.Button btnQuitter;
		/// <summary>
		/// Shared by the RPS, MCO or RIM-P and convention pickers; FileName keeps the last choice
		/// until the next dialog.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog dlgFichierRPS;
		private System.Windows.Forms.FolderBrowserDialog dlgRep;
		private System.Windows.Forms.ToolTip toolTipPERV;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem mnuFichierBis;
		private System.Windows.Forms.ToolStripMenuItem mnuQuitterBis;
		private System.Windows.Forms.ToolStripMenuItem mnuRapportBis;
		private System.Windows.Forms.ToolStripMenuItem mnuBilanErreursBis;
		private System.Windows.Forms.ToolStripMenuItem mnuAnomaliesLEGBis;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem mnuRapportsErreursBis;
		private System.Windows.Forms.ToolStripMenuItem mnuErreursBloquantesBis;
		private System.Windows.Forms.ToolStripMenuItem mnuErreursNonBloquantesBis;
		private System.Windows.Forms.ToolStripMenuItem mnuVisuDiffBis;
		private System.Windows.Forms.ToolStripMenuItem mnuLogAnosBis;
		private System.Windows.Forms.ToolStripMenuItem mnuLogErrAnosBis;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem mnuPropriétéFinessConvBis;
		private System.Windows.Forms.ToolStripMenuItem mnuFilTraitementVersionConvBis;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem mnuSiteQuateviaBis;
		private System.Windows.Forms.ToolStripMenuItem mnuSiteInternatBis;
		private System.Windows.Forms.ToolStripMenuItem mnuAideBis;
		private System.Windows.Forms.ToolStripMenuItem mnuManuelBis;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// The same label object is handed to Suivi at load, so text written there and text set by
		/// this form's handlers overwrite each other.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.GroupBox grpConventionEHPA;
		private System.Windows.Forms.Button btnCallFrmExportEHPA;
		private System.Windows.Forms.Label lblVersionConvention;
		private System.Windows.Forms.Button lblCheminJeuDeTest;
		private System.Windows.Forms.Button btnExportEHPA;
		private System.Windows.Forms.TextBox txtFichierExportEHPA;
		private System.Windows.Forms.Label lbFichierExportEHPA;
		#endregion
  
	}
}
