/*
 * Shows an about dialog for the running assembly, built as a two-column table holding a banner,
 * title, version, three link labels, a description, a logo and an OK button. The constructor fills
 * the title and version from the executing assembly's metadata. The Load handler copies the
 * owner's icon and background color, then attaches a target to each link label. A link click marks
 * that link visited and passes its stored target to Process.Start.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AboutBox
{
	internal partial class AboutDialog : Form
	{
		private IContainer components;

		private LinkLabel copyrightLinkLabel;

		private Label descriptionLabel;

		private LinkLabel productLinkLabel;

		private LinkLabel companyLinkLabel;

		private Button okButton;

		private Label versionLabel;

		private Label titleLabel;

		private TableLayoutPanel tableLayoutPanel;

		private PictureBox bannerPictureBox;

		private PictureBox logoPictureBox;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutDialog));
			copyrightLinkLabel = new LinkLabel();
			descriptionLabel = new Label();
			productLinkLabel = new LinkLabel();
			companyLinkLabel = new LinkLabel();
			okButton = new Button();
			versionLabel = new Label();
			titleLabel = new Label();
			tableLayoutPanel = new TableLayoutPanel();
			bannerPictureBox = new PictureBox();
			logoPictureBox = new PictureBox();
			tableLayoutPanel.SuspendLayout();
			((ISupportInitialize)bannerPictureBox).BeginInit();
			((ISupportInitialize)logoPictureBox).BeginInit();
			SuspendLayout();
			copyrightLinkLabel.AutoSize = true;
			copyrightLinkLabel.BackColor = Color.Transparent;
			copyrightLinkLabel.Dock = DockStyle.Fill;
			copyrightLinkLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			copyrightLinkLabel.Location = new Point(96, 207);
			copyrightLinkLabel.Name = "copyrightLinkLabel";
			copyrightLinkLabel.Size = new Size(318, 21);
			copyrightLinkLabel.TabIndex = 29;
			copyrightLinkLabel.TabStop = true;
			copyrightLinkLabel.Text = "copyrightLinkLabel";
			copyrightLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(CopyrightLinkClicked);
			descriptionLabel.AutoSize = true;
			descriptionLabel.BackColor = Color.Transparent;
			descriptionLabel.BorderStyle = BorderStyle.Fixed3D;
			descriptionLabel.Dock = DockStyle.Fill;
			descriptionLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			descriptionLabel.Location = new Point(96, 132);
			descriptionLabel.Name = "descriptionLabel";
			descriptionLabel.Size = new Size(318, 75);
			descriptionLabel.TabIndex = 28;
			descriptionLabel.Text = "PAPRICA";
			productLinkLabel.AutoSize = true;
			productLinkLabel.BackColor = Color.Transparent;
			productLinkLabel.Dock = DockStyle.Fill;
			productLinkLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			productLinkLabel.Location = new Point(96, 111);
			productLinkLabel.Name = "productLinkLabel";
			productLinkLabel.Size = new Size(318, 21);
			productLinkLabel.TabIndex = 26;
			productLinkLabel.TabStop = true;
			productLinkLabel.Text = "productLinkLabel";
			productLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(ProductLinkClicked);
			companyLinkLabel.AutoSize = true;
			companyLinkLabel.BackColor = Color.Transparent;
			companyLinkLabel.Dock = DockStyle.Fill;
			companyLinkLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			companyLinkLabel.Location = new Point(96, 90);
			companyLinkLabel.Name = "companyLinkLabel";
			companyLinkLabel.Size = new Size(318, 21);
			companyLinkLabel.TabIndex = 25;
			companyLinkLabel.TabStop = true;
			companyLinkLabel.Text = "companyLinkLabel";
			companyLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(CompanyLinkClicked);
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(339, 231);
			okButton.Name = "okButton";
			okButton.Size = new Size(75, 31);
			okButton.TabIndex = 24;
			okButton.Text = "&OK";
			okButton.Click += new EventHandler(OkButtonClick);
			versionLabel.BackColor = Color.Transparent;
			versionLabel.Dock = DockStyle.Fill;
			versionLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			versionLabel.Location = new Point(99, 72);
			versionLabel.Margin = new Padding(6, 0, 3, 0);
			versionLabel.MaximumSize = new Size(0, 17);
			versionLabel.Name = "versionLabel";
			versionLabel.Size = new Size(315, 17);
			versionLabel.TabIndex = 0;
			versionLabel.Text = "versionLabel";
			versionLabel.TextAlign = ContentAlignment.MiddleLeft;
			titleLabel.BackColor = Color.Transparent;
			titleLabel.Dock = DockStyle.Fill;
			titleLabel.Font = new Font("Microsoft Sans Serif", 20.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			titleLabel.ImageAlign = ContentAlignment.MiddleLeft;
			titleLabel.Location = new Point(93, 0);
			titleLabel.Margin = new Padding(0);
			titleLabel.MaximumSize = new Size(0, 50);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size(324, 50);
			titleLabel.TabIndex = 19;
			titleLabel.Text = "MesureDuTemps";
			titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22.30216f));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 77.69784f));
			tableLayoutPanel.Controls.Add(bannerPictureBox, 0, 0);
			tableLayoutPanel.Controls.Add(titleLabel, 1, 0);
			tableLayoutPanel.Controls.Add(versionLabel, 1, 1);
			tableLayoutPanel.Controls.Add(okButton, 1, 6);
			tableLayoutPanel.Controls.Add(companyLinkLabel, 1, 2);
			tableLayoutPanel.Controls.Add(productLinkLabel, 1, 3);
			tableLayoutPanel.Controls.Add(descriptionLabel, 1, 4);
			tableLayoutPanel.Controls.Add(copyrightLinkLabel, 1, 5);
			tableLayoutPanel.Controls.Add(logoPictureBox, 0, 4);
			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.Location = new Point(9, 9);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 7;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 27.22988f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 6.982021f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.029324f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.029324f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 28.58879f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 7.974768f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 13.16589f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			tableLayoutPanel.Size = new Size(417, 265);
			tableLayoutPanel.TabIndex = 0;
			bannerPictureBox.Image = (Image)resources.GetObject("banner");
			bannerPictureBox.Location = new Point(3, 3);
			bannerPictureBox.Name = "bannerPictureBox";
			bannerPictureBox.Size = new Size(87, 64);
			bannerPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			bannerPictureBox.TabIndex = 31;
			bannerPictureBox.TabStop = false;
			logoPictureBox.BackColor = Color.Transparent;
			logoPictureBox.Image = (Image)resources.GetObject("icon");
			logoPictureBox.Location = new Point(3, 135);
			logoPictureBox.Name = "logoPictureBox";
			logoPictureBox.Size = new Size(87, 63);
			logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			logoPictureBox.TabIndex = 30;
			logoPictureBox.TabStop = false;
			AcceptButton = okButton;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(435, 283);
			Controls.Add(tableLayoutPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AboutBox";
			Padding = new Padding(9);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "AboutBox";
			Load += new EventHandler(AboutDialogLoad);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			((ISupportInitialize)bannerPictureBox).EndInit();
			((ISupportInitialize)logoPictureBox).EndInit();
			ResumeLayout(false);
		}

		public AboutDialog()
		{
			InitializeBase(this);
			InitializeComponent();
			Text = string.Format("{0}", AssemblyTitle);
			titleLabel.Text = AssemblyTitle;
			versionLabel.Text = string.Format("Version {0}", AssemblyVersion);
			string text = "____";
			text = text + Environment.NewLine + "____";
			text = text + Environment.NewLine + "____";
			text = text + Environment.NewLine + "____";
			descriptionLabel.Text = text;
		}

		/// <summary>
		/// Uses the first AssemblyTitleAttribute when its title is non-empty. Otherwise it falls
		/// back to the CodeBase file name without its extension, so a code base ending in app.exe
		/// gives app.
		/// </summary>
		public string AssemblyTitle
		{
			get
			{
				object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (customAttributes.Length > 0)
				{
					AssemblyTitleAttribute assemblyTitleAttribute = (AssemblyTitleAttribute)customAttributes[0];
					if (assemblyTitleAttribute.Title != "")
					{
						return assemblyTitleAttribute.Title;
					}
				}
				return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
			}
		}

		public string AssemblyVersion
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 5);
			}
		}

		public string AssemblyCompany
		{
			get
			{
				object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				// Returns an empty string when the assembly has no company attribute.
				if (customAttributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)customAttributes[0]).Company;
			}
		}

		private void OkButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		private void AboutDialogLoad(object sender, EventArgs e)
		{
			// Reads Owner, so the dialog must be shown with an owner set or this line throws.
			Icon = Owner.Icon;
			BackColor = Owner.BackColor;
			InitializeLinks();
		}

		private void CompanyLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Marks the clicked link visited so it draws in the visited color, then opens its
			// LinkData string through the shell.
			companyLinkLabel.Links[companyLinkLabel.Links.IndexOf(e.Link)].Visited = true;
			Process.Start(e.Link.LinkData.ToString());
		}

		private void ProductLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			productLinkLabel.Links[productLinkLabel.Links.IndexOf(e.Link)].Visited = true;
			Process.Start(e.Link.LinkData.ToString());
		}

		private void CopyrightLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			copyrightLinkLabel.Links[copyrightLinkLabel.Links.IndexOf(e.Link)].Visited = true;
			Process.Start(e.Link.LinkData.ToString());
		}

		private void InitializeLinks()
		{
			try
			{
				string text = "www.vendor.example";
				string text2 = "http://www.vendor.example";
				string text3 = "support@vendor.example";
				copyrightLinkLabel.Links.Add(0, copyrightLinkLabel.Text.Length, "mailto:" + text3);
				companyLinkLabel.Links.Add(0, companyLinkLabel.Text.Length, text);
				productLinkLabel.Links.Add(0, productLinkLabel.Text.Length, text2);
			}
			catch
			{
				throw;
			}
		}
	}
}
