/*
 * Shows a read-only dialog of workstation facts: the operating system name, version and service
 * pack, whether the user is an administrator, the application and backup directories, and two
 * signatures computed over the startup folder. InitializeComponent lays out fixed captions and two
 * borderless read-only text boxes. The Load handler fills the value fields, so nothing is read
 * until the form is shown. The Close button only closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using Quatevia.Pmsi.Paprica;
using static Quatevia.Pmsi.Paprica.Cst;
using Quatevia.Pmsi.Paprica;
using Quatevia.Pmsi.Paprica.Metier;
using Utilite;
using Quatevia.Pmsi.Paprica.Versionnalisation;
using Quatevia.ePOP3;

namespace Quatevia.Pmsi.Paprica
{
    public class InfosSysteme : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelPoste;
        private System.Windows.Forms.Label labelFonction;
        private System.Windows.Forms.Label labelOS;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Button btnfermer;
        private System.Windows.Forms.Label lblOS;
        private System.Windows.Forms.Label lblOSInfos;
        private System.Windows.Forms.Label lblOSVer;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblAppli;
        private System.Windows.Forms.Label lblSauvegarde;
        private System.Windows.Forms.Label lblPoste;
        private System.Windows.Forms.Label lblTailleEcran;
        private System.Windows.Forms.Label lblTailleEcranVal;
        private System.Windows.Forms.Label lblIPPoste;
        private System.Windows.Forms.Label lblSignatureFiness;
        private System.Windows.Forms.TextBox txtVersionSignature;
        private System.Windows.Forms.TextBox txtSignatureFiness;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public InfosSysteme()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();
        }

        /// <summary>
        /// Creates every control at fixed pixel positions between SuspendLayout and ResumeLayout,
        /// so the form is laid out once. The Load and Click handlers are wired here, so renaming a
        /// handler means changing this too.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPoste = new System.Windows.Forms.Label();
            this.labelFonction = new System.Windows.Forms.Label();
            this.labelOS = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.btnfermer = new System.Windows.Forms.Button();
            this.lblOS = new System.Windows.Forms.Label();
            this.lblOSInfos = new System.Windows.Forms.Label();
            this.lblOSVer = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblAppli = new System.Windows.Forms.Label();
            this.lblSauvegarde = new System.Windows.Forms.Label();
            this.lblPoste = new System.Windows.Forms.Label();
            this.lblTailleEcran = new System.Windows.Forms.Label();
            this.lblTailleEcranVal = new System.Windows.Forms.Label();
            this.lblIPPoste = new System.Windows.Forms.Label();
            this.lblSignatureFiness = new System.Windows.Forms.Label();
            this.txtVersionSignature = new System.Windows.Forms.TextBox();
            this.txtSignatureFiness = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelPoste
            // 
            this.labelPoste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelPoste.Location = new System.Drawing.Point(13, 95);
            this.labelPoste.Name = "labelPoste";
            this.labelPoste.Size = new System.Drawing.Size(133, 20);
            this.labelPoste.TabIndex = 0;
            this.labelPoste.Text = "Nom du poste :";
            // 
            // labelFonction
            // 
            this.labelFonction.Location = new System.Drawing.Point(13, 10);
            this.labelFonction.Name = "labelFonction";
            this.labelFonction.Size = new System.Drawing.Size(130, 16);
            this.labelFonction.TabIndex = 1;
            this.labelFonction.Text = "Système d\'exploitation :";
            // 
            // labelOS
            // 
            this.labelOS.Location = new System.Drawing.Point(13, 39);
            this.labelOS.Name = "labelOS";
            this.labelOS.Size = new System.Drawing.Size(72, 17);
            this.labelOS.TabIndex = 2;
            this.labelOS.Text = "Version :";
            // 
            // labelUser
            // 
            this.labelUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelUser.Location = new System.Drawing.Point(214, 94);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(381, 21);
            this.labelUser.TabIndex = 3;
            this.labelUser.Text = "Nom de l\'utilisateur :";
            // 
            // btnfermer
            // 
            this.btnfermer.Location = new System.Drawing.Point(485, 280);
            this.btnfermer.Name = "btnfermer";
            this.btnfermer.Size = new System.Drawing.Size(110, 25);
            this.btnfermer.TabIndex = 4;
            this.btnfermer.Text = "Fermer";
            this.btnfermer.Click += new System.EventHandler(this.btnfermer_Click);
            // 
            // lblOS
            // 
            this.lblOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOS.Location = new System.Drawing.Point(214, 38);
            this.lblOS.Name = "lblOS";
            this.lblOS.Size = new System.Drawing.Size(378, 21);
            this.lblOS.TabIndex = 5;
            this.lblOS.Text = "N° de version :";
            // 
            // lblOSInfos
            // 
            this.lblOSInfos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOSInfos.Location = new System.Drawing.Point(214, 10);
            this.lblOSInfos.Name = "lblOSInfos";
            this.lblOSInfos.Size = new System.Drawing.Size(381, 28);
            this.lblOSInfos.TabIndex = 6;
            this.lblOSInfos.Text = "Système d\'exploitation :";
            // 
            // lblOSVer
            // 
            this.lblOSVer.Location = new System.Drawing.Point(13, 67);
            this.lblOSVer.Name = "lblOSVer";
            this.lblOSVer.Size = new System.Drawing.Size(79, 19);
            this.lblOSVer.TabIndex = 7;
            this.lblOSVer.Text = "Service Pack :";
            // 
            // lblUser
            // 
            this.lblUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblUser.Location = new System.Drawing.Point(214, 66);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(384, 20);
            this.lblUser.TabIndex = 8;
            this.lblUser.Text = "Service Pack numéro :";
            // 
            // lblAppli
            // 
            this.lblAppli.Location = new System.Drawing.Point(13, 127);
            this.lblAppli.Name = "lblAppli";
            this.lblAppli.Size = new System.Drawing.Size(132, 18);
            this.lblAppli.TabIndex = 9;
            this.lblAppli.Text = "Répertoire d\'installation :";
            // 
            // lblSauvegarde
            // 
            this.lblSauvegarde.Location = new System.Drawing.Point(13, 156);
            this.lblSauvegarde.Name = "lblSauvegarde";
            this.lblSauvegarde.Size = new System.Drawing.Size(163, 19);
            this.lblSauvegarde.TabIndex = 10;
            this.lblSauvegarde.Text = "Répertoire des sauvegardes :";
            // 
            // lblPoste
            // 
            this.lblPoste.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPoste.Location = new System.Drawing.Point(214, 126);
            this.lblPoste.Name = "lblPoste";
            this.lblPoste.Size = new System.Drawing.Size(381, 19);
            this.lblPoste.TabIndex = 11;
            this.lblPoste.Text = "Droits :";
            // 
            // lblTailleEcran
            // 
            this.lblTailleEcran.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTailleEcran.Location = new System.Drawing.Point(214, 156);
            this.lblTailleEcran.Name = "lblTailleEcran";
            this.lblTailleEcran.Size = new System.Drawing.Size(381, 19);
            this.lblTailleEcran.TabIndex = 12;
            this.lblTailleEcran.Text = "Taille de l\'écran :";
            // 
            // lblTailleEcranVal
            // 
            this.lblTailleEcranVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTailleEcranVal.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblTailleEcranVal.Location = new System.Drawing.Point(13, 254);
            this.lblTailleEcranVal.Name = "lblTailleEcranVal";
            this.lblTailleEcranVal.Size = new System.Drawing.Size(469, 28);
            this.lblTailleEcranVal.TabIndex = 13;
            this.lblTailleEcranVal.Text = "Votre monitor est peut-être sous dimensionné : Paprica aura besoin d\'une résoluti" +
                "on au minimum égale à 1024 x 762";
            // 
            // lblIPPoste
            // 
            this.lblIPPoste.Location = new System.Drawing.Point(13, 188);
            this.lblIPPoste.Name = "lblIPPoste";
            this.lblIPPoste.Size = new System.Drawing.Size(163, 19);
            this.lblIPPoste.TabIndex = 14;
            this.lblIPPoste.Text = "Version de la signature :";
            // 
            // lblSignatureFiness
            // 
            this.lblSignatureFiness.Location = new System.Drawing.Point(13, 221);
            this.lblSignatureFiness.Name = "lblSignatureFiness";
            this.lblSignatureFiness.Size = new System.Drawing.Size(192, 19);
            this.lblSignatureFiness.TabIndex = 16;
            this.lblSignatureFiness.Text = "";
            // 
            // txtVersionSignature
            // 
            this.txtVersionSignature.BackColor = System.Drawing.SystemColors.Control;
            this.txtVersionSignature.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVersionSignature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtVersionSignature.Location = new System.Drawing.Point(217, 188);
            this.txtVersionSignature.Name = "txtVersionSignature";
            this.txtVersionSignature.ReadOnly = true;
            this.txtVersionSignature.Size = new System.Drawing.Size(381, 13);
            this.txtVersionSignature.TabIndex = 18;
            this.txtVersionSignature.TabStop = false;
            // 
            // txtSignatureFiness
            // 
            this.txtSignatureFiness.BackColor = System.Drawing.SystemColors.Control;
            this.txtSignatureFiness.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSignatureFiness.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.txtSignatureFiness.Location = new System.Drawing.Point(217, 221);
            this.txtSignatureFiness.Name = "txtSignatureFiness";
            this.txtSignatureFiness.ReadOnly = true;
            this.txtSignatureFiness.Size = new System.Drawing.Size(381, 13);
            this.txtSignatureFiness.TabIndex = 19;
            this.txtSignatureFiness.TabStop = false;
            // 
            // InfosSysteme
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(609, 317);
            this.Controls.Add(this.txtSignatureFiness);
            this.Controls.Add(this.txtVersionSignature);
            this.Controls.Add(this.lblSignatureFiness);
            this.Controls.Add(this.lblIPPoste);
            this.Controls.Add(this.lblTailleEcranVal);
            this.Controls.Add(this.lblTailleEcran);
            this.Controls.Add(this.lblPoste);
            this.Controls.Add(this.lblSauvegarde);
            this.Controls.Add(this.lblAppli);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.lblOSVer);
            this.Controls.Add(this.lblOSInfos);
            this.Controls.Add(this.lblOS);
            this.Controls.Add(this.btnfermer);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.labelOS);
            this.Controls.Add(this.labelFonction);
            this.Controls.Add(this.labelPoste);
            this.Name = "InfosSysteme";
            this.Text = "Informations système";
            this.Load += new System.EventHandler(this.InfosSysteme_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void InfosSysteme_Load(object sender, System.EventArgs e)
        {
            // Owner must be set, meaning the form was shown with an owner; otherwise these reads
            // throw NullReferenceException.
            this.BackColor = Owner.BackColor;
            this.Icon = Owner.Icon;
            CenterToParent();

            lblOSInfos.Text = QUATEVIA.OSInfo.GetOSName() + " " + QUATEVIA.OSInfo.GetOSProductType();
            lblOS.Text = QUATEVIA.OSInfo.OSMajorVersion + "." + QUATEVIA.OSInfo.OSMinorVersion + "." + QUATEVIA.OSInfo.OSRevisionVersion;
            lblUser.Text = QUATEVIA.OSInfo.GetOSServicePack();
            // Bold labels serve as value fields: labelUser receives the rights level, lblPoste the
            // install directory and lblTailleEcran the backup directory.
            if (Util.IsAnAdministrator())
                labelUser.Text = "Administrateur";
            else
                labelUser.Text = "Ordinaire";

            lblPoste.Text = Metier.RepAppli.Paprica;
            lblTailleEcran.Text = Metier.RepAppli.Sauvegarde;

            // This runs after the form takes the owner's BackColor, so the read-only boxes blend
            // into the background while the signatures stay selectable for copying.
            txtVersionSignature.BackColor = this.BackColor;
            txtSignatureFiness.BackColor = this.BackColor;
            txtVersionSignature.Text = SignatureApplication.Calcul(Application.StartupPath);
            txtSignatureFiness.Text = SignatureApplication.CalculSignatureFinessRef(Application.StartupPath);
        }

        private void btnfermer_Click(object sender, System.EventArgs e)
        {
            Close();
        }

		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
