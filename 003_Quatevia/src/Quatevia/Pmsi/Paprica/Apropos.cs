using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace Quatevia.Pmsi.Paprica
{
	/// <summary>
	/// Description résumée de Apropos.
	/// </summary>
	public class Apropos : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lbRef;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lbRef1;
		private System.Windows.Forms.Label lbRef2;
		private System.Windows.Forms.LinkLabel lkSite;
		private System.Windows.Forms.LinkLabel lkSupport;
		private System.Windows.Forms.LinkLabel lkDemo;
		private System.Windows.Forms.GroupBox gbRef;
		private System.Windows.Forms.Label lbDemo;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Apropos()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Apropos));
			this.btnOK = new System.Windows.Forms.Button();
			this.lbRef = new System.Windows.Forms.Label();
			this.lblProduct = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lkSite = new System.Windows.Forms.LinkLabel();
			this.lbRef1 = new System.Windows.Forms.Label();
			this.lbRef2 = new System.Windows.Forms.Label();
			this.lkSupport = new System.Windows.Forms.LinkLabel();
			this.lkDemo = new System.Windows.Forms.LinkLabel();
			this.gbRef = new System.Windows.Forms.GroupBox();
			this.lbDemo = new System.Windows.Forms.Label();
			this.gbRef.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(408, 312);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lbRef
			// 
			this.lbRef.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbRef.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbRef.Location = new System.Drawing.Point(16, 96);
			this.lbRef.Name = "lbRef";
			this.lbRef.Size = new System.Drawing.Size(208, 88);
			this.lbRef.TabIndex = 3;
			this.lbRef.Text = "Pour tout problème concernant ce logiciel ne pouvant être résolu après lecture du" +
				" manuel d\'utilisation, veuillez contacter le support technique de l\'QUATEVIA : ";
			this.lbRef.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProduct.ForeColor = System.Drawing.Color.Navy;
			this.lblProduct.Location = new System.Drawing.Point(224, 24);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(248, 32);
			this.lblProduct.TabIndex = 4;
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(8, 8);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(100, 63);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 5;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(120, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(72, 64);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// lkSite
			// 
			this.lkSite.ActiveLinkColor = System.Drawing.Color.IndianRed;
			this.lkSite.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lkSite.Location = new System.Drawing.Point(8, 328);
			this.lkSite.Name = "lkSite";
			this.lkSite.Size = new System.Drawing.Size(280, 16);
			this.lkSite.TabIndex = 7;
			this.lkSite.TabStop = true;
			this.lkSite.Text = "Dernières nouvelles du PMSI (site de l\' QUATEVIA )";
			this.lkSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkSite_LinkClicked);
			// 
			// lbRef1
			// 
			this.lbRef1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbRef1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbRef1.Location = new System.Drawing.Point(16, 192);
			this.lbRef1.Name = "lbRef1";
			this.lbRef1.Size = new System.Drawing.Size(208, 64);
			this.lbRef1.TabIndex = 8;
			this.lbRef1.Text = "par téléphone au 0800 00 0000 (0,019 € TTC/min) du Lundi au Vendredi, de 8h30 à 1" +
				"2h00, et de 14h00 à 18h00";
			this.lbRef1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbRef2
			// 
			this.lbRef2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbRef2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbRef2.Location = new System.Drawing.Point(16, 264);
			this.lbRef2.Name = "lbRef2";
			this.lbRef2.Size = new System.Drawing.Size(208, 32);
			this.lbRef2.TabIndex = 9;
			this.lbRef2.Text = "ou par courrier électronique à :";
			this.lbRef2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lkSupport
			// 
			this.lkSupport.ActiveLinkColor = System.Drawing.Color.IndianRed;
			this.lkSupport.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lkSupport.Location = new System.Drawing.Point(16, 296);
			this.lkSupport.Name = "lkSupport";
			this.lkSupport.Size = new System.Drawing.Size(208, 23);
			this.lkSupport.TabIndex = 10;
			this.lkSupport.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lkSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkSupport_LinkClicked);
			// 
			// lkDemo
			// 
			this.lkDemo.ActiveLinkColor = System.Drawing.Color.IndianRed;
			this.lkDemo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lkDemo.Location = new System.Drawing.Point(8, 80);
			this.lkDemo.Name = "lkDemo";
			this.lkDemo.Size = new System.Drawing.Size(216, 23);
			this.lkDemo.TabIndex = 12;
			this.lkDemo.TabStop = true;
			this.lkDemo.Text = "Aller voir ...";
			this.lkDemo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkDemo_LinkClicked);
			// 
			// gbRef
			// 
			this.gbRef.Controls.Add(this.lbDemo);
			this.gbRef.Controls.Add(this.lkDemo);
			this.gbRef.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbRef.Location = new System.Drawing.Point(240, 88);
			this.gbRef.Name = "gbRef";
			this.gbRef.Size = new System.Drawing.Size(248, 112);
			this.gbRef.TabIndex = 13;
			this.gbRef.TabStop = false;
			this.gbRef.Text = "INFOS";
			// 
			// lbDemo
			// 
			this.lbDemo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbDemo.Location = new System.Drawing.Point(8, 16);
			this.lbDemo.Name = "lbDemo";
			this.lbDemo.Size = new System.Drawing.Size(232, 64);
			this.lbDemo.TabIndex = 13;
			this.lbDemo.Text = "Des informations sur l\'hospitalisation à domicile vous attendent sur le site de l\'" +
				"QUATEVIA";
			// 
			// Apropos
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(168)), ((System.Byte)(240)));
			this.ClientSize = new System.Drawing.Size(504, 356);
			this.Controls.Add(this.gbRef);
			this.Controls.Add(this.lkSupport);
			this.Controls.Add(this.lbRef2);
			this.Controls.Add(this.lbRef1);
			this.Controls.Add(this.lkSite);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lbRef);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Apropos";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "A propos";
			this.Load += new System.EventHandler(this.Apropos_Load);
			this.gbRef.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Closing the form ends the dialog; the form has no DialogResult set on the button.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Apropos_Load(object sender, System.EventArgs e)
		{
			string _versionApp;
			// RecupVersionCfg fills _versionApp through an out parameter; the Split below assumes
			// the result is not null.
			Routines.RecupVersionCfg (out _versionApp);
			// Only the last space-separated token is kept, so "version 2.1" gives "2.1"; a value
			// with no space is used whole.
			string[] resultat = _versionApp.Split(' ');

			lblProduct.Text =  Application.ProductName + " " + resultat[resultat.Length-1];
 
			//-- initialise les link labels
			InitializeMyLinkLabel();
		}

		/// <summary>
		/// Initialise les LinkLabel du formulaire A propos
		/// </summary>
		/// <remarks>
		/// Description des LinkLabel :
		///		lkSupport : cliquer sur l'adresse mail demarre us logiciel de mail par defaut
		///		lkSite : cliquer sur le lien demarre le navigateur par defaut en affichant le site de l'QUATEVIA
		/// </remarks>
		private void InitializeMyLinkLabel() 
		{
			// Déclaration et affection des variables
			string mailSupport = "";
			string adresseInfos = "";
			string adresseQuatevia = "";

			// Lecture du fichier de config
			//1- Recup du repertoire de demarrage de l'appli
			String _cheminEXE = Application.ExecutablePath.ToString();
			FileInfo _leFichier = new FileInfo( _cheminEXE );
			// The config file is looked up in the sys folder next to the executable, not in the
			// current working directory.
			DirectoryInfo _leRep = new DirectoryInfo( _leFichier.DirectoryName + @"\sys");

			//2- recup du nom de fichier xml (s'il en existe)
			FileInfo[] _fic = _leRep.GetFiles("*.xml");

			//3- Ouverture du fic config.xml
			XmlTextReader _xml = new XmlTextReader( _fic[0].FullName);
			// A null resolver stops the reader from fetching external DTDs or entities named in
			// the config file.
			_xml.XmlResolver = null;

			//4- Lecture du fichier config.xml 
			try
			{
				// startUp
				while(_xml.Read())
				{
					// After Read() the reader sits on the element's text node, so Value is that
					// text; an empty element yields the end tag and an empty string.
					if(_xml.Name == "mail_support" && _xml.NodeType == XmlNodeType.Element)
					{
						// Execute une nouvelle lecture du fichier, et recupere le node suivant
						_xml.Read();
						mailSupport = _xml.Value.Trim();
					}
					if(_xml.Name == "adresse_info" && _xml.NodeType == XmlNodeType.Element)
					{
						// Execute une nouvelle lecture du fichier, et recupere le node suivant
						_xml.Read();
						adresseInfos = _xml.Value.Trim();
					}
					if(_xml.Name == "adresse_quatevia_PMSI" && _xml.NodeType == XmlNodeType.Element)
					{
						// Execute une nouvelle lecture du fichier, et recupere le node suivant
						_xml.Read();
						adresseQuatevia = _xml.Value.Trim();
					}

				}
			}
			catch 
			{
				// Any read error is reported but not rethrown, so the links are still built from
				// whatever values were read before the failure, or from empty strings.
				MessageBox.Show("Une erreur s'est produite lors de la lecture du fichier de configuration : config.xml", "Problème de lecture du fichier de configuration", 
				                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			
			// Close runs whether or not the loop failed, since the catch swallows the exception.
			_xml.Close();

			//-- initialise le lien
			lkSite.Links.Add(0, lkSite.Text.Length, adresseQuatevia);

			//-- dans le cas d'un lien url courrier
			lkSupport.Text = mailSupport;
			// The whole visible text is the link, and its data is the mailto URI that
			// Process.Start hands to the default mail client.
			lkSupport.Links.Add(0, lkSupport.Text.Length, @"mailto:" + mailSupport);

			// Info de l'hospi à domicile
			lkDemo.Links.Add(0, lkDemo.Text.Length, adresseInfos);
		}

		/// <summary>
		/// Lance le navigateur avec l'adresse du site de l'QUATEVIA
		/// </summary>
		private void lkSite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// shall follow hyperlink, change link text color to visited
			this.lkSite.Links[this.lkSite.Links.IndexOf(e.Link)].Visited = true;

			// execution du lien, 
			// destination -> site QUATEVIA
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}

		/// <summary>
		/// Lance le client de messagerie par defaut
		/// </summary>
		private void lkSupport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// shall follow hyperlink, change link text color to visited
			this.lkSupport.Links[this.lkSupport.Links.IndexOf(e.Link)].Visited = true;

			// What to do; here open link in a process
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}

		/// <summary>
		/// Same pattern as the other link handlers: mark the link visited, then open its LinkData
		/// with the shell.
		/// </summary>
		private void lkDemo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// shall follow hyperlink, change link text color to visited
			this.lkDemo.Links[this.lkDemo.Links.IndexOf(e.Link)].Visited = true;
			
			// execution du lien, 
			// destination -> site hospi à domicile
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}

	}
}
