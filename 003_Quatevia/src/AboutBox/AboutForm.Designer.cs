using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AboutBox {
    partial class AboutForm {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing) {
            // components stays null unless the designer adds non-visual components, so the check
            // avoids a null dereference.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base call always runs, so the child controls are disposed even when components
            // is null.
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode dans l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
            this.linkLabel1 = new LinkLabel();
            this.label1 = new Label();
            this.linkLabel4 = new LinkLabel();
            this.linkLabel3 = new LinkLabel();
            this.okButton = new Button();
            this.labelVersion = new Label();
            this.labelProductName = new Label();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.pictureBoxLogo = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = Color.Transparent;
            this.linkLabel1.Dock = DockStyle.Fill;
            this.linkLabel1.Font = new Font(Resources.StringTable.GetString(16416), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new Point(112, 219);
            this.linkLabel1.Name = Resources.StringTable.GetString(16432);
            this.linkLabel1.Size = new Size(376, 30);
            this.linkLabel1.TabIndex = 29;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = Resources.StringTable.GetString(16450);
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font(Resources.StringTable.GetString(16494), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(112, 139);
            this.label1.Name = Resources.StringTable.GetString(16510);
            this.label1.Size = new Size(376, 80);
            this.label1.TabIndex = 28;
            this.label1.Text = Resources.StringTable.GetString(16528);
            // 
            // linkLabel4
            // 
            this.linkLabel4.AutoSize = true;
            this.linkLabel4.BackColor = Color.Transparent;
            this.linkLabel4.Dock = DockStyle.Fill;
            this.linkLabel4.Font = new Font(Resources.StringTable.GetString(16544), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel4.Location = new Point(112, 117);
            this.linkLabel4.Name = Resources.StringTable.GetString(16560);
            this.linkLabel4.Size = new Size(376, 22);
            this.linkLabel4.TabIndex = 26;
            this.linkLabel4.TabStop = true;
            this.linkLabel4.Text = Resources.StringTable.GetString(16582);
            this.linkLabel4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel4_LinkClicked);
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.BackColor = Color.Transparent;
            this.linkLabel3.Dock = DockStyle.Fill;
            this.linkLabel3.Font = new Font(Resources.StringTable.GetString(16678), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel3.Location = new Point(112, 95);
            this.linkLabel3.Name = Resources.StringTable.GetString(16694);
            this.linkLabel3.Size = new Size(376, 22);
            this.linkLabel3.TabIndex = 25;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = Resources.StringTable.GetString(16708);
            this.linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(413, 253);
            this.okButton.Name = Resources.StringTable.GetString(16796);
            this.okButton.Size = new Size(75, 26);
            this.okButton.TabIndex = 24;
            this.okButton.Text = Resources.StringTable.GetString(16816);
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // labelVersion
            // 
            this.labelVersion.BackColor = Color.Transparent;
            this.labelVersion.Dock = DockStyle.Fill;
            this.labelVersion.Font = new Font(Resources.StringTable.GetString(16826), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelVersion.Location = new Point(115, 76);
            this.labelVersion.Margin = new Padding(6, 0, 3, 0);
            this.labelVersion.MaximumSize = new Size(0, 17);
            this.labelVersion.Name = Resources.StringTable.GetString(16842);
            this.labelVersion.Size = new Size(373, 17);
            this.labelVersion.TabIndex = 0;
            this.labelVersion.Text = Resources.StringTable.GetString(16864);
            this.labelVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelProductName
            // 
            this.labelProductName.BackColor = Color.Transparent;
            this.labelProductName.Dock = DockStyle.Fill;
            this.labelProductName.Font = new Font(Resources.StringTable.GetString(16882), 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelProductName.ImageAlign = ContentAlignment.MiddleLeft;
            this.labelProductName.Location = new Point(109, 0);
            this.labelProductName.Margin = new Padding(0);
            this.labelProductName.MaximumSize = new Size(0, 50);
            this.labelProductName.Name = Resources.StringTable.GetString(16898);
            this.labelProductName.Size = new Size(382, 50);
            this.labelProductName.TabIndex = 19;
            this.labelProductName.Text = Resources.StringTable.GetString(16914);
            this.labelProductName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22.30216F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 77.69784F));
            this.tableLayoutPanel.Controls.Add(this.pictureBoxLogo, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelProductName, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelVersion, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.linkLabel3, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.linkLabel4, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.label1, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.linkLabel1, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.pictureBox1, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.okButton, 1, 6);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(9, 9);
            this.tableLayoutPanel.Name = Resources.StringTable.GetString(16932);
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 30.37038F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 7.787277F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.955368F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.955368F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 31.88601F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 12.04559F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new Size(491, 282);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = ((Image)(resources.GetObject(Resources.StringTable.GetString(16968))));
            this.pictureBoxLogo.Location = new Point(3, 3);
            this.pictureBoxLogo.Name = Resources.StringTable.GetString(17006);
            this.pictureBoxLogo.Size = new Size(87, 62);
            this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 31;
            this.pictureBoxLogo.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = ((Image)(resources.GetObject(Resources.StringTable.GetString(17032))));
            this.pictureBox1.Location = new Point(3, 142);
            this.pictureBox1.Name = Resources.StringTable.GetString(17070);
            this.pictureBox1.Size = new Size(100, 74);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(509, 300);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Resources.StringTable.GetString(17096);
            this.Padding = new Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.StringTable.GetString(17120);
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The handlers in the other part of the class reach these fields, so renaming one here
        /// means renaming it in both parts.
        /// </summary>
        private LinkLabel linkLabel1;
        private Label label1;
        private LinkLabel linkLabel4;
        private LinkLabel linkLabel3;
        private Button okButton;
        private Label labelVersion;
        private Label labelProductName;
        private TableLayoutPanel tableLayoutPanel;
        private PictureBox pictureBoxLogo;
        private PictureBox pictureBox1;

        #endregion
    }
}
