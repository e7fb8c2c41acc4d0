using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using Quatevia.Pmsi.Paprica;
using Quatevia.Pmsi.Paprica.Metier;

namespace Paprica.Tests
{
	/// <summary>
	/// Fenêtres du programme, par les chemins qui n'ouvrent aucune boîte de message.
	/// </summary>
	public class FenetreTests
	{
		private static T Champ<T>(object o, string nom)
		{
			return (T)o.GetType().GetField(nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		[Fact]
		public void DemarrageRestaureLesDerniersChoix()
		{
			string signature = XDocument.Load(Path.Combine(Outils.App, "sys", "paprica.cfg")).Root.Attribute("signature").Value;
			Assert.Equal(signature, Etapes.Traitement.CalculSignature(Outils.App));
			SettingsPaprica.lesSettings.PeriodeIndex = "2";
			SettingsPaprica.lesSettings.AnneeIndex = "0";
			SettingsPaprica.lesSettings.TypeEtablissement = "ex OQN";
			SettingsPaprica.lesSettings.FINESS = Outils.Finess;
			Directory.CreateDirectory(Path.Combine(Outils.App, "wks"));
			File.WriteAllText(Path.Combine(Outils.App, "wks", "reste.txt"), "traitement précédent");

			using (frTraitement fenetre = new frTraitement())
			{
				fenetre.Show();
				Assert.Equal(13, Champ<ComboBox>(fenetre, "cbPeriode").Items.Count);
				Assert.Equal(2, Champ<ComboBox>(fenetre, "cbPeriode").SelectedIndex);
				Assert.Equal("2009", Champ<ComboBox>(fenetre, "cbAnnee").Text);
				Assert.True(Champ<RadioButton>(fenetre, "rbOQN").Checked);
				Assert.Equal("PAPRICA 1.0.0 [" + Outils.Finess + "]", fenetre.Text);
				Assert.True(File.Exists(Moteur.FichierBddPaprica));
				Assert.False(File.Exists(Path.Combine(Outils.App, "wks", "reste.txt")));
				Assert.True(Champ<StatusStrip>(fenetre, "statusStrip1").Items.Contains(Champ<ToolStripStatusLabel>(fenetre, "sbEtape")));

				Champ<ToolStripMenuItem>(fenetre, "mnuFermer").PerformClick();
				Assert.False(fenetre.Visible);
			}
		}

		/// <summary>
		/// Le FINESS est lu en colonne 3 (ex-DGF) ou 12 (ex-OQN) et relu au changement de type.
		/// </summary>
		[Fact]
		public void ChangementDeTypeRelitLeFiness()
		{
			SettingsPaprica.lesSettings.TypeEtablissement = "ex DGF";
			using (frTraitement fenetre = new frTraitement())
			{
				fenetre.Show();
				Champ<TextBox>(fenetre, "ztPathRs").Text = Outils.Donnee("rpss.txt");
				Champ<RadioButton>(fenetre, "rbOQN").Checked = true;
				Assert.Equal("310000002", SettingsPaprica.lesSettings.FINESS);
				Assert.Equal("ex OQN", SettingsPaprica.lesSettings.TypeEtablissement);
				Champ<RadioButton>(fenetre, "rbDGF").Checked = true;
				Assert.Equal(Outils.Finess, SettingsPaprica.lesSettings.FINESS);
				Assert.Equal("ex DGF", SettingsPaprica.lesSettings.TypeEtablissement);
				fenetre.Close();
			}
		}

		/// <summary>
		/// « Ajout panier e-POP » écrit epop.ini et lance e-POP, qui prend l'archive dans son panier.
		/// </summary>
		[Fact]
		public void AjoutPanierEpop()
		{
			string export = Path.Combine(Outils.App, "export");
			Directory.CreateDirectory(export);
			foreach (string ancien in Directory.GetFiles(export)) File.Delete(ancien);
			File.WriteAllText(Path.Combine(export, Outils.NomTraitement + ".ano_rapss.zip"), "archive");
			string repEpop = Path.Combine(Outils.App, "e-POP");
			string panier = Path.Combine(repEpop, "panier", Outils.NomTraitement + ".ano_rapss.zip");
			File.Delete(panier);
			new Ini.IniFile(Path.Combine(Outils.App, "paprica.ini")).IniWriteValue("Param", "RepEpop", repEpop);

			using (frTraitement fenetre = new frTraitement())
			{
				fenetre.Show();
				typeof(frTraitement).GetField("ExportReady", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fenetre, true);
				Outils.Appeler(fenetre, "btEnvoiEPop_Click");
				fenetre.Close();
			}
			Stopwatch chrono = Stopwatch.StartNew();
			while (!File.Exists(panier) && chrono.ElapsedMilliseconds < 30000)
			{
				Thread.Sleep(200);
			}
			Assert.True(File.Exists(panier));
			Assert.Contains(Outils.NomTraitement + ".ano_rapss.zip", new Ini.IniFile(Path.Combine(repEpop, "epop.ini")).IniReadValue("export", "nomfic"));
		}

		/// <summary>
		/// « A propos » montre la version de sys/paprica.cfg et les liens de sys/paprica.xml.
		/// </summary>
		[Fact]
		public void AproposMontreVersionEtLiens()
		{
			using (Apropos apropos = new Apropos())
			{
				apropos.Show();
				Assert.EndsWith(" 1.0.0", Champ<Label>(apropos, "lblProduct").Text);
				Assert.Equal("support@example.org", Champ<LinkLabel>(apropos, "lkSupport").Text);
				LinkLabel site = Champ<LinkLabel>(apropos, "lkSite");
				Assert.Equal("http://www.example.org", site.Links[site.Links.Count - 1].LinkData);
				apropos.Close();
			}
		}
	}
}
