// Stand-in de la bibliothèque cliente e-POP (Quatevia.ePOP3.dll et
// Quatevia.ePOP3.Interface.Client.dll), absente : les réglages du client e-POP, tenus dans un
// fichier texte d'une ligne « Nom=valeur » par réglage, et le contrôle qui les édite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Quatevia.ePOP3
{
	/// <summary>
	/// Réglages du client e-POP.
	/// </summary>
	public class EPOPClientConfiguration
	{
		public bool DirectConnect { get; set; }
		public bool EncryptTransmission { get; set; }
		public string EpmsiPassword { get; set; }
		public string EpmsiURL { get; set; }
		public string EpmsiUser { get; set; }
		public string EpopServerIP { get; set; }
		public int EpopServerPort { get; set; }
		public string FileName { get; set; }
		public string ProxyHost { get; set; }
		public string ProxyPassword { get; set; }
		public int ProxyPort { get; set; }
		public string ProxyUser { get; set; }
		public string TempPath { get; set; }
		public bool UseProxy { get; set; }
		public bool UseProxyAutentification { get; set; }

		public EPOPClientConfiguration()
		{
			FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ePOP3.cfg");
		}

		/// <summary>
		/// Lit les réglages du fichier FileName s'il existe ; une ligne sans réglage connu est
		/// ignorée.
		/// </summary>
		public void LoadFromFile()
		{
			if (!File.Exists(FileName))
			{
				return;
			}
			foreach (string ligne in File.ReadAllLines(FileName))
			{
				int i = ligne.IndexOf('=');
				PropertyInfo reglage = i > 0 ? GetType().GetProperty(ligne.Substring(0, i)) : null;
				if (reglage != null)
				{
					reglage.SetValue(this, Convert.ChangeType(ligne.Substring(i + 1), reglage.PropertyType), null);
				}
			}
		}
	}
}

namespace Quatevia.ePOP3.Interface.Client
{
	/// <summary>
	/// Contrôle d'édition des réglages du client e-POP : une grille sur Configuration.
	/// </summary>
	public class ConfigurationInterface : UserControl
	{
		private PropertyGrid grille = new PropertyGrid();

		public EPOPClientConfiguration Configuration { get; set; }

		public ConfigurationInterface()
		{
			grille.Dock = DockStyle.Fill;
			Controls.Add(grille);
		}

		public void ConfigurationFromFile()
		{
			Configuration.LoadFromFile();
		}

		public void ConfigurationToScreen()
		{
			grille.SelectedObject = Configuration;
		}

		public void ConfigurationFromScreen()
		{
			// La grille modifie directement Configuration : rien à recopier.
		}

		public void ConfigurationToFile()
		{
			List<string> lignes = new List<string>();
			foreach (PropertyInfo reglage in typeof(EPOPClientConfiguration).GetProperties())
			{
				lignes.Add(reglage.Name + "=" + reglage.GetValue(Configuration, null));
			}
			File.WriteAllLines(Configuration.FileName, lignes.ToArray());
		}
	}
}
