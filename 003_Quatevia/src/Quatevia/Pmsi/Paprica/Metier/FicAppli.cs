/*
 * Folder and file paths in one place: RepAppli builds every working folder from the executable's
 * startup folder, and the nested classes of FicAppli build file paths on top of those folders.
 * Sorting, control and export code elsewhere reach their files through these fields. All fields
 * are public, static and writable, and each is initialised once, when its class is first used.
 * Assigning a field changes that path for every later reader.
 */
using System.Windows.Forms;
using Utilite;

namespace Quatevia.Pmsi.Paprica.Metier
{
	/// <summary>
	/// Description résumée de Fichiers.
	/// </summary>
	public class RepAppli
	{
		public RepAppli()
		{}
			
		/// <summary>
		/// Each folder path ends with a backslash, so callers append a bare file name, as in
		/// RepAppli.Wks + "fic_entree.bis.txt".
		/// </summary>
		public static string Demarrage = System.Windows.Forms.Application.StartupPath + @"\";

		// répertoire d'installation de l'application, celui du démarrage
		public static string Paprica = Demarrage;

		public static string Sys = Application.StartupPath + @"\sys\" ;

		public static string Bd = Application.StartupPath + @"\sys\bd\";
		public static string Wks = Application.StartupPath + @"\wks\";
		public static string Fmt = Application.StartupPath + @"\sys\fmt\";
		public static string Log = Application.StartupPath + @"\log\";
		public static string Rapss = Application.StartupPath + @"\rapss\";
		public static string Ehpa = Application.StartupPath + @"\ehpa\";
		public static string FichComp = Application.StartupPath + @"\fichcomp\";
		/// <summary>
		/// This differs from FichComp only in the letter case of the folder name, so on a
		/// case-insensitive Windows file system Out is a subfolder of that same folder.
		/// </summary>
		public static string FichCompOut = Application.StartupPath+@"\fichComp\Out\";
		public static string Sauvegarde = Application.StartupPath + @"\sauvegarde\";
		public static string Export = Application.StartupPath + @"\export\";
		public static string WksSauvIn = Application.StartupPath + @"\wks\sauvIn\";
		public static string WksSauvOut = Application.StartupPath + @"\wks\sauvout\";
		/// <summary>
		/// DEV-2020 les fichiers de controle ne sont plus dans Wks, initialisation de la variable pour usage dans diverses opérations
		/// </summary>
		public static string CtlPath = Application.StartupPath + @"\ctlvertemp\";
	}

	public class FicAppli
	{
		public FicAppli()
		{
		}
		/// <summary>
		/// GestionFichComp builds its own path to sys\bd from Cst.Globales.nomBaseDonnees rather
		/// than reading this field.
		/// </summary>
		public static string bddPaprica = RepAppli.Bd + "paprica.mdb";
 
		//----------------------------------------------
		// Chemin des fichiers de l'applications
		#region App
		public class App
		{
			/// <summary>
			/// These are bare file names, not paths; Chainage.LogEtape1 and Chainage.ErrEtape1 join
			/// the same names to Wks.
			/// </summary>
			public const string nomFicLogEtape1 = "etape1.log";
			public const string nomFicErrEtape1 = "etape1.err";
		}
		#endregion

		#region RPSS
		public class RPSS
		{
			public RPSS()
			{
			}
			/// <summary>
			/// This is the same file name that Trier.CreaFicTriEntree uses as the input of the RPSS
			/// sort.
			/// </summary>
			public static string ficRPSSEpure = Paprica.Metier.RepAppli.Wks + "fic_entree.bis.txt";
			public static string ficFmtRPSSEHPA = Paprica.Metier.RepAppli.Fmt + "rpss_ehpa.fmt";
			public static string ficCsvImportRPSSEHPA = Paprica.Metier.RepAppli.Fmt + "ficImportRPSSEHPA.txt";
			public static string nomFicCsvImportRPSSEHPA = "ficImportRPSSEHPA.txt";
			
			public static string ficLogErrFinessEHPA = Paprica.Metier.RepAppli.Log + "finess.ehpa.import.err.txt";
		}
		#endregion

		#region Hospitalisation
		public class AnoHosp
		{
			public AnoHosp()
			{
			}
			/// <summary>
			/// Trier.TriAnoHosp sorts Moteur.FichierAnoHosp into FicAnoHospTrieIntermediaire with
			/// the fich1.ssp spec, then sorts that file into FicAnoHospTrie with fich2.ssp.
			/// Trier.CreaFicTriEntree also writes a fich1.ssp in Wks, so those sorts overwrite the
			/// same spec file.
			/// </summary>
			public static string ficAnoFmt4 = Paprica.Metier.RepAppli.Wks + @"ano.fmt4";
			public static string FicSspTriAnoHospNoAdmin = Paprica.Metier.RepAppli.Wks + @"fich1.ssp";
			public static string FicSspTriAnoHospDoublons = Paprica.Metier.RepAppli.Wks + @"fich2.ssp";
			public static string FicAnoHospTrieIntermediaire = Paprica.Metier.RepAppli.Wks + @"anohosp1b.srt";
			public static string FicAnoHospTrie = Paprica.Metier.RepAppli.Wks + @"anohosp1.srt";
		}
		#endregion
		#region HOSP-PMSI
		public class HospPmsi
		{
			public HospPmsi()
			{}

