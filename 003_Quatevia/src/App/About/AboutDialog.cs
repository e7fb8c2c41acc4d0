/*
 * Shows a fixed-size About dialog with the running assembly's title and version, a multi-line
 * description and three clickable links, laid out in a two-column, seven-row table. The
 * constructor runs Startup.Setup.Initialize, builds the controls, then replaces their placeholder
 * texts with strings from Resources.Strings.pATrm54Hg, some formatted with assembly metadata. Link
 * targets are attached only when the form loads. Each later click marks its link visited and
 * passes the link data to Process.Start. Load copies the owner's icon and background colour, so
 * the dialog expects to be shown with an owner.
 */
namespace App.About
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class AboutDialog : Form
    {
        private IContainer components;
        private LinkLabel thirdLinkLabel;
        private Label descriptionLabel;
        private LinkLabel secondLinkLabel;
        private LinkLabel firstLinkLabel;
        private Button okButton;
        private Label versionLabel;
        private Label titleLabel;
        private TableLayoutPanel tableLayoutPanel;
        private PictureBox logoPictureBox;
        private PictureBox sidePictureBox;

        public AboutDialog()
        {
            Startup.Setup.Initialize();
            this.InitializeComponent();
            base.Text = string.Format(Resources.Strings.pATrm54Hg(0), this.GetAssemblyTitle());
            this.titleLabel.Text = this.GetAssemblyTitle();
            this.versionLabel.Text = string.Format(Resources.Strings.pATrm54Hg(0x22), this.GetAssemblyVersion());
            // The description joins four resource strings with Environment.NewLine, replacing the
            // text set for descriptionLabel in InitializeComponent.
            string text = Resources.Strings.pATrm54Hg(60);
            text = text + Environment.NewLine + Resources.Strings.pATrm54Hg(0x9e);
            text = text + Environment.NewLine + Resources.Strings.pATrm54Hg(0xe8);
            text = text + Environment.NewLine + Resources.Strings.pATrm54Hg(280);
            this.descriptionLabel.Text = text;
        }

        /// <summary>
        /// Layout is suspended while every control is configured and placed in its table cell, and
        /// resumed at the end so the table lays out once rather than after each change.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(AboutDialog));
            this.thirdLinkLabel = new LinkLabel();
            this.descriptionLabel = new Label();
            this.secondLinkLabel = new LinkLabel();
            this.firstLinkLabel = new LinkLabel();
            this.okButton = new Button();
            this.versionLabel = new Label();
            this.titleLabel = new Label();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.logoPictureBox = new PictureBox();
            this.sidePictureBox = new PictureBox();
            this.tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize) this.logoPictureBox).BeginInit();
            ((ISupportInitialize) this.sidePictureBox).BeginInit();
            base.SuspendLayout();
            this.thirdLinkLabel.AutoSize = true;
            this.thirdLinkLabel.BackColor = Color.Transparent;
            this.thirdLinkLabel.Dock = DockStyle.Fill;
            this.thirdLinkLabel.Font = new Font(Resources.Strings.pATrm54Hg(0x26e), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.thirdLinkLabel.Location = new Point(0x60, 0xcf);
            this.thirdLinkLabel.Name = Resources.Strings.pATrm54Hg(0x27e);
            this.thirdLinkLabel.Size = new Size(0x13e, 0x15);
            this.thirdLinkLabel.TabIndex = 0x1d;
            this.thirdLinkLabel.TabStop = true;
            this.thirdLinkLabel.Text = Resources.Strings.pATrm54Hg(0x290);
            this.thirdLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ThirdLinkLabel_LinkClicked);
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.BackColor = Color.Transparent;
            this.descriptionLabel.Dock = DockStyle.Fill;
            this.descriptionLabel.Font = new Font(Resources.Strings.pATrm54Hg(700), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.descriptionLabel.Location = new Point(0x60, 0x84);
            this.descriptionLabel.Name = Resources.Strings.pATrm54Hg(0x2cc);
            this.descriptionLabel.Size = new Size(0x13e, 0x4b);
            this.descriptionLabel.TabIndex = 0x1c;
            this.descriptionLabel.Text = Resources.Strings.pATrm54Hg(0x2de);
            this.secondLinkLabel.AutoSize = true;
            this.secondLinkLabel.BackColor = Color.Transparent;
            this.secondLinkLabel.Dock = DockStyle.Fill;
            this.secondLinkLabel.Font = new Font(Resources.Strings.pATrm54Hg(0x2ee), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.secondLinkLabel.Location = new Point(0x60, 0x6f);
            this.secondLinkLabel.Name = Resources.Strings.pATrm54Hg(0x2fe);
            this.secondLinkLabel.Size = new Size(0x13e, 0x15);
            this.secondLinkLabel.TabIndex = 0x1a;
            this.secondLinkLabel.TabStop = true;
            this.secondLinkLabel.Text = Resources.Strings.pATrm54Hg(0x314);
            this.secondLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.SecondLinkLabel_LinkClicked);
            this.firstLinkLabel.AutoSize = true;
            this.firstLinkLabel.BackColor = Color.Transparent;
            this.firstLinkLabel.Dock = DockStyle.Fill;
            this.firstLinkLabel.Font = new Font(Resources.Strings.pATrm54Hg(0x374), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.firstLinkLabel.Location = new Point(0x60, 90);
            this.firstLinkLabel.Name = Resources.Strings.pATrm54Hg(900);
            this.firstLinkLabel.Size = new Size(0x13e, 0x15);
            this.firstLinkLabel.TabIndex = 0x19;
            this.firstLinkLabel.TabStop = true;
            this.firstLinkLabel.Text = Resources.Strings.pATrm54Hg(0x392);
            this.firstLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.FirstLinkLabel_LinkClicked);
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(0x153, 0xe7);
            this.okButton.Name = Resources.Strings.pATrm54Hg(0x3ea);
            this.okButton.Size = new Size(0x4b, 0x1f);
            this.okButton.TabIndex = 0x18;
            this.okButton.Text = Resources.Strings.pATrm54Hg(0x3fe);
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.versionLabel.BackColor = Color.Transparent;
            this.versionLabel.Dock = DockStyle.Fill;
            this.versionLabel.Font = new Font(Resources.Strings.pATrm54Hg(0x408), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.versionLabel.Location = new Point(0x63, 0x48);
            this.versionLabel.Margin = new Padding(6, 0, 3, 0);
            this.versionLabel.MaximumSize = new Size(0, 0x11);
            this.versionLabel.Name = Resources.Strings.pATrm54Hg(0x418);
            this.versionLabel.Size = new Size(0x13b, 0x11);
            this.versionLabel.TabIndex = 0;
            this.versionLabel.Text = Resources.Strings.pATrm54Hg(0x42e);
            this.versionLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.titleLabel.BackColor = Color.Transparent;
            this.titleLabel.Dock = DockStyle.Fill;
            this.titleLabel.Font = new Font(Resources.Strings.pATrm54Hg(0x440), 20.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.titleLabel.ImageAlign = ContentAlignment.MiddleLeft;
            this.titleLabel.Location = new Point(0x5d, 0);
            this.titleLabel.Margin = new Padding(0);
            this.titleLabel.MaximumSize = new Size(0, 0x32);
            this.titleLabel.Name = Resources.Strings.pATrm54Hg(0x450);
            this.titleLabel.Size = new Size(0x144, 0x32);
            this.titleLabel.TabIndex = 0x13;
            this.titleLabel.Text = Resources.Strings.pATrm54Hg(0x460);
            this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22.30216f));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 77.69784f));
            this.tableLayoutPanel.Controls.Add(this.logoPictureBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.titleLabel, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.versionLabel, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.okButton, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.firstLinkLabel, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.secondLinkLabel, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.descriptionLabel, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.thirdLinkLabel, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.sidePictureBox, 0, 4);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(9, 9);
            this.tableLayoutPanel.Name = Resources.Strings.pATrm54Hg(0x472);
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 27.22988f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 6.982021f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.029324f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.029324f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 28.58879f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 7.974768f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 13.16589f));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel.Size = new Size(0x1a1, 0x109);
            this.tableLayoutPanel.TabIndex = 0;
            this.logoPictureBox.BorderStyle = BorderStyle.Fixed3D;
            this.logoPictureBox.Image = (Image) manager.GetObject(Resources.Strings.pATrm54Hg(0x496));
            this.logoPictureBox.Location = new Point(3, 3);
            this.logoPictureBox.Name = Resources.Strings.pATrm54Hg(0x4bc);
            this.logoPictureBox.Size = new Size(0x57, 0x40);
            this.logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.logoPictureBox.TabIndex = 0x1f;
            this.logoPictureBox.TabStop = false;
            this.sidePictureBox.BackColor = Color.Transparent;
            this.sidePictureBox.Image = (Image) manager.GetObject(Resources.Strings.pATrm54Hg(0x4d6));
            this.sidePictureBox.Location = new Point(3, 0x87);
            this.sidePictureBox.Name = Resources.Strings.pATrm54Hg(0x4fc);
            this.sidePictureBox.Size = new Size(0x57, 0x3f);
            this.sidePictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.sidePictureBox.TabIndex = 30;
            this.sidePictureBox.TabStop = false;
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1b3, 0x11b);
            base.Controls.Add(this.tableLayoutPanel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = Resources.Strings.pATrm54Hg(0x516);
            base.Padding = new Padding(9);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Strings.pATrm54Hg(0x52e);
            base.Load += new EventHandler(this.AboutDialog_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((ISupportInitialize) this.logoPictureBox).EndInit();
            ((ISupportInitialize) this.sidePictureBox).EndInit();
            base.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not when called from
            // finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {
            // Runs after InitializeComponent, so these owner values override the designer
            // defaults.
            base.Icon = base.Owner.Icon;
            this.BackColor = base.Owner.BackColor;
            this.InitializeLinks();
        }

        private void FirstLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marking the link visited makes it draw in the visited colour. Its LinkData string is
            // then handed to Process.Start.
            this.firstLinkLabel.Links[this.firstLinkLabel.Links.IndexOf(e.Link)].Visited = true;
            Process.Start(e.Link.LinkData.ToString());
        }

        private void SecondLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.secondLinkLabel.Links[this.secondLinkLabel.Links.IndexOf(e.Link)].Visited = true;
            Process.Start(e.Link.LinkData.ToString());
        }

        private void ThirdLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.thirdLinkLabel.Links[this.thirdLinkLabel.Links.IndexOf(e.Link)].Visited = true;
            Process.Start(e.Link.LinkData.ToString());
        }

        private void InitializeLinks()
        {
            try
            {
                string firstLinkData = Resources.Strings.pATrm54Hg(0x17a);
                string secondLinkData = Resources.Strings.pATrm54Hg(0x1de);
                string thirdLinkData = Resources.Strings.pATrm54Hg(0x214);
                // Each link spans the whole label text, from index 0 to its length, so a click
                // anywhere on the text raises LinkClicked carrying this data.
                this.secondLinkLabel.Links.Add(0, this.secondLinkLabel.Text.Length, secondLinkData);
                this.firstLinkLabel.Links.Add(0, this.firstLinkLabel.Text.Length, firstLinkData);
                this.thirdLinkLabel.Links.Add(0, this.thirdLinkLabel.Text.Length, thirdLinkData);
            }
            catch
            {
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAssemblyTitle()
        {
            // Uses the first title attribute when it is present and non-empty. Otherwise it falls
            // back to the assembly's file name without extension, so a CodeBase ending in Tool.exe
            // gives Tool.
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (customAttributes.Length > 0)
            {
                AssemblyTitleAttribute attribute = (AssemblyTitleAttribute) customAttributes[0];
                if (attribute.Title != "")
                {
                    return attribute.Title;
                }
            }
            return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAssemblyCompany()
        {
            // With no company attribute the result is an empty string. Otherwise it is the first
            // attribute's Company value.
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (customAttributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyCompanyAttribute) customAttributes[0]).Company;
        }
    }
}
