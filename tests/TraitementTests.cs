using System.IO;
using Xunit;
using Quatevia.Pmsi.Paprica.Metier;

namespace Paprica.Tests
{
	public class TraitementTests
	{
		[Fact]
		public void TraitementComplet()
		{
			Etapes.Traitement t = Outils.Preparer("0");
			string rpss = Outils.Donnee("rpss.txt");
			string nom = Outils.NomTraitement;
			Assert.Equal(1, t.CreaFicEpur(rpss, Outils.Finess, true, false, 1, 2009));
			Assert.True(t.ControleFormatFichierRPSS(rpss));
			Moteur.RacineNomTraitement = nom;
			Assert.True(Moteur.TraiterFinessEHPA());
			string tri = t.CreaFicTriEntree();
			Assert.NotEqual("", tri);
			t.g_FicRs = tri;
			t.Param = nom;
			t.iniPaprica(rpss, tri, 2, nom);
			Assert.Equal(0, t.ControlRpss(tri, nom));
			Assert.True(t.AppelPAPRICA(tri, 0, "2009"));
			t.g_Ano = Outils.Donnee("anohosp.txt");
			t.g_Hosp = Outils.Donnee("hosppmsi.txt");
			Assert.True(t.CreaAnoPmsi());
			Assert.True(t.CreaRhaChain(nom));
			t.AppelSauvegarde();
			string rapss = new Ini.IniFile(Path.Combine(Outils.App, "paprica.ini")).IniReadValue("PAPRICA", "FicRAPSSsor");
			Assert.True(t.TraiteFichiersComplementaires(nom, rapss, Outils.Donnee("med.txt"), Outils.Finess, "2009", "1"));
			t.FicRPSSIni = rpss;
			Assert.True(t.FinTrait(nom, 2));
			Assert.True(t.CreaZipEpop2(nom, true, false, Etapes.Traitement.signatureDatim));
			Assert.True(File.Exists(Path.Combine(Outils.App, "export", nom + ".ano_rapss.zip")));
		}
	}
}
