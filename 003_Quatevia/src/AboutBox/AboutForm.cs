using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace AboutBox {
    partial class AboutForm : Form {
        public AboutForm() {
            InitializeComponent();

            // Initialisation du titre de la fenêtre
            this.Text = String.Format(Resources.StringTable.GetString(15690), GetTitle());
            // Initialiser les étiquettes de texte sur la boîte de dialogue
            labelProductName.Text = GetTitle();
            labelVersion.Text = String.Format(Resources.StringTable.GetString(15724), GetVersion());
            // The four string-table entries are joined with Environment.NewLine so that label1
            // shows them as separate lines.
            string copyright = Resources.StringTable.GetString(15750);
            copyright += System.Environment.NewLine + Resources.StringTable.GetString(15848);
            copyright += System.Environment.NewLine + Resources.StringTable.GetString(15922);
            copyright += System.Environment.NewLine + Resources.StringTable.GetString(15970);
            label1.Text = copyright;
        }

        #region Accesseurs d'informations d'assemblage

        /// <summary>
        /// Uses the first AssemblyTitleAttribute if its Title is not empty. Otherwise it falls back
        /// to the assembly's CodeBase file name with the extension removed.
        /// </summary>
        public string GetTitle() {
            // Récupérer toutes les valeurs d'attribut de titre pour l'assemblage
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0) {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                if (titleAttribute.Title != "") {
                    return titleAttribute.Title;
                }
            }
            return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        }

        public string GetVersion() {
            // Récupérer la valeur de la version de l'exécutable.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public string GetCompany() {
            // Récupérer l'entreprise de l'assemblage
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            // Returns an empty string when the assembly declares no company attribute.
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }

        #endregion

        private void okButton_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Owner is read directly, so the form must be shown with an owner set, for example through
        /// ShowDialog(owner). Without one, this handler throws.
        /// </summary>
        private void AboutForm_Load(object sender, EventArgs e) {
            this.Icon = this.Owner.Icon;
            this.BackColor = this.Owner.BackColor;
            InitializeLinks();
        }

        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Finds the clicked link in the label's own collection and sets Visited, so it is
            // drawn in the visited colour.
            linkLabel3.Links[linkLabel3.Links.IndexOf(e.Link)].Visited = true;
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }

        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            linkLabel4.Links[linkLabel4.Links.IndexOf(e.Link)].Visited = true;
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            linkLabel1.Links[linkLabel1.Links.IndexOf(e.Link)].Visited = true;
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }

        private void InitializeLinks() {
            try {
                string link3Url = Resources.StringTable.GetString(16068);
                string link4Url = Resources.StringTable.GetString(16272);
                string link1Url = Resources.StringTable.GetString(16326);

                // Each link runs from index 0 for the full text length, so the whole label opens
                // one target. The URL stored here as LinkData is what the click handlers pass to
                // Process.Start.
                linkLabel4.Links.Add(0, linkLabel4.Text.Length, link4Url);
                linkLabel3.Links.Add(0, linkLabel3.Text.Length, link3Url);
                linkLabel1.Links.Add(0, linkLabel1.Text.Length, link1Url);
            } catch {
                throw;
            }
        }
    }
}
