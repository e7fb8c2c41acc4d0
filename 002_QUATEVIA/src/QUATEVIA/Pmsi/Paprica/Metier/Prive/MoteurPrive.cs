/*
 * Drives one processing run through static state. Initialiser fills a set of static file-path
 * properties by concatenating folders from RepAppli with file names, calls
 * CcamImportHelpers.ImportCcamTables, and only if that succeeds creates fresh RSF and error lists.
 * Lancer then runs its steps in a fixed order: RsfExporter.ExportRsf, CoherSeq.Controler, a copy
 * of the LEG file to its log file, DataExport's ExportRsfFile and ErrorExporter.ExportAll. It
 * reports a status message with the wait cursor before each step and returns false at the first
 * export that fails. Every member is static, so all callers in the process share one set of paths
 * and lists.
 */
using Quatevia.Pmsi.Paprica.Metier.Controle;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	public class MoteurPrive
	{
		/// <summary>
		/// Backing fields are typed object, but in this class they are assigned only through the
		/// typed setters below. The casts in the getters therefore receive either null or the
		/// declared type.
		/// </summary>
		private static object ficRSFIni;
		private static object fichierRSFErr;
		private static object fichierRSFFiltre;
		private static object fichierRSFCtrl;
		private static object ficRSFCtrlTrie;
		private static object fichierRSFFiltreLog;
		private static object fichierRSFFiltreErr;
		private static object ficDonneesRSF;
		private static object ficRPSSTampon;
		private static object ficRPSSFinal;
		private static object ficRSFFinal;
		private static object ficRSFFinalEnrA;
		private static object ficRSFFinalEnrATrie;
		private static object fichierDonneesRPSS;
		private static object ficConsignes;
		private static bool boolImportCCAM;
		private static object colListRSF;
		private static object colListErrRSF;
		private static object colListNumEntNumSeqSej;
		private static object ficRSFIntermediaire;
		private static object ficCtrlPrelRSF;
		private static object ficCTLFExport;
		private static object ficCTLFUtil;

		public static string FicRSFIni
		{
			get { return (string)ficRSFIni; }
			set { ficRSFIni = value; }
		}

		public static string FichierRSFErr
		{
			get { return (string)fichierRSFErr; }
			set { fichierRSFErr = value; }
		}

		public static string FichierRSFFiltre
		{
			get { return (string)fichierRSFFiltre; }
			set { fichierRSFFiltre = value; }
		}

		public static string FichierRSFCtrl
		{
			get { return (string)fichierRSFCtrl; }
			set { fichierRSFCtrl = value; }
		}

		public static string FicRSFCtrlTrie
		{
			get { return (string)ficRSFCtrlTrie; }
			set { ficRSFCtrlTrie = value; }
		}

		public static string FichierRSFFiltreLog
		{
			get { return (string)fichierRSFFiltreLog; }
			set { fichierRSFFiltreLog = value; }
		}

		public static string FichierRSFFiltreErr
		{
			get { return (string)fichierRSFFiltreErr; }
			set { fichierRSFFiltreErr = value; }
		}

		public static string FicDonneesRSF
		{
			get { return (string)ficDonneesRSF; }
			set { ficDonneesRSF = value; }
		}

		public static string FicRPSSTampon
		{
			get { return (string)ficRPSSTampon; }
			set { ficRPSSTampon = value; }
		}

		public static string FicRPSSFinal
		{
			get { return (string)ficRPSSFinal; }
			set { ficRPSSFinal = value; }
		}

		public static string FicRSFFinal
		{
			get { return (string)ficRSFFinal; }
			set { ficRSFFinal = value; }
		}

		public static string FicRSFFinalEnrA
		{
			get { return (string)ficRSFFinalEnrA; }
			set { ficRSFFinalEnrA = value; }
		}

		public static string FicRSFFinalEnrATrie
		{
			get { return (string)ficRSFFinalEnrATrie; }
			set { ficRSFFinalEnrATrie = value; }
		}

		public static string FichierDonneesRPSS
		{
			get { return (string)fichierDonneesRPSS; }
			set { fichierDonneesRPSS = value; }
		}

		public static string FicConsignes
		{
			get { return (string)ficConsignes; }
			set { ficConsignes = value; }
		}

		public static bool BoolImportCCAM
		{
			get { return boolImportCCAM; }
			set { boolImportCCAM = value; }
		}

		public static System.Collections.Generic.List<TypeRSF> ColListRSF
		{
			get { return (System.Collections.Generic.List<TypeRSF>)colListRSF; }
			set { colListRSF = value; }
		}

		public static System.Collections.Generic.List<ErrRSF> ColListErrRSF
		{
			get { return (System.Collections.Generic.List<ErrRSF>)colListErrRSF; }
			set { colListErrRSF = value; }
		}

		/// <summary>
		/// Initialiser does not create this list, so it stays null until a caller assigns it.
		/// </summary>
		public static System.Collections.Generic.List<RSFANumEntNumSeqSej> ColListNumEntNumSeqSej
		{
			get { return (System.Collections.Generic.List<RSFANumEntNumSeqSej>)colListNumEntNumSeqSej; }
			set { colListNumEntNumSeqSej = value; }
		}

		public static string FicRSFIntermediaire
		{
			get { return (string)ficRSFIntermediaire; }
			set { ficRSFIntermediaire = value; }
		}

		public static string FicCtrlPrelRSF
		{
			get { return (string)ficCtrlPrelRSF; }
			set { ficCtrlPrelRSF = value; }
		}

		public static string FicCTLFExport
		{
			get { return (string)ficCTLFExport; }
			set { ficCTLFExport = value; }
		}

		public static string FicCTLFUtil
		{
			get { return (string)ficCTLFUtil; }
			set { ficCTLFUtil = value; }
		}

		/// <summary>
		/// Each export step returns false to stop the run, and the later steps then never execute.
		/// The sequence check and the file copy in between return nothing. Any exception they throw
		/// propagates out of Lancer.
		/// </summary>
		public static bool Lancer()
		{
			// The status is shown before the step it describes, so the message stays visible while
			// the step runs.
			ReportStatus(StringDecoder.ac("QwByAOkAYQB0AGkAbwBuACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAEEATgBPAC4ALgAuAC4A"), GetWaitCursor());
			if (!IsWaitCursorActive())
				return false;

			ReportStatus(StringDecoder.ac("QwBvAG4AdAByAPQAbABlACAAZABlACAAYwBvAGgA6QByAGUAbgBjAGUAIABlAHQAIABkAGUAIABzAOkAcQB1AGUAbgBjAGUAbQBlAG4AdAAgAGQAZQBzACAAUgBQAFMAUwAuAC4ALgAuAA=="), GetWaitCursor());
			RunSequenceCheck();
			// The copy overwrites any existing log file. File.Copy throws if the source path does
			// not exist.
			CopyFile(CombinePaths(GetLegFile(), StringDecoder.ac("")), GetLegLogFile(), true);

			ReportStatus(StringDecoder.ac("QQBuAG8AbgB5AG0AaQBzAGEAdABpAG8AbgAgAGQAZQBzACAAZgBhAGMAdAB1AHIAZQBzAC4ALgAuAC4A"), GetWaitCursor());
			if (!IsMainWaitCursorActive())
				return false;

			ReportStatus(StringDecoder.ac("QwByAOkAYQB0AGkAbwBuACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAEMAVABMAEYALgAuAC4ALgA="), GetWaitCursor());
			// The result of the last export becomes the result of the whole run.
			return IsTableWaitCursorActive();
		}

		/// <summary>
		/// The paths are all set before the import step. A failed import therefore still leaves
		/// them updated, but the lists keep their previous values, which may be null.
		/// </summary>
		public static bool Initialiser()
		{
			SetFilterFile(CombinePaths(RepAppli.Wks, StringDecoder.ac("")));
			SetFilterLogFile(CombinePaths(RepAppli.Wks, StringDecoder.ac("")));
			SetCtrlPrelFile(CombinePaths(RepAppli.Log, StringDecoder.ac("")));
			SetControlFile(CombinePaths(RepAppli.WksRsf, StringDecoder.ac("UgBTAEYAQwB0AHIAbAAuAHQAeAB0AA==")));
			SetInstructionsFile(CombinePathsThree(RepAppli.Wks, GetProcessRootName(), StringDecoder.ac("")));
			SetControlTrieFile(CombinePaths(RepAppli.WksRsf, StringDecoder.ac("ZgBpAGMAUgBTAEYAQwB0AHIAbAB0AHIAaQBlAC4AdAB4AHQA")));
			SetIntermediateFile(CombinePaths(RepAppli.WksRsf, StringDecoder.ac("ZgBpAGMAUgBTAEYASQBuAHQAZQByAG0AZQBkAGkAYQBpAHIAZQAuAHQAeAB0AA==")));
			// The suffix comes from FicAppli.Extensions instead of a literal, so the file name is
			// the process root name followed by that extension.
			SetCtlfExportFile(CombinePathsThree(RepAppli.WksRsf, GetProcessRootName(), FicAppli.Extensions.ficCTLFExport));
			SetCtlfUtilFile(CombinePaths(RepAppli.Log, StringDecoder.ac("")));

			// On failure the status is reported with the default cursor instead of the wait
			// cursor, and the method returns false.
			if (!IsOutputWaitCursorActive())
			{
				ReportStatus(StringDecoder.ac("RQByAHIAZQB1AHIAIABkACcAaQBtAHAAbwByAHQAIABkAGUAIABsAGEAIAB0AGEAYgBsAGUAIABDAEMAQQBNAA=="), GetDefaultCursor());
				return false;
			}

			// New lists replace any from an earlier run, which discards their contents for every
			// caller sharing this static state.
			ColListRSF = new System.Collections.Generic.List<TypeRSF>();
			ColListErrRSF = new System.Collections.Generic.List<ErrRSF>();
			return true;
		}

		internal static object GetWaitCursor()
		{
			return System.Windows.Forms.Cursors.WaitCursor;
		}

		/// <summary>
		/// Both arguments are cast, so passing anything other than a string and a Cursor throws
		/// InvalidCastException.
		/// </summary>
		internal static void ReportStatus(object message, object cursor)
		{
			Suivi.Renseigne((string)message, (System.Windows.Forms.Cursor)cursor);
		}

		internal static bool IsWaitCursorActive()
		{
			return RsfExport.RsfExporter.ExportRsf();
		}

		internal static void RunSequenceCheck()
		{
			Quatevia.Pmsi.Paprica.Metier.Controle.CoherSeq.Controler();
		}

		internal static object GetLegFile()
		{
			return Moteur.FichierLEG;
		}

		/// <summary>
		/// Plain concatenation with no separator added. For example, "C:\\W\\" and "a.txt" give
		/// "C:\\W\\a.txt", but "C:\\W" and "a.txt" give "C:\\Wa.txt". A null part is treated as
		/// empty by string.Concat.
		/// </summary>
		internal static object CombinePaths(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		internal static object GetLegLogFile()
		{
			return Moteur.FichierLogLEG;
		}

		internal static void CopyFile(object source, object destination, bool overwrite)
		{
			System.IO.File.Copy((string)source, (string)destination, overwrite);
		}

		internal static bool IsMainWaitCursorActive()
		{
			return DataExport.RsfExporter.ExportRsfFile();
		}

		internal static bool IsTableWaitCursorActive()
		{
			return ErrorExport.ErrorExporter.ExportAll();
		}

		internal static void SetFilterFile(object value)
		{
			FichierRSFFiltre = (string)value;
		}

		internal static void SetFilterLogFile(object value)
		{
			FichierRSFFiltreLog = (string)value;
		}

		internal static void SetCtrlPrelFile(object value)
		{
			FicCtrlPrelRSF = (string)value;
		}

		internal static void SetControlFile(object value)
		{
			FichierRSFCtrl = (string)value;
		}

		internal static object GetProcessRootName()
		{
			return Moteur.ChaineRacineNomTraitement;
		}

		/// <summary>
		/// Same rule as CombinePaths for three parts. For example, "C:\\W\\", "X" and ".ext" give
		/// "C:\\W\\X.ext".
		/// </summary>
		internal static object CombinePathsThree(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		internal static void SetInstructionsFile(object value)
		{
			FicConsignes = (string)value;
		}

		internal static void SetControlTrieFile(object value)
		{
			FicRSFCtrlTrie = (string)value;
		}

		internal static void SetIntermediateFile(object value)
		{
			FicRSFIntermediaire = (string)value;
		}

		internal static void SetCtlfExportFile(object value)
		{
			FicCTLFExport = (string)value;
		}

		internal static void SetCtlfUtilFile(object value)
		{
			FicCTLFUtil = (string)value;
		}

		/// <summary>
		/// The return value decides whether Initialiser continues to create the lists.
		/// </summary>
		internal static bool IsOutputWaitCursorActive()
		{
			return CcamImport.Helpers.CcamImportHelpers.ImportCcamTables();
		}

		internal static object GetDefaultCursor()
		{
			return System.Windows.Forms.Cursors.Default;
		}
	}
}
