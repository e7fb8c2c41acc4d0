using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Quatevia.Pmsi.Paprica;
using Quatevia.Pmsi.Paprica.Metier;

namespace Paprica.Tests
{
	/// <summary>
	/// Le traitement complet, étape par étape comme frTraitement.Lancer_Traitement l'enchaîne.
	/// </summary>
	public class TraitementTests
	{
		private static Etapes.Traitement Lancer(int mode, string ano, string hosp, string med)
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
			t.iniPaprica(rpss, tri, mode, nom);
			Assert.Equal(0, t.ControlRpss(tri, nom));
			Assert.True(t.AppelPAPRICA(tri, 0, "2009"));
			t.g_Ano = ano;
			if (mode == 2)
			{
				t.g_Hosp = hosp;
			}
			Assert.True(t.CreaAnoPmsi());
			Assert.True(t.CreaRhaChain(nom));
			t.AppelSauvegarde();
			string rapss = new Ini.IniFile(Path.Combine(Outils.App, "paprica.ini")).IniReadValue("PAPRICA", "FicRAPSSsor");
			Assert.True(t.TraiteFichiersComplementaires(nom, rapss, med, Outils.Finess, "2009", "1"));
			t.FicRPSSIni = rpss;
			Assert.True(t.FinTrait(nom, mode));
			Assert.True(t.CreaZipEpop2(nom, true, false, Etapes.Traitement.signatureDatim));
			return t;
		}