			/// <summary>
			/// These are the spec and output of Trier.TriHospPmsi, whose input becomes HOSPMSI.$$$
			/// in Wks when Moteur.FichierHospPmsi is empty.
			/// </summary>
			public static string FicSspTriHospPmsi = Paprica.Metier.RepAppli.Wks + @"fich3.ssp";	
			public static string FicHospPmsiTrie = Paprica.Metier.RepAppli.Wks +  @"hospmsi1.srt";
		}
		#endregion
		#region ANO-PMSI (anomalies de facturation)
		public class AnoPmsi
		{
			public AnoPmsi()
			{}

			public static string FicAnoPmsi = Paprica.Metier.RepAppli.Wks + @"ANO-PMSI.$$$";
			/// <summary>
			/// Trier.TriAnoPmsi writes its first-pass output to the .srt1 file and its deduplicated
			/// result to the .srt file, and both passes use the fich4.ssp spec path.
			/// </summary>
			public static string FicAnoPmsiTrieIntermediaire = Paprica.Metier.RepAppli.Wks + @"ANO-PMSI.$$$.srt1";
			public static string FicAnoPmsiTrie = Paprica.Metier.RepAppli.Wks + @"ANO-PMSI.$$$.srt";

			public static string FicSspTriHospPmsi1 = Paprica.Metier.RepAppli.Wks + @"fich4.ssp";
			public static string FicSspTriHospPmsi2 = Paprica.Metier.RepAppli.Wks + @"fich5.ssp";
		}
		#endregion

		#region Chainage
		public class Chainage
		{
			public Chainage()
			{
			}
			/// <summary>
			/// Both etape1 files sit in Wks, whereas Log.ficLog puts an etape1.log of the same name
			/// in the Log folder.
			/// </summary>
			public static string LogEtape1 = Paprica.Metier.RepAppli.Wks + @"etape1.log";
			public static string ErrEtape1 = Paprica.Metier.RepAppli.Wks + @"etape1.err";
			public static string FicAnoPmsi = Paprica.Metier.RepAppli.Wks + @"ANO-PMSI.$$$";
		}
		#endregion

		#region Fichier anomalie de convertion EHPA
		public class ConvEHPA
		{
			public ConvEHPA()
			{}

			public static string ficLogEpure = Paprica.Metier.RepAppli.Wks +  @"LignesErrConvEHPA.log.txt";
			public static string ficImportEpure = Paprica.Metier.RepAppli.Wks +  @"conv.ehpa.import.txt";
			public static string ficLogErr = Paprica.Metier.RepAppli.Log + @"conv.ehpa.import.err.txt";
			public static string ficFmtConvEHPA = Paprica.Metier.RepAppli.Fmt + @"conv_ehpa.fmt";
			public static string ficCsvImportConvEHPA = Paprica.Metier.RepAppli.Fmt + @"ficImportConvEHPA.txt";
			public static string nomFicCsvImportConvEHPA = @"ficImportConvEHPA.txt";
			public static string ficCsvRenseigneConvEHPA = Paprica.Metier.RepAppli.Wks + @"ficRenseigneConvEHPA.txt";
			public static string nomFicCsvRenseigneConvEHPA = @"ficRenseigneConvEHPA.txt";
			public static string ficFinessEHPARPSS = Paprica.Metier.RepAppli.Log + @"finess.ehpa.rpss.txt";
			public static string ficFinessErreurEHPARPSS = Paprica.Metier.RepAppli.Log + @"finess.ehpa.rpss.err.txt";
			/// <summary>
			/// Generated conversion files go to the Ehpa folder, while import working files sit in
			/// Wks or Fmt and error logs go to Log.
			/// </summary>
			public static string ficConvEhpaGenere = Paprica.Metier.RepAppli.Ehpa + @"conv.ehpa.txt";
			public static string ficConvEhpaImportGenere = Paprica.Metier.RepAppli.Ehpa + @"conv.ehpa.import.txt";
			public static string nomFicConvEhpaImportGenere = @"conv.ehpa.import.txt";
			public static string nomFicConvEhpaGenere = @"conv.ehpa.txt";
			public static string ficConvEhpaATransmettre = Paprica.Metier.RepAppli.Ehpa + @"conv.ehpa.epmsi.txt";
		}
		#endregion

		#region Extensions

		public class Extensions
		{
			public Extensions()
			{}

			/// <summary>
			/// These are suffixes appended after a treatment name; GenererZip adds WksSauvOut +
			/// Moteur.RacineNomTraitement + ficConvEhpaEPmsi to the export zip.
			/// </summary>
			public static string ficConvEHPASauvOut = ".conv.ehpa";
			public static string ficConvEhpaEPmsi = ".ehpa";
			public static string ficLogEHPAJoursSuppr = ".ehpa.jours.suppr.csv";

			public static string ficRPSSEntree = ".rpss.txt";
			public static string ficRPSSEntreeIni = ".rpss.ini.txt";
			public static string ficAnoHospEntree = ".anohosp.txt";
			public static string ficHospPsmiEntree = ".hosppmsi.txt";
			public static string ficMedEntree = ".med.txt";




		}
		#endregion

		#region Journalisation
		public class Log
		{
			public Log()
			{}

			public static string ficLog = RepAppli.Log + @"etape1.log";
			public static string ficLogJourneesEHPAErreur = RepAppli.Log + @"ehpa.jours.suppr.csv";

		}
		#endregion
	}
}
