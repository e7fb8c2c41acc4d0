using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Quatevia.Pmsi.Paprica.UI.EHPA
{
	/// <summary>
	/// Saisie et validation des conventions des établissements EHPA du fichier RPSS.
	/// Liste les FINESS EHPA (table FINESS_EHPA) et leurs conventions (table CONV_EHPA,
	/// ou CONV_EHPA_IMPORT après un import), permet de les ajouter, modifier et supprimer,
	/// puis à la validation régénère la table CONV_EHPA et les fichiers du répertoire ehpa.
	/// </summary>
	public class frEHPA : System.Windows.Forms.Form
	{
		/// <summary>
		/// Date de fin mise par le code à la place d'une date de fin vide
		/// (voir ImportConvention.VerifierDatesImport et GenererTableCONV_EHPA).
		/// </summary>
		private const string dateFinParDefaut = "01012030";
		private const string titre = "Paprica - Conventions EHPA";

		private bool _afficherRapportImport;

		#region composants formulaire
		private System.ComponentModel.Container components = null;
		private Label lblFiness;
		private ListBox lbFinessEHPA;
		private Label lblConventions;
		private DataGridView dgvConventions;
		private GroupBox gbConvention;
		private Label lblFinessConv;
		private ComboBox cbFiness;
		private Label lblForfait;
		private ComboBox cbForfait;
		private Label lblDateDeb;
		private TextBox ztDateDeb;
		private Label lblDateFin;
		private TextBox ztDateFin;
		private Button btAjouter;
		private Button btModifier;
		private Button btSupprimer;
		private CheckBox chbEnvoyerePmsi;
		private CheckBox chbSauvegarderImport;
		private Button btValider;
		private Button btAnnuler;
		#endregion

		/// <summary>
		/// Indique s'il faut d'abord afficher le résultat de l'import des conventions.
		/// </summary>
		public bool AfficherRapportImport
		{
			get { return _afficherRapportImport; }
			set { _afficherRapportImport = value; }
		}

		public frEHPA()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Construction des contrôles
		/// <summary>
		/// Construit les contrôles du formulaire.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFiness = new Label();
			this.lbFinessEHPA = new ListBox();
			this.lblConventions = new Label();
			this.dgvConventions = new DataGridView();
			this.gbConvention = new GroupBox();
			this.lblFinessConv = new Label();
			this.cbFiness = new ComboBox();
			this.lblForfait = new Label();
			this.cbForfait = new ComboBox();
			this.lblDateDeb = new Label();
			this.ztDateDeb = new TextBox();
			this.lblDateFin = new Label();
			this.ztDateFin = new TextBox();
			this.btAjouter = new Button();
			this.btModifier = new Button();
			this.btSupprimer = new Button();
			this.chbEnvoyerePmsi = new CheckBox();
			this.chbSauvegarderImport = new CheckBox();
			this.btValider = new Button();
			this.btAnnuler = new Button();
			this.SuspendLayout();

			this.lblFiness.Text = "FINESS EHPA du fichier RPSS :";
			this.lblFiness.SetBounds(12, 10, 160, 18);
			this.lbFinessEHPA.SetBounds(12, 30, 160, 250);
			this.lbFinessEHPA.SelectedIndexChanged += new EventHandler(this.lbFinessEHPA_SelectedIndexChanged);

			this.lblConventions.Text = "Conventions :";
			this.lblConventions.SetBounds(185, 10, 300, 18);
			this.dgvConventions.SetBounds(185, 30, 520, 250);
			this.dgvConventions.ReadOnly = true;
			this.dgvConventions.AllowUserToAddRows = false;
			this.dgvConventions.AllowUserToDeleteRows = false;
			this.dgvConventions.MultiSelect = false;
			this.dgvConventions.RowHeadersVisible = false;
			this.dgvConventions.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvConventions.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvConventions.Columns.Add("FINESS", "N° FINESS");
			this.dgvConventions.Columns.Add("FORFAITSOINS", "Forfait soins");
			this.dgvConventions.Columns.Add("DATEDEB", "Date de début");
			this.dgvConventions.Columns.Add("DATEFIN", "Date de fin");
			this.dgvConventions.Columns.Add("CODEFORFAIT", "Code forfait");
			this.dgvConventions.Columns["CODEFORFAIT"].Visible = false;
			foreach (DataGridViewColumn colonne in this.dgvConventions.Columns)
			{
				colonne.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			this.dgvConventions.SelectionChanged += new EventHandler(this.dgvConventions_SelectionChanged);

			this.gbConvention.Text = "Convention (dates au format JJMMAAAA, date de fin facultative)";
			this.gbConvention.SetBounds(12, 290, 693, 85);
			this.lblFinessConv.Text = "N° FINESS :";
			this.lblFinessConv.SetBounds(10, 22, 110, 18);
			this.cbFiness.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbFiness.SetBounds(10, 42, 110, 21);
			this.lblForfait.Text = "Forfait soins :";
			this.lblForfait.SetBounds(130, 22, 170, 18);
			this.cbForfait.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbForfait.DisplayMember = "Libelle";
			this.cbForfait.Items.Add(new Metier.CodeForfait(0, "0 - Sans forfait soins"));
			this.cbForfait.Items.Add(new Metier.CodeForfait(1, "1 - Avec forfait soins"));
			this.cbForfait.SetBounds(130, 42, 170, 21);
			this.lblDateDeb.Text = "Date de début :";
			this.lblDateDeb.SetBounds(310, 22, 90, 18);
			this.ztDateDeb.MaxLength = 8;
			this.ztDateDeb.SetBounds(310, 42, 90, 20);
			this.lblDateFin.Text = "Date de fin :";
			this.lblDateFin.SetBounds(410, 22, 90, 18);
			this.ztDateFin.MaxLength = 8;
			this.ztDateFin.SetBounds(410, 42, 90, 20);
			this.btAjouter.Text = "Ajouter";
			this.btAjouter.SetBounds(510, 40, 55, 24);
			this.btAjouter.Click += new EventHandler(this.btAjouter_Click);
			this.btModifier.Text = "Modifier";
			this.btModifier.SetBounds(570, 40, 55, 24);
			this.btModifier.Click += new EventHandler(this.btModifier_Click);
			this.btSupprimer.Text = "Supprimer";
			this.btSupprimer.SetBounds(630, 40, 58, 24);
			this.btSupprimer.Click += new EventHandler(this.btSupprimer_Click);
			this.gbConvention.Controls.AddRange(new Control[] { this.lblFinessConv, this.cbFiness, this.lblForfait, this.cbForfait,
				this.lblDateDeb, this.ztDateDeb, this.lblDateFin, this.ztDateFin, this.btAjouter, this.btModifier, this.btSupprimer });

			this.chbEnvoyerePmsi.Text = "Transmettre le fichier des conventions EHPA sur e-PMSI";
			this.chbEnvoyerePmsi.SetBounds(12, 385, 480, 20);
			this.chbSauvegarderImport.Text = "Sauvegarder le fichier des conventions EHPA pour un import ultérieur";
			this.chbSauvegarderImport.SetBounds(12, 408, 480, 20);
			this.btValider.Text = "Valider";
			this.btValider.SetBounds(540, 400, 80, 26);
			this.btValider.Click += new EventHandler(this.btValider_Click);
			this.btAnnuler.Text = "Annuler";
			this.btAnnuler.DialogResult = DialogResult.Cancel;
			this.btAnnuler.SetBounds(625, 400, 80, 26);

			this.ClientSize = new Size(717, 440);
			this.Controls.AddRange(new Control[] { this.lblFiness, this.lbFinessEHPA, this.lblConventions, this.dgvConventions,
				this.gbConvention, this.chbEnvoyerePmsi, this.chbSauvegarderImport, this.btValider, this.btAnnuler });
			this.CancelButton = this.btAnnuler;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "frEHPA";
			this.Text = titre;
			this.Load += new EventHandler(this.frEHPA_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Chargement
		/// <summary>
		/// Charge les FINESS EHPA et leurs conventions, puis affiche le résultat de l'import si demandé.
		/// </summary>
		private void frEHPA_Load(object sender, EventArgs e)
		{
			// Table des conventions : celle de l'import quand on vient d'importer
			// (CONV_EHPA n'est pas rechargée quand l'import ne retient aucune convention).
			string table = AfficherRapportImport ? "CONV_EHPA_IMPORT" : "CONV_EHPA";
			List<string[]> conventions = new List<string[]>();
			try
			{
				QUATEVIA.API.PP.UTILS.BD.AccesBD monAccesBD = new QUATEVIA.API.PP.UTILS.BD.AccesBD(Metier.Moteur.ProviderBddPaprica);
				// FINESS_EHPA n'est régénérée que si le RPSS contient des FINESS EHPA.
				if (Metier.Moteur.PresenceFinessEHPA)
				{
					foreach (DataRow enr in LireTable(monAccesBD, "SELECT FINESS FROM FINESS_EHPA ORDER BY FINESS", "FINESS_EHPA").Rows)
					{
						lbFinessEHPA.Items.Add(enr[0].ToString());
						cbFiness.Items.Add(enr[0].ToString());
					}
				}
				foreach (DataRow enr in LireTable(monAccesBD, "SELECT FINESS, FORFAITSOINS, DATEDEB, DATEFIN FROM " + table, table).Rows)
				{
					string finess = enr["FINESS"].ToString().Trim();
					string dateFin = enr["DATEFIN"].ToString().Trim();
					if (cbFiness.Items.Contains(finess))
					{
						conventions.Add(new string[] { finess, enr["FORFAITSOINS"].ToString().Trim(), enr["DATEDEB"].ToString().Trim(),
							dateFin == dateFinParDefaut ? string.Empty : dateFin });
					}
				}
			}
			catch (Exception err)
			{
				MessageBox.Show("Problème lors du chargement des conventions EHPA." + Environment.NewLine + Environment.NewLine + err.Message,
					titre, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

			// tri par FINESS puis par date de début (les dates JJMMAAAA ne se trient pas comme du texte)
			conventions.Sort(delegate(string[] a, string[] b)
			{
				int cmp = string.CompareOrdinal(a[0], b[0]);
				return cmp != 0 ? cmp : string.CompareOrdinal(CleDate(a[2]), CleDate(b[2]));
			});
			foreach (string[] conv in conventions)
			{
				dgvConventions.Rows.Add(conv[0], LibelleForfait(conv[1]), conv[2], conv[3], conv[1]);
			}

			if (lbFinessEHPA.Items.Count == 0)
			{
				MessageBox.Show("Aucun N° FINESS EHPA n'a été détecté dans le fichier RPSS : aucune convention ne peut être saisie.",
					titre, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			if (AfficherRapportImport)
			{
				AfficherResultatImport(conventions.Count);
			}
		}

		/// <summary>
		/// Affiche le nombre de lignes lues et retenues de l'import, et propose le rapport des rejets.
		/// </summary>
		private void AfficherResultatImport(int nbRetenues)
		{
			int nbLues = 0;
			try
			{
				nbLues = File.ReadAllLines(Metier.Moteur.FichierImportConvEHPA, Encoding.Default).Length;
			}
			catch (Exception)
			{
				// fichier d'import illisible : seul le nombre de conventions retenues est affiché
			}
			string msg = "Import des conventions EHPA terminé." + Environment.NewLine + Environment.NewLine;
			msg += "Lignes lues dans le fichier : " + nbLues + Environment.NewLine;
			msg += "Conventions retenues pour les FINESS EHPA du fichier RPSS : " + nbRetenues + Environment.NewLine;
			msg += "Lignes rejetées ou non retenues : " + Math.Max(0, nbLues - nbRetenues) + Environment.NewLine + Environment.NewLine;
			msg += "Voulez-vous consulter le rapport d'importation (lignes rejetées) ?";
			if (MessageBox.Show(msg, titre, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
			{
				global::Utilite.Util.Affiche(FicAppli.ConvEHPA.ficLogErr);
			}
		}
		#endregion

		#region Saisie
		private void lbFinessEHPA_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbFinessEHPA.SelectedItem != null)
			{
				cbFiness.SelectedItem = lbFinessEHPA.SelectedItem;
			}
		}

		/// <summary>
		/// Recopie la convention sélectionnée dans la zone de saisie.
		/// </summary>
		private void dgvConventions_SelectionChanged(object sender, EventArgs e)
		{
			if (dgvConventions.CurrentRow == null)
			{
				return;
			}
			DataGridViewRow ligne = dgvConventions.CurrentRow;
			string forfait = Valeur(ligne, "CODEFORFAIT");
			cbFiness.SelectedItem = Valeur(ligne, "FINESS");
			cbForfait.SelectedIndex = forfait == "1" ? 1 : forfait == "0" ? 0 : -1;
			ztDateDeb.Text = Valeur(ligne, "DATEDEB");
			ztDateFin.Text = Valeur(ligne, "DATEFIN");
		}

		private void btAjouter_Click(object sender, EventArgs e)
		{
			EnregistrerSaisie(null);
		}

		private void btModifier_Click(object sender, EventArgs e)
		{
			if (dgvConventions.CurrentRow == null)
			{
				MessageBox.Show("Veuillez sélectionner la convention à modifier.", titre, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			EnregistrerSaisie(dgvConventions.CurrentRow);
		}

		private void btSupprimer_Click(object sender, EventArgs e)
		{
			if (dgvConventions.CurrentRow == null)
			{
				MessageBox.Show("Veuillez sélectionner la convention à supprimer.", titre, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			dgvConventions.Rows.Remove(dgvConventions.CurrentRow);
		}

		/// <summary>
		/// Contrôle la saisie puis l'ajoute (ligne null) ou remplace la convention de la ligne donnée.
		/// </summary>
		private void EnregistrerSaisie(DataGridViewRow ligne)
		{
			string finess = cbFiness.SelectedItem == null ? string.Empty : cbFiness.SelectedItem.ToString();
			string forfait = cbForfait.SelectedItem == null ? string.Empty : ((Metier.CodeForfait)cbForfait.SelectedItem).Numero.ToString();
			string dateDeb = ztDateDeb.Text.Trim();
			string dateFin = ztDateFin.Text.Trim();

			string erreur = ControlerConvention(finess, forfait, dateDeb, dateFin, ligne == null ? -1 : ligne.Index);
			if (erreur != null)
			{
				MessageBox.Show(erreur, titre, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (ligne == null)
			{
				dgvConventions.Rows.Add(finess, LibelleForfait(forfait), dateDeb, dateFin, forfait);
				return;
			}
			ligne.Cells["FINESS"].Value = finess;
			ligne.Cells["FORFAITSOINS"].Value = LibelleForfait(forfait);
			ligne.Cells["DATEDEB"].Value = dateDeb;
			ligne.Cells["DATEFIN"].Value = dateFin;
			ligne.Cells["CODEFORFAIT"].Value = forfait;
		}

		/// <summary>
		/// Contrôle une convention comme le fait l'import (ImportConvention) : FINESS, forfait 0 ou 1,
		/// dates valides, début avant fin, pas de chevauchement avec une autre convention du FINESS.
		/// </summary>
		/// <returns>le message d'erreur, ou null si la convention est correcte</returns>
		private string ControlerConvention(string finess, string forfait, string dateDeb, string dateFin, int ligneIgnoree)
		{
			string conv = "Convention " + finess + " " + dateDeb + "-" + dateFin + " : ";
			if (!cbFiness.Items.Contains(finess))
			{
				return "Veuillez choisir un N° FINESS EHPA du fichier RPSS.";
			}
			if (forfait != "0" && forfait != "1")
			{
				return conv + "le code forfait soins doit être 0 ou 1.";
			}
			if (!global::Utilite.Util.IsDate(dateDeb))
			{
				return conv + "la date de début doit être une date valide au format JJMMAAAA.";
			}
			if (dateFin.Length > 0 && !global::Utilite.Util.IsDate(dateFin))
			{
				return conv + "la date de fin doit être vide ou une date valide au format JJMMAAAA.";
			}
			if (!global::Utilite.Util.ControlePeriode(dateDeb, FinEffective(dateFin)))
			{
				return conv + "la date de début est postérieure à la date de fin.";
			}
			foreach (DataGridViewRow autre in dgvConventions.Rows)
			{
				string autreDeb = Valeur(autre, "DATEDEB");
				string autreFin = FinEffective(Valeur(autre, "DATEFIN"));
				// même règle que l'import : deux périodes se chevauchent si chacune finit le jour où l'autre commence ou après
				if (autre.Index != ligneIgnoree && Valeur(autre, "FINESS") == finess
					&& global::Utilite.Util.IsDate(autreDeb) && global::Utilite.Util.IsDate(autreFin)
					&& string.CompareOrdinal(CleDate(FinEffective(dateFin)), CleDate(autreDeb)) >= 0
					&& string.CompareOrdinal(CleDate(autreFin), CleDate(dateDeb)) >= 0)
				{
					return conv + "elle chevauche la convention du " + autreDeb + " au " + Valeur(autre, "DATEFIN") + ".";
				}
			}
			return null;
		}
		#endregion

		#region Validation
		/// <summary>
		/// Contrôle toutes les conventions, les enregistre (fichiers du répertoire ehpa, table CONV_EHPA)
		/// et indique au moteur que les conventions sont validées.
		/// </summary>
		private void btValider_Click(object sender, EventArgs e)
		{
			List<string> lignes = new List<string>();
			List<string> finessSansConvention = new List<string>();
			foreach (object finess in lbFinessEHPA.Items)
			{
				finessSansConvention.Add(finess.ToString());
			}
			foreach (DataGridViewRow ligne in dgvConventions.Rows)
			{
				string finess = Valeur(ligne, "FINESS");
				string dateDeb = Valeur(ligne, "DATEDEB");
				string dateFin = Valeur(ligne, "DATEFIN");
				string erreur = ControlerConvention(finess, Valeur(ligne, "CODEFORFAIT"), dateDeb, dateFin, ligne.Index);
				if (erreur != null)
				{
					dgvConventions.CurrentCell = ligne.Cells[0];
					MessageBox.Show(erreur, titre, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// ligne de 26 caractères : FINESS(9) FORFAITSOINS(1) DATEDEB(8) DATEFIN(8)
				lignes.Add(finess + Valeur(ligne, "CODEFORFAIT") + dateDeb + FinEffective(dateFin));
				finessSansConvention.Remove(finess);
			}
			if (finessSansConvention.Count > 0)
			{
				string msg = "Les N° FINESS EHPA suivants n'ont aucune convention : " + string.Join(", ", finessSansConvention.ToArray());
				msg += Environment.NewLine + "Voulez-vous tout de même valider les conventions ?";
				if (MessageBox.Show(msg, titre, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return;
				}
			}

			if (!EnregistrerConventions(lignes))
			{
				return;
			}
			Metier.Moteur.ConvEHPAValidees = true;
			Metier.Moteur.EnvoyerFicConvEHPAePmsi = chbEnvoyerePmsi.Checked;
			Metier.Moteur.SauvegarderFicConvEHPAImport = chbSauvegarderImport.Checked;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Ecrit les fichiers ehpa/conv.ehpa.import.txt, conv.ehpa.txt et conv.ehpa.epmsi.txt, puis recharge
		/// la table CONV_EHPA à partir du fichier wks/ficRenseigneConvEHPA.txt (format CSV de conv_ehpa.fmt).
		/// </summary>
		private bool EnregistrerConventions(List<string> lignes)
		{
			try
			{
				Directory.CreateDirectory(RepAppli.Ehpa);
				File.WriteAllLines(FicAppli.ConvEHPA.ficConvEhpaImportGenere, lignes.ToArray(), Encoding.Default);
				File.Copy(FicAppli.ConvEHPA.ficConvEhpaImportGenere, FicAppli.ConvEHPA.ficConvEhpaGenere, true);
				File.Copy(FicAppli.ConvEHPA.ficConvEhpaImportGenere, FicAppli.ConvEHPA.ficConvEhpaATransmettre, true);

				// même conversion que l'import : any2csv écrit le fichier et sa section de schema.ini dans wks
				any2cvs.AnyToCsv converti = new any2cvs.AnyToCsv();
				if (converti.lance_any2csv(FicAppli.ConvEHPA.ficConvEhpaImportGenere, FicAppli.ConvEHPA.nomFicCsvRenseigneConvEHPA,
					RepAppli.Wks, FicAppli.ConvEHPA.ficFmtConvEHPA) != 0)
				{
					throw new IOException("La conversion du fichier " + FicAppli.ConvEHPA.ficConvEhpaImportGenere + " a échoué.");
				}
			}
			catch (Exception err)
			{
				MessageBox.Show("Problème lors de l'écriture des fichiers des conventions EHPA." + Environment.NewLine + Environment.NewLine + err.Message,
					titre, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			Metier.EHPA.ImportConvention monImportConvention = new Metier.EHPA.ImportConvention();
			if (!monImportConvention.CreerTableConvEHPA())
			{
				return false;
			}
			// comme après l'import, les dates de fin par défaut sont remises à blanc
			new QUATEVIA.API.PP.UTILS.BD.AccesBD(Metier.Moteur.ProviderBddPaprica).doREQ_ACT("UPDATE CONV_EHPA SET DATEFIN='' WHERE DATEFIN='01012030'");
			return true;
		}
		#endregion

		#region Utilitaires
		/// <summary>
		/// Lit une table ; une lecture sans résultat donne une table vide.
		/// </summary>
		private static DataTable LireTable(QUATEVIA.API.PP.UTILS.BD.AccesBD monAccesBD, string req, string nom)
		{
			DataTable dt = monAccesBD.doREQ_SEL_DT(req, nom);
			return dt == null ? new DataTable(nom) : dt;
		}

		/// <summary>
		/// Valeur texte d'une cellule de la grille (vide si la cellule n'a pas encore de valeur).
		/// </summary>
		private static string Valeur(DataGridViewRow ligne, string colonne)
		{
			return Convert.ToString(ligne.Cells[colonne].Value);
		}

		/// <summary>
		/// Libellé du code forfait soins (le code brut s'il n'est pas connu).
		/// </summary>
		private string LibelleForfait(string code)
		{
			foreach (Metier.CodeForfait forfait in cbForfait.Items)
			{
				if (forfait.Numero.ToString() == code)
				{
					return forfait.Libelle;
				}
			}
			return code;
		}

		/// <summary>
		/// Date de fin à utiliser : la date par défaut du code quand elle est vide.
		/// </summary>
		private static string FinEffective(string dateFin)
		{
			return dateFin.Length == 0 ? dateFinParDefaut : dateFin;
		}

		/// <summary>
		/// Clé de tri AAAAMMJJ d'une date JJMMAAAA.
		/// </summary>
		private static string CleDate(string date)
		{
			return date.Length == 8 ? date.Substring(4, 4) + date.Substring(2, 2) + date.Substring(0, 2) : date;
		}
		#endregion
	}
}
