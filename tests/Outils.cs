using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier;

namespace Paprica.Tests
{
	/// <summary>
	/// Préparation commune : les tests tournent depuis out/, comme le programme installé.
	/// </summary>
	internal static class Outils
	{
		public const string Finess = "310000001";
		public const string NomTraitement = "310000001.2009.1";

		public static string App
		{
			get { return Application.StartupPath; }
		}

		/// <summary>
		/// Chemin d'un fichier de tests/data (copié dans out/tests_data par la construction des tests).
		/// </summary>
		public static string Donnee(string nom)
		{
			return Path.Combine(App, "tests_data", nom);
		}

		/// <summary>
		/// Lignes d'un fichier de tests/data.
		/// </summary>
		public static string[] Lignes(string donnee)
		{
			return File.ReadAllLines(Donnee(donnee));
		}

		/// <summary>
		/// Chemin d'un fichier du dossier de travail wks.
		/// </summary>
		public static string Wks(string nom)
		{
			return Path.Combine(App, "wks", nom);
		}

		/// <summary>
		/// Appelle le gestionnaire d'événement privé nom de la fenêtre o, comme un clic.
		/// </summary>
		public static void Appeler(object o, string nom)
		{
			o.GetType().GetMethod(nom, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });
		}

		/// <summary>
		/// Etat de départ d'un traitement : base, réglages et indicateurs comme après le démarrage.
		/// </summary>
		public static Etapes.Traitement Preparer(string periodeIndex)
		{
			Moteur.FichierBddPaprica = Path.Combine(App, "sys", "bd", "paprica.mdb");
			Moteur.ReinitIndicateursConvEHPA();
			SettingsPaprica.lesSettings.FINESS = Finess;
			SettingsPaprica.lesSettings.AnneeLib = "2009";
			SettingsPaprica.lesSettings.PeriodeIndex = periodeIndex;
			Etapes.Traitement t = new Etapes.Traitement();
			t.CreationRepertoiresTravail();
			t.SuppressionFichiersTraitementPrecedent();
			return t;
		}
	}
}