		private static string[] Entrees(string zip)
		{
			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				return archive.Entries.Select(e => e.Name).ToArray();
			}
		}

		/// <summary>
		/// Dernière sauvegarde "in" ou "out" écrite dans sauvegarde/.
		/// </summary>
		private static string Sauvegarde(string sens)
		{
			return Directory.GetFiles(Path.Combine(Outils.App, "sauvegarde"), "*." + sens + ".zip").OrderBy(File.GetLastWriteTime).Last();
		}

		[Fact]
		public void TraitementCompletAvecHospPmsiEtMedicaments()
		{
			Etapes.Traitement t = Lancer(2, Outils.Donnee("anohosp.txt"), Outils.Donnee("hosppmsi.txt"), Outils.Donnee("med.txt"));
			string nom = Outils.NomTraitement;
			string zip = Path.Combine(Outils.App, "export", nom + ".ano_rapss.zip");
			Assert.True(File.Exists(zip));

			// Sauvegardes et signature Datim
			string sortie = Sauvegarde("out");
			Assert.Contains(nom + ".rss", Entrees(Sauvegarde("in")));
			Assert.Contains(nom + ".med", Entrees(sortie));
			Assert.Contains(nom + ".rapss", Entrees(sortie));
			Assert.NotEqual("", Etapes.Traitement.signatureDatim);
			Assert.True(File.Exists(Path.Combine(Outils.App, "wks", "sgndatim.ver")));

			// Chaînage : chaque séjour du RPSS retrouve son patient par le HOSP-PMSI
			Assert.Equal(2, File.ReadAllLines(t.g_FicAno).Count(l => l.Trim().Length > 0));

			// Fichier .tra : après le GHPC et la prise en charge, la zone lue en colonne 136 du RAPSS
			string[] tra = File.ReadAllLines(Path.Combine(Outils.App, "wks", nom + ".tra"));
			Assert.NotEmpty(tra);
			Assert.Equal(File.ReadAllLines(t.g_FicRAPSSsor).Take(tra.Length).Select(l => l.Substring(135, 3)), tra.Select(l => l.Substring(64, 3)));

			// Chaque fichier ouvert par le menu « Visualisation » existe
			Ini.IniFile ini = new Ini.IniFile(Path.Combine(Outils.App, "paprica.ini"));
			foreach (string cle in new[] { "FicLigErrLog", "FicCtlLog", "FicLog", "FicErrBloq", "FicErrNonBloq", "FicDiff", "FicanoLog", "FicanoErr" })
			{
				Assert.True(File.Exists(ini.IniReadValue("PAPRICA", cle)), cle);
			}
			Assert.True(File.Exists(Path.Combine(Outils.App, "log", nom + ".med.log.txt")));
			Assert.True(File.Exists(Path.Combine(Outils.App, "log", nom + ".med.pblg.txt")));
			Assert.True(File.Exists(Path.Combine(Outils.App, "doc", "paprica.pdf")));

			// « Export » copie l'archive dans le dossier choisi
			string dossier = Path.Combine(Path.GetTempPath(), "paprica_export");
			Directory.CreateDirectory(dossier);
			Assert.True(t.CopierFichierExport(dossier, nom));
			Assert.True(t.VerificationPresenceFichierExport(dossier, nom));
		}

		/// <summary>
		/// Sans HOSP-PMSI, le chaînage se fait sur les n° de séjour du RPSS ; sans fichier des
		/// médicaments, rien n'en est sauvegardé.
		/// </summary>
		[Fact]
		public void TraitementSansHospPmsiNiMedicaments()
		{
			Etapes.Traitement t = Lancer(1, Outils.Donnee("anohosp_sej.txt"), null, "");
			Assert.EndsWith("HOSPMSI.$$$", t.g_Hosp);
			Assert.Equal(2, File.ReadAllLines(t.g_FicAno).Count(l => l.Trim().Length > 0));
			Assert.DoesNotContain(Entrees(Sauvegarde("out")), e => e.EndsWith(".med"));
			Assert.False(t.withFichierMedicament);
		}

		/// <summary>
		/// Après un traitement, « Compte-rendu de PAPRICA » et « Manuel d'utilisation » passent
		/// leur fichier à xdg-open (ici un enregistreur placé en tête du PATH), sans boîte de message.
		/// </summary>
		[Fact]
		public void VisualisationOuvreLesFichiersParXdgOpen()
		{
			Lancer(1, Outils.Donnee("anohosp_sej.txt"), null, "");
			string rep = Path.Combine(Path.GetTempPath(), "paprica_xdg");
			Directory.CreateDirectory(rep);
			string trace = Path.Combine(rep, "trace.txt");
			File.Delete(trace);
			string enregistreur = Path.Combine(rep, "xdg-open");
			File.WriteAllText(enregistreur, "#!/bin/sh\necho \"$1\" >> " + trace + "\n");
			Process.Start("chmod", "+x " + enregistreur).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", rep + ":" + Environment.GetEnvironmentVariable("PATH"));

			// Une boîte de message ouverte par les gestionnaires est notée puis fermée
			bool boite = false;
			using (frTraitement fenetre = new frTraitement())
			using (System.Windows.Forms.Timer minuteur = new System.Windows.Forms.Timer())
			{
				fenetre.Show();
				minuteur.Interval = 500;
				minuteur.Tick += (o, e) =>
				{
					foreach (Form modale in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						boite = true;
						modale.Close();
					}
				};
				minuteur.Start();
				typeof(frTraitement).GetField("fichierLogReady", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fenetre, true);
				foreach (string gestionnaire in new[] { "mnCrPAPRICA_Click", "mnManuel_Click" })
				{
					Outils.Appeler(fenetre, gestionnaire);
				}
				fenetre.Close();
			}
			Assert.False(boite);
			Stopwatch chrono = Stopwatch.StartNew();
			while ((!File.Exists(trace) || File.ReadAllLines(trace).Length < 2) && chrono.ElapsedMilliseconds < 10000)
			{
				Thread.Sleep(200);
			}
			string[] ouverts = File.ReadAllLines(trace);
			Assert.Contains(new Ini.IniFile(Path.Combine(Outils.App, "paprica.ini")).IniReadValue("PAPRICA", "FicLog").Replace('\\', '/'), ouverts);
			Assert.Contains(Path.Combine(Outils.App, "doc", "paprica.pdf"), ouverts);
		}
	}
}
