using System.IO;
using System.Linq;
using Xunit;
using Quatevia.Pmsi.Paprica.Metier;

namespace Paprica.Tests
{
	/// <summary>
	/// Etapes appuyées sur les bibliothèques natives (trific, any2csv, librapss), par leurs
	/// appelants du premier commit.
	/// </summary>
	public class NatifsTests
	{
		[Fact]
		public void TriEntree_ParSejourSequenceSousSequence()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string[] e = Outils.Lignes("natif_rpss_tri.txt");
			Assert.Equal(0, t.CreaFicEpur(Outils.Donnee("natif_rpss_tri.txt"), Outils.Finess, true, false, 1, 2009));

			// Clés séjour (41, 20), séquence (105, 2), sous-séquence (210, 3) : le reste de la ligne
			// (marque en 150) ne compte pas, et deux lignes de même clé gardent leur ordre (3 puis 6)
			Assert.Equal(new[] { e[3], e[2], e[5], e[1], e[4], e[0] }, File.ReadAllLines(t.CreaFicTriEntree()));
		}

		[Fact]
		public void TriAnoPmsi_DoublonsDeSejourAuJournal()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string[] e = Outils.Lignes("natif_anopmsi.txt");
			File.Copy(Outils.Donnee("natif_anopmsi.txt"), Outils.Wks("ano.fmt4"), true);
			string wks = Outils.App + "\\wks";
			Assert.True(t.TriAnoPmsi(wks, wks + "\\etape1.log", wks + "\\etape1.err"));

			// Tri sur le n° de séjour (22, 20) : le doublon parfait (ligne 3) disparaît, le second
			// patient du séjour 1 (ligne 4) est ôté par FILTER(DUPLICATES,KEYS) et ajouté au journal
			Assert.Equal(new[] { e[1], e[0] }, File.ReadAllLines(Outils.Wks("ANO-PMSI.$$$.srt")));
			string[] err = File.ReadAllLines(Outils.Wks("etape1.err"));
			Assert.Equal(e[3], err.Last());
			Assert.DoesNotContain(e[1], err);
			Assert.Contains("Sur un total de 4 enregistrements lus, 1 sont des enregistrements", File.ReadAllText(Outils.Wks("etape1.log")));
		}

		[Fact]
		public void FinessEHPA_LusDansLesColonnesDuRpss()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			Assert.Equal(0, t.CreaFicEpur(Outils.Donnee("natif_rpss_ehpa.txt"), Outils.Finess, true, false, 1, 2009));
			Moteur.RacineNomTraitement = Outils.NomTraitement;
			Assert.True(Moteur.TraiterFinessEHPA());

			// Type de lieu de domicile en 76 et FINESS EHPA en 77 (any2csv, rpss_ehpa.fmt) : seul le
			// type 3 compte (750000002, de type 1, n'est pas pris), le FINESS valide est listé une
			// fois, celui qui échoue à la clé de contrôle va au journal d'erreurs
			Assert.True(Moteur.PresenceFinessEHPA);
			Assert.True(Moteur.FinessEHPAnonValides);
			Assert.Equal(new[] { "PAPRICA - N° FINESS EHPA du fichier RPSS", "310000096" }, File.ReadAllLines(FicAppli.ConvEHPA.ficFinessEHPARPSS));
			Assert.Equal("310000099", File.ReadAllLines(FicAppli.RPSS.ficLogErrFinessEHPA).Last());
		}

		[Fact]
		public void AppelPAPRICA_RapssLuParFinTrait()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string rpss = Outils.Donnee("rpss.txt");
			t.CreaFicEpur(rpss, Outils.Finess, true, false, 1, 2009);
			Moteur.RacineNomTraitement = Outils.NomTraitement;
			string tri = t.CreaFicTriEntree();
			t.iniPaprica(rpss, tri, 2, Outils.NomTraitement);
			Assert.True(t.AppelPAPRICA(tri, 0, "2009"));

			// Une ligne RAPSS par ligne du RPSS trié, dans le même ordre (FinTrait les lit en
			// parallèle) : champs numériques en 21 (5), 55 (2), 63 (1), journées de la
			// sous-séquence en 135 (3) : 05-15/01, 16-31/01, 10/01-28/02
			string[] rapss = File.ReadAllLines(t.g_FicRAPSSsor);
			Assert.Equal(File.ReadAllLines(tri).Length, rapss.Length);
			Assert.All(rapss, l => Assert.Matches("^[0-9]{8}$", l.Substring(21, 5) + l.Substring(55, 2) + l.Substring(63, 1)));
			Assert.Equal(new[] { "011", "016", "050" }, rapss.Select(l => l.Substring(135, 3)));

			// Chaînage : un séjour par ligne, numéroté comme le n° de séquence anonyme des RAPSS (26, 5)
			Assert.Equal(new[] {
				"SEJ00000000000000001" + "05012009" + "31012009" + "00001" + "310000001310000002",
				"SEJ00000000000000002" + "10012009" + "31012009" + "00002" + "310000001310000002" },
				File.ReadAllLines(Outils.Wks("SRPSSA.$$$.srt")));
			Assert.Equal(new[] { "00001", "00001", "00002" }, rapss.Select(l => l.Substring(26, 5)));

			// Une autre année que 2009 : la période finit au dernier jour du mois, 29 février compris
			Assert.True(t.AppelPAPRICA(tri, 1, "2012"));
			Assert.Contains("01012012 - 29022012", File.ReadAllText(t.g_FicLog));
		}
	}
}
