using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.EHPA;
using Quatevia.Pmsi.Paprica.UI.EHPA;
using QUATEVIA.API.PP.UTILS.BD;

namespace Paprica.Tests
{
	/// <summary>
	/// Conventions EHPA : import d'un fichier de conventions (bouton « Import ») et traitement
	/// après validation des conventions.
	/// </summary>
	public class EhpaTests
	{
		/// <summary>
		/// Début du bouton « Import » (frTraitement.btImportConvEHPA_Click) : Lancer_Traitement en
		/// mode conventions, sur un RPSS dont deux lignes ont un domicile en EHPA (type 3).
		/// </summary>
		private static Etapes.Traitement TraiterRpss()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string rpss = Outils.Donnee("rpss_ehpa.txt");
			Moteur.SaisieConvEHPAEnCours = true;
			t.CreaFicEpur(rpss, Outils.Finess, true, false, 1, 2009);
			Assert.True(t.ControleFormatFichierRPSS(rpss));
			Moteur.RacineNomTraitement = Outils.NomTraitement;
			Assert.True(Moteur.TraiterFinessEHPA());
			Assert.True(Moteur.PresenceFinessEHPA);
			t.FicRPSSIni = rpss;
			return t;
		}

		/// <summary>
		/// Les étapes de Moteur.ImportFichierConvEHPA, dans son ordre, jusqu'au formulaire frEHPA exclu.
		/// </summary>
		private static bool ImporterConventions(string fichier)
		{
			Moteur.FichierImportConvEHPA = Outils.Donnee(fichier);
			Assert.True(EpureFichier.CreerFichier());
			Assert.True(EpureFichier.GenerationFicLogErr());
			Assert.True(Moteur.OKpourImportConvEHPA);
			ImportConvention monImportConvention = new ImportConvention();
			Assert.True(monImportConvention.ImporterFichierConvEHPA());
			return monImportConvention.GenererTableCONV_EHPA();
		}

		/// <summary>
		/// Lignes de la table, « FINESS;FORFAITSOINS;DATEDEB;DATEFIN ».
		/// </summary>
		private static List<string> Lignes(string table)
		{
			DataTable dt = new AccesBD(Moteur.ProviderBddPaprica).doREQ_SEL_DT("SELECT FINESS, FORFAITSOINS, DATEDEB, DATEFIN FROM " + table, table);
			return dt.Rows.Cast<DataRow>().Select(r => string.Join(";", r.ItemArray.Select(v => Convert.ToString(v)))).ToList();
		}

		/// <summary>
		/// Lignes rejetées du journal log/conv.ehpa.import.err.txt sous le titre qui commence par
		/// debutTitre, jusqu'au titre suivant.
		/// </summary>
		private static List<string> Rejets(string debutTitre)
		{
			string[] journal = File.ReadAllLines(Path.Combine(Outils.App, "log", "conv.ehpa.import.err.txt"), Encoding.Default);
			return journal.SkipWhile(l => !l.StartsWith(debutTitre)).Skip(1).TakeWhile(l => !l.StartsWith("Enregistrements"))
				.Where(l => l.Length > 0 && (char.IsDigit(l[0]) || l.StartsWith("Ligne"))).ToList();
		}

		[Fact]
		public void ImportFichierValide()
		{
			TraiterRpss();
			Assert.True(ImporterConventions("conv_valide.txt"));
			Assert.Equal(new[] { "310000096;1;01012009;31122009", "310000096;0;01012010;", "310000088;1;15012009;30062009" }, Lignes("CONV_EHPA"));
			Assert.False(Moteur.SaisirConvEHPA);
		}

