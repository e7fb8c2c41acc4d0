using System;
using System.Drawing;
using System.Windows.Forms;
using Quatevia.ePOP3;

namespace Quatevia.Pmsi.Paprica
{
    /// <summary>
    /// Options window holding one tab that edits the secure-transmission client settings through
    /// ConfigurationInterface.
    /// </summary>
    public class frmOptions : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tabPageEpop;

        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnFermer;

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private Quatevia.ePOP3.Interface.Client.ConfigurationInterface configEpop;

        private string repAncien;
        private bool afficheParamEPop = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            Quatevia.ePOP3.EPOPClientConfiguration ep_config = new Quatevia.ePOP3.EPOPClientConfiguration();

            tabOptions = new System.Windows.Forms.TabControl();
            tabPageEpop = new System.Windows.Forms.TabPage();
            configEpop = new Quatevia.ePOP3.Interface.Client.ConfigurationInterface();
            btnValider = new System.Windows.Forms.Button();
            btnFermer = new System.Windows.Forms.Button();
            folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            tabOptions.SuspendLayout();
            tabPageEpop.SuspendLayout();
            this.SuspendLayout();

            tabOptions.Controls.Add(tabPageEpop);
            tabOptions.Location = new System.Drawing.Point(12, 12);
            tabOptions.Name = StringResources.ResourceStrings.AWp9yypC4(24654);
            tabOptions.SelectedIndex = 0;
            tabOptions.Size = new System.Drawing.Size(784, 539);
            tabOptions.TabIndex = 0;

            tabPageEpop.Controls.Add(configEpop);
            tabPageEpop.Location = new System.Drawing.Point(4, 22);
            tabPageEpop.Name = StringResources.ResourceStrings.AWp9yypC4(24678);
            tabPageEpop.Padding = new System.Windows.Forms.Padding(3);
            tabPageEpop.Size = new System.Drawing.Size(776, 513);
            tabPageEpop.TabIndex = 1;
            tabPageEpop.Text = StringResources.ResourceStrings.AWp9yypC4(24706);
            tabPageEpop.UseVisualStyleBackColor = true;


            configEpop.BackColor = System.Drawing.Color.Transparent;
            ep_config.DirectConnect = false;
            ep_config.EncryptTransmission = false;
            ep_config.EpmsiPassword = "";
            ep_config.EpmsiURL = "";
            ep_config.EpmsiUser = "";
            ep_config.EpopServerIP = "";
            ep_config.EpopServerPort = 3358;
            ep_config.FileName = StringResources.ResourceStrings.AWp9yypC4(24742);
            ep_config.ProxyHost = "";
            ep_config.ProxyPassword = "";
            ep_config.ProxyPort = 0;
            ep_config.ProxyUser = "";
            ep_config.TempPath = "";
            ep_config.UseProxy = false;
            ep_config.UseProxyAutentification = false;
            configEpop.Configuration = ep_config;
            configEpop.Location = new System.Drawing.Point(15, 16);
            configEpop.Name = StringResources.ResourceStrings.AWp9yypC4(24918);
            configEpop.Size = new System.Drawing.Size(403, 241);
            configEpop.TabIndex = 0;

            btnValider.Location = new System.Drawing.Point(640, 557);
            btnValider.Name = StringResources.ResourceStrings.AWp9yypC4(24944);
            btnValider.Size = new System.Drawing.Size(75, 23);
            btnValider.TabIndex = 1;
            btnValider.Text = StringResources.ResourceStrings.AWp9yypC4(24968);
            btnValider.UseVisualStyleBackColor = true;
            btnValider.Click += new System.EventHandler(btnValider_Click);

            btnFermer.Location = new System.Drawing.Point(721, 557);
            btnFermer.Name = StringResources.ResourceStrings.AWp9yypC4(24988);
            btnFermer.Size = new System.Drawing.Size(75, 23);
            btnFermer.TabIndex = 2;
            btnFermer.Text = StringResources.ResourceStrings.AWp9yypC4(25010);
            btnFermer.UseVisualStyleBackColor = true;
            btnFermer.Click += new System.EventHandler(btnFermer_Click);

            openFileDialog.FileName = StringResources.ResourceStrings.AWp9yypC4(25028);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(801, 584);
            this.Controls.Add(btnFermer);
            this.Controls.Add(btnValider);
            this.Controls.Add(tabOptions);
            this.Name = StringResources.ResourceStrings.AWp9yypC4(25052);
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StringResources.ResourceStrings.AWp9yypC4(25076);
            Load += new EventHandler(frmOptions_Load);

            tabOptions.ResumeLayout(false);
            tabPageEpop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public string RepAncien
        {
            get { return repAncien; }
            set { repAncien = value; }
        }
        /// <summary>
        /// Write-only; nothing in this form reads afficheParamEPop.
        /// </summary>
        public bool AfficheParamEPop
        {
            set { this.afficheParamEPop = value; }
        }

        public frmOptions()
        {
            App.Placeholders.Placeholder.Prime();
            InitializeComponent();
        }

        #region **************************** Gestion des Evenements
        /// <summary>
        /// The designer defaults are replaced on load by a fresh configuration read from its file,
        /// then shown on screen.
        /// </summary>
        private void frmOptions_Load(object o, EventArgs e)
        {
            configEpop.Configuration = new EPOPClientConfiguration();
            configEpop.ConfigurationFromFile();
            configEpop.ConfigurationToScreen();
        }
        private void btnValider_Click(object obj, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            try
            {
                // Screen values are copied into the configuration before writing, so the file gets
                // what the user typed.
                configEpop.ConfigurationFromScreen();
                configEpop.ConfigurationToFile();
            }
            catch (Exception exc)
            {
                // On failure the cursor is reset before the message box so the dialog does not
                // show the busy cursor; nothing is written back to the screen.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(exc.Message, StringResources.ResourceStrings.AWp9yypC4(25104), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        private void btnFermer_Click(object o, EventArgs e)
        {
            // Closing does not save; changes are kept only after Valider.
            this.Close();
        }

        #endregion
    }
}
