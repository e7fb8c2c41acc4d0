using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using QUATEVIA.API.PP.UTILS.BD;
using Quatevia.Pmsi.Paprica.Libttficpat;
using Quatevia.Pmsi.Paprica.Metier;

namespace Paprica.Tests
{
	/// <summary>
	/// Code du premier commit qui repose sur la base Jet (remplaçant SQLite) : UtilBDD et les
	/// tables des médicaments de CFichComp, chargées par AccesBD.ImporterFichier.
	/// </summary>
	public class BaseJetTests
	{
		// Répertoire de sortie des fichiers intermédiaires, écrit comme le programme l'écrit
		private static string RepSortie()
		{
			Directory.CreateDirectory(Path.Combine(Outils.App, "fichComp", "Out"));
			return Outils.App + "\\fichComp\\Out\\";
		}

		private static string Fmt(string nom)
		{
			return Path.Combine(Outils.App, "sys", "fmt", nom);
		}

		[Fact]
		public void TableCorrespondance_DatesEntreeEtTableVide()
		{
			Outils.Preparer("0");
			string rep = RepSortie();
			CFichComp fc = new CFichComp(Moteur.ProviderBddPaprica);
			Assert.Equal(0, fc.CreerTabCor(Outils.Donnee("jet_nosej.txt"), Fmt("nosej_noseq.fmt"), rep));

			// RIGHT$('00000000'+DATENT,8) complète 1012009, LEFT$/MID$/RIGHT$ forment jj/mm/aaaa,
			// ISDATE('31/02/2009') est faux : la date de remplacement 01/01/2053 est mise
			DataTable dt = new AccesBD(Moteur.ProviderBddPaprica).doREQ_SEL_DT("SELECT NOSEJ, NOSEQ, DATENT FROM NOSEJ_NOSEQ ORDER BY NOSEJ", "T");
			Assert.Equal(new[] {
				"SEJ00000000000000001;00001;20/12/2008",
				"SEJ00000000000000002;00002;01/01/2009",
				"SEJ00000000000000003;00003;01/01/2053" },
				dt.Rows.Cast<DataRow>().Select(r => r["NOSEJ"] + ";" + r["NOSEQ"] + ";" + r["DATENT"]));
			Assert.True(new UtilBDD().VerifierTableNonVide("NOSEJ_NOSEQ"));

			// Un fichier sans séjour recrée la table vide, que VerifierTableNonVide voit vide
			string vide = Path.Combine(Outils.App, "fichComp", "Out", "nosej_vide.txt");
			File.WriteAllText(vide, "");
			Assert.Equal(0, fc.CreerTabCor(vide, Fmt("nosej_noseq.fmt"), rep));
			Assert.False(new UtilBDD().VerifierTableNonVide("NOSEJ_NOSEQ"));
		}

		[Fact]
		public void Medicaments_SeulesLesLignesValidesDeLaPeriodeSontExportees()
		{
			Outils.Preparer("0");
			string rep = RepSortie();
			CFichComp fc = new CFichComp(Moteur.ProviderBddPaprica);
			Assert.Equal(0, fc.CreerTabCor(Outils.Donnee("jet_nosej.txt"), Fmt("nosej_noseq.fmt"), rep));
			// Le 05/01/2009 du séjour 2 n'est couvert que par une sous-séquence de la séquence
			// 00009, pas de la sienne (00002) : sa ligne ne reprend pas les n° de la précédente
			string sseq = rep + "sseq_test.txt", med = rep + "med_test.txt";
			File.WriteAllLines(sseq, Outils.Lignes("jet_sseq.txt").Concat(new[] { "SEJ00000000000000002" + "00009" + "0003" + "0001" + "0101200909012009" }));
			File.WriteAllLines(med, Outils.Lignes("med.txt").Concat(new[] { "31000000101SEJ00000000000000002000000000105012009050120099000002                 1        801            " }));
			Assert.Equal(0, fc.Creer_RAPSS_Admin(sseq, Fmt("rapss_nosej_sseq.fmt"), rep));
			Assert.Equal(0, fc.tt_MED(Outils.Finess, "2009", "1", med, Fmt("med_pat.fmt"), rep));

			// Lignes 1 et 2 de med.txt : séquence et sous-séquence dont les dates (CLNG) couvrent
			// l'administration, délai CVDate(administration) - CVDate(entrée) en jours (entrée le
			// 20/12/2008, et complétée à 01/01/2009 pour le séjour 2), mois et année par Mid$
			string fin = "1" + new string(' ', 30);
			Assert.Equal(new[] {
				"310000001" + "06" + "2009" + "01" + "00001" + "0001" + "0001" + "000001" + "9000001  " + "0000000002" + "0000000150" + "01" + "2009" + "0021" + fin,
				"310000001" + "06" + "2009" + "01" + "00002" + "0001" + "0002" + "000001" + "9000002  " + "0000000001" + "0000000080" + "01" + "2009" + "0019" + fin,
				"310000001" + "06" + "2009" + "01" + "00002" + "0000" + "0000" + "000001" + "9000002  " + "0000000001" + "0000000080" + "01" + "2009" + "0004" + fin },
				File.ReadAllLines(rep + "med_pat_exp.txt"));

			// Non exportées, au journal : montant non entier (INSTR/ISNUMERIC), administration
			// après la fin de la période (DELETE * ... CLNG(...)>20090131), UCD absent de LISTE_UCD
			Assert.Equal(new[] {
				"310000001;SEJ00000000000000001;9000001;2;12.5;20012009",
				"310000001;SEJ00000000000000001;9999999;1;80;12012009",
				"310000001;SEJ00000000000000002;9000001;1;80;10022009" },
				File.ReadAllLines(rep + "med_pat.log.txt").Where(l => l.StartsWith(Outils.Finess + ";")).OrderBy(l => l));

			// La ligne de longueur fausse est écartée avant l'import, dans med_ansi.log.txt
			string[] rejets = File.ReadAllLines(rep + "med_ansi.log.txt");
			Assert.Single(rejets);
			Assert.EndsWith(File.ReadAllLines(Outils.Donnee("med.txt"))[5], rejets[0]);

			// Février 2012, bissextile : l'administration du 29/02 est dans la période
			string l2 = Outils.Lignes("med.txt")[1], sej = "SEJ00000000000000001";
			File.WriteAllLines(rep + "nosej_test.txt", new[] { sej + "00001" + "01022012" });
			File.WriteAllLines(sseq, new[] { sej + "00001" + "0001" + "0001" + "0102201229022012" });
			File.WriteAllLines(med, new[] { l2.Substring(0, 11) + sej + l2.Substring(31, 10) + "2902201229022012" + l2.Substring(57) });
			Assert.Equal(0, fc.CreerTabCor(rep + "nosej_test.txt", Fmt("nosej_noseq.fmt"), rep));
			Assert.Equal(0, fc.Creer_RAPSS_Admin(sseq, Fmt("rapss_nosej_sseq.fmt"), rep));
			Assert.Equal(0, fc.tt_MED(Outils.Finess, "2012", "2", med, Fmt("med_pat.fmt"), rep));
			Assert.Equal("310000001" + "06" + "2012" + "02" + "00001" + "0001" + "0001" + "000001" + "9000002  " + "0000000001" + "0000000080" + "02" + "2012" + "0028" + fin,
				Assert.Single(File.ReadAllLines(rep + "med_pat_exp.txt")));
		}
	}
}
