using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using Xunit;

namespace Paprica.Tests
{
	/// <summary>
	/// Etapes du traitement appuyées sur les bibliothèques de l'éditeur (libCtlRPSS, ctrlPAPRICA,
	/// Etape1Cs, GestionArchivePOP), par Etapes.Traitement.
	/// </summary>
	public class BibliothequesTests
	{
		[Fact]
		public void Epuration_GardeLeFinessLaPeriodeEtLAnnee()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string f = Outils.Donnee("bib_rpss_epur.txt");
			string[] e = Outils.Lignes("bib_rpss_epur.txt");

			// ex-DGF : FINESS en colonne 3 ; rejetés : autre FINESS, sortie en février (période 1),
			// sortie en 2008 ; le nombre de rejets est rendu, les lignes rejetées sont au journal
			Assert.Equal(3, t.CreaFicEpur(f, Outils.Finess, true, false, 1, 2009));
			Assert.Equal(new[] { e[0] }, File.ReadAllLines(Outils.Wks("fic_entree.bis.txt")));
			string journal = File.ReadAllText(Outils.Wks("LignefichierErr.log.txt"));
			Assert.DoesNotContain(e[0], journal);
			Assert.All(e.Skip(1), l => Assert.Contains(l, journal));

			// ex-OQN : FINESS en colonne 12
			Assert.Equal(3, t.CreaFicEpur(f, Outils.Finess, false, true, 1, 2009));
			Assert.Equal(new[] { e[1] }, File.ReadAllLines(Outils.Wks("fic_entree.bis.txt")));

			// Aucune ligne gardée : -1, le traitement s'arrête
			Assert.Equal(-1, t.CreaFicEpur(f, "750000002", true, false, 1, 2009));
		}

		[Fact]
		public void ControleSequencement_SignaleLaSequenceManquante()
		{
			Etapes.Traitement t = Outils.Preparer("0");

			// Séjour 1 : séquences 01 puis 03 ; séjour 2 : 01 puis 02, en ordre
			Assert.Equal(4, t.ControlRpss(Outils.Donnee("bib_rpss_seq.txt"), Outils.NomTraitement));
			string html = File.ReadAllText(Outils.Wks("ctrl_ench_rpss.log.html"));
			Assert.Contains("SEJ00000000000000001", html);
			Assert.DoesNotContain("SEJ00000000000000002", html);
			Assert.Contains("SEJ00000000000000001", File.ReadAllText(Path.Combine(Outils.App, "rapss", Outils.NomTraitement + ".ctl")));
		}

		[Fact]
		public void AnoPmsi_FusionAnoHospHospPmsiPuisFormat4()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string[] a = Outils.Lignes("bib_anohosp.txt");
			t.g_Ano = Outils.Donnee("bib_anohosp.txt");
			t.g_Hosp = Outils.Donnee("hosppmsi.txt");
			Assert.True(t.CreaAnoPmsi());

			// Triées sur le n° administratif (37, 20), qui cède la place au n° de séjour PMSI en 22
			string[] anoPmsi = {
				a[1].Substring(0, 22) + "SEJ00000000000000001" + a[1].Substring(22, 15) + a[1].Substring(57),
				a[0].Substring(0, 22) + "SEJ00000000000000002" + a[0].Substring(22, 15) + a[0].Substring(57) };
			Assert.Equal(anoPmsi, File.ReadAllLines(Outils.Wks("ANO-PMSI.$$$")));

			// Format 4 : "0" inséré en 48, et après l'indicateur (64) "$" s'il vaut 0, "£" sinon
			Assert.Equal(new[] {
				anoPmsi[0].Insert(65, "$").Insert(48, "0"),
				anoPmsi[1].Insert(65, "£").Insert(48, "0") },
				File.ReadAllLines(Outils.Wks("ano.fmt4")));

			// L'ANO-HOSP sans HOSP-PMSI va au journal d'erreurs du chaînage
			Assert.Contains(a[2], File.ReadAllText(Outils.Wks("etape1.err")));
		}

		[Fact]
		public void ArchiveExport_ContientLesFichiersDuTraitement()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string nom = Outils.NomTraitement;
			string sauvout = Outils.Wks("sauvout");
			if (Directory.Exists(sauvout)) Directory.Delete(sauvout, true);
			Directory.CreateDirectory(sauvout);
			foreach (string ext in new[] { ".rapss", ".ano", ".ctl", ".log.txt" })
			{
				File.WriteAllText(Path.Combine(sauvout, nom + ext), "contenu " + ext);
			}
			File.WriteAllText(Outils.Wks("sgndatim.ver"), "contenu sgndatim");
			Assert.True(t.CreaZipEpop2(nom, true, false, "ID-ARCHIVE"));

			using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(Outils.App, "export", nom + ".ano_rapss.zip")))
			{
				// data.zip : le RAPSS, l'ANO, le contrôle et la signature, pas les journaux
				using (ZipArchive data = new ZipArchive(zip.GetEntry("data.zip").Open()))
				{
					Assert.Equal(new[] { nom + ".ano", nom + ".ctl", nom + ".rapss", "sgndatim.ver" }, data.Entries.Select(x => x.FullName).OrderBy(x => x, System.StringComparer.Ordinal));
					foreach (ZipArchiveEntry x in data.Entries)
					{
						using (StreamReader sr = new StreamReader(x.Open()))
						{
							Assert.Equal("contenu " + (x.Name == "sgndatim.ver" ? "sgndatim" : Path.GetExtension(x.Name)), sr.ReadToEnd());
						}
					}
				}

				// meta.xml : établissement, année et période du nom de traitement, statut ex-DGF
				XmlDocument meta = new XmlDocument();
				meta.Load(zip.GetEntry("meta.xml").Open());
				Assert.Equal(new[] { "310000001", "2009", "1", "dgf" },
					new[] { "FINESS", "ANNEE", "PERIODE", "STATUT" }.Select(n => meta.GetElementsByTagName(n)[0].InnerText));
			}
		}
	}
}