		/// <summary>
		/// Une bonne ligne, puis une ligne rejetée de chaque sorte : chacune absente de CONV_EHPA et
		/// inscrite une seule fois au journal, sous son motif. La ligne au FINESS erroné a aussi ses
		/// dates inversées et la ligne au forfait erroné chevauche la dernière ligne, qui est bonne :
		/// une ligne rejetée ne doit plus compter dans les contrôles suivants.
		/// </summary>
		[Fact]
		public void ImportLignesRejetees()
		{
			TraiterRpss();
			Assert.True(ImporterConventions("conv_rejets.txt"));
			Assert.Equal(new[] { "310000096;1;01012009;31122009", "310000088;0;01012009;" }, Lignes("CONV_EHPA"));
			Assert.EndsWith(": 3100000961", Assert.Single(Rejets("Enregistrements non conformes")));
			Assert.Equal(new[] { "310000099;1;31122009;01012009" }, Rejets("Enregistrements dont le n° FINESS"));
			Assert.Equal(new[] { "310000088;2;01012009;31122009" }, Rejets("Enregistrements dont le code de forfait"));
			Assert.Equal(new[] { "310000104;1;32012009;31122009" }, Rejets("Enregistrements dont la date de début ou la date de fin n'est pas valide"));
			Assert.Equal(new[] { "310000070;1;31122009;01012009" }, Rejets("Enregistrements dont la date de début est renseignée après"));
			Assert.Equal(new[] { "310000096;0;01062009;31122010" }, Rejets("Enregistrements dont les dates de début et de fin"));
		}

		/// <summary>
		/// Après l'import, validation dans frEHPA (cases « e-PMSI » et « sauvegarder » cochées), puis
		/// lancement : FicConvEHPA est passé au moteur, et les fichiers EHPA vont dans les
		/// sauvegardes et dans l'archive.
		/// </summary>
		[Fact]
		public void TraitementAvecConventionsValidees()
		{
			Etapes.Traitement t = TraiterRpss();
			Assert.True(ImporterConventions("conv_valide.txt"));
			using (frEHPA f = new frEHPA())
			{
				f.Show();
				foreach (CheckBox c in f.Controls.OfType<CheckBox>()) c.Checked = true;
				f.Controls.OfType<Button>().Single(b => b.Text == "Valider").PerformClick();
			}
			Assert.True(Moteur.ConvEHPAValidees);

			Moteur.SaisieConvEHPAEnCours = false;
			string nom = Outils.NomTraitement;
			string tri = t.CreaFicTriEntree();
			t.g_FicRs = tri;
			t.Param = nom;
			t.iniPaprica(t.FicRPSSIni, tri, 2, nom);
			string ini = new Ini.IniFile(Path.Combine(Outils.App, "paprica.ini")).IniReadValue("PAPRICA", "FicConvEHPA");
			Assert.Contains("31000009610101200931122009", File.ReadAllLines(ini));
			Assert.True(t.AppelPAPRICA(tri, 0, "2009"));
			t.g_Ano = Outils.Donnee("anohosp.txt");
			t.g_Hosp = Outils.Donnee("hosppmsi.txt");
			Assert.True(t.FinTrait(nom, 2));
			string wks = Path.Combine(Outils.App, "wks");
			Assert.True(File.Exists(Path.Combine(wks, "sauvin", "conv.ehpa.txt")));
			Assert.True(File.Exists(Path.Combine(wks, "sauvin", "conv.ehpa.import.txt")));
			Assert.True(File.Exists(Path.Combine(wks, "sauvout", nom + ".ehpa")));
			Assert.Contains(";310000096;O;", File.ReadAllText(Path.Combine(wks, "sauvout", nom + ".ehpa.jours.suppr.csv")));
			Assert.True(t.CreaZipEpop2(nom, true, false, Etapes.Traitement.signatureDatim));
			using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(Outils.App, "export", nom + ".ano_rapss.zip")))
			using (ZipArchive data = new ZipArchive(zip.GetEntry("data.zip").Open()))
			{
				Assert.Contains(data.Entries, e => e.Name == nom + ".ehpa");
			}
		}
	}
}
