/*
 * Backs up a processing run in four stages. Two work folders are created or cleared, input files
 * are copied into the "in" folder and result files into the "out" folder, each folder is zipped
 * into the backup directory, and a signature text file is written from the files of both folders.
 * SauvegardeFichiersTraitement fixes that order. The stages pass data only through the folders on
 * disk and static values on Moteur, such as the backup name set while zipping and written later
 * into the signature. Most helpers take and return object and cast inside, so a wrong argument
 * type fails only at run time with InvalidCastException.
 */
using System;
using System.IO;
using System.Windows.Forms;

public class Sauvegarde
{
	/// <summary>
	/// Each stage depends on the one before it: the folders must exist before files are copied into
	/// them, and zipping sets the backup name that the signature writes. Returns false when zipping
	/// fails and otherwise the signature's result. An exception from any earlier stage, such as
	/// File.Copy on a missing source, is caught here, shown in a message box, and turned into
	/// false.
	/// </summary>
	public static bool SauvegardeFichiersTraitement()
	{
		bool resultat;
		try
		{
			RunPrepareWorkFolders();
			RunCopyRsfFiles();
			RunCollectRapssFiles();
			RunCopyConvEhpaFiles();
			if (RunCreateZipBackup())
			{
				// The file lists are read after zipping, so they hold exactly what was copied into
				// each folder. Directory.GetFiles gives full paths, which the signature step later
				// splits on backslashes.
				resultat = WriteSignatureFile(GetFilesInFolder(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn), GetFilesInFolder(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut));
			}
			else
			{
				resultat = false;
			}
		}
		catch (Exception)
		{
			// This broad catch also covers failures that occur before the zip or signature steps
			// reach their own handlers.
			ShowMessage(StringDecoder.ac("RQByAHIAZQB1AHIAIABkAGUAIABmAGkAbgAgAGQAZQAgAHQAcgBhAGkAdABlAG0AZQBuAHQAIAA6ACAAbABhACAAYwByAOkAYQB0AGkAbwBuACAAZABlACAAbABhACAAcwBhAHUAdgBlAGcAYQByAGQAZQAgAG8AdQAgAGwAZQAgAGMAYQBsAGMAdQBsACAAZABlACAAbABhACAAcwBpAGcAbgBhAHQAdQByAGUAIABEAGEAdABpAG0AIABuACcAbwBuAHQAIABwAGEAcwAgAHAAdQAgAOoAdAByAGUAIABlAGYAZgBlAGMAdAB1AOkAcwAuACAAVgBlAHUAaQBsAGwAZQB6ACAAZQBzAHMAYQB5AGUAcgAgAGQAZQAgAHIAZQBsAGEAbgBjAGUAcgAgAGwAZQAgAHQAcgBhAGkAdABlAG0AZQBuAHQA"), StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABTAGEAdQB2AGUAZwBhAHIAZABlACAAZABlACAAZgBpAG4AIABkAGUAIAB0AHIAYQBpAHQAZQBtAGUAbgB0AA=="), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			resultat = false;
		}
		return resultat;
	}

	/// <summary>
	/// Copies the engine's result files into the out folder under their own names. The RAPSS file
	/// is replaced first, and only then is its path added, so the copy picks up the renamed
	/// content.
	/// </summary>
	private static void CollectRapssFiles()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add((string)GetTraFileName());
		// File.Delete does not throw when the file is absent, so the rename proceeds whether or
		// not an earlier RAPSS file is there.
		DeleteFile(GetRapssFileName());
		RenameFile(GetRapssDefFileName(), GetRapssFileName());
		list.Add((string)GetRapssFileName());
		list.Add((string)GetStaFileName());
		list.Add((string)GetLegFileName());
		list.Add((string)GetLegLogFileName());
		list.Add((string)GetAnoFileName());
		list.Add((string)GetAnoErrorFileName());
		list.Add((string)GetDiffFileName());
		list.Add((string)GetLogFileName());
		list.Add((string)GetAnoLogFileName());
		list.Add((string)GetBlockingErrorFileName());
		list.Add((string)GetNonBlockingErrorFileName());
		list.Add((string)GetRsfaFileName());
		list.Add((string)GetCtlfExportFileName());
		list.Add((string)GetCtrlPrelRsfFileName());
		list.Add((string)GetConsignesFileName());
		list.Add((string)GetCtlfUtilFileName());

		foreach (string fichier in list)
		{
			// Null or empty names are skipped, so the copy helper is never called with them.
			if (IsEmptyPath(fichier))
			{
				continue;
			}
			// Only the bare file name is kept. For example, "C:\run\x.log" becomes WksSauvOut +
			// "x.log". Because CombinePaths adds no separator, the file lands inside the folder
			// only if WksSauvOut ends with one.
			string nomFichier = (string)GetFileNameOnly(fichier);
			string destination = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut, nomFichier);
			CopyFile(fichier, destination);
		}
	}

	/// <summary>
	/// Copies the EHPA conversion files, each under its own condition. The generated file goes to
	/// the in folder, and the file to transmit goes to the out folder under a name made of the root
	/// name and an extension constant. The import file goes to the in folder, and the days-removed
	/// log goes to the out folder.
	/// </summary>
	private static void CopyConvEhpaFiles()
	{
		string destination;
		if (ShouldSendConvEhpaToPmsi())
		{
			destination = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn, Quatevia.Pmsi.Paprica.Metier.FicAppli.ConvEHPA.nomFicConvEhpaGenere);
			CopyFile(Quatevia.Pmsi.Paprica.Metier.FicAppli.ConvEHPA.ficConvEhpaGenere, destination);
			// The target name is the root name followed directly by the extension constant. A root
			// R and a suffix S give "RS".
			string nomFicEPmsi = (string)CombinePaths(GetProcessingRootName(), Quatevia.Pmsi.Paprica.Metier.FicAppli.Extensions.ficConvEhpaEPmsi);
			destination = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut, nomFicEPmsi);
			CopyFile(Quatevia.Pmsi.Paprica.Metier.FicAppli.ConvEHPA.ficConvEhpaATransmettre, destination);
		}
		if (ShouldSaveConvEhpaImport())
		{
			string destinationImport = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn, Quatevia.Pmsi.Paprica.Metier.FicAppli.ConvEHPA.nomFicConvEhpaImportGenere);
			CopyFile(Quatevia.Pmsi.Paprica.Metier.FicAppli.ConvEHPA.ficConvEhpaImportGenere, destinationImport);
		}
		// The days-removed log depends only on the file existing, while the two blocks above
		// depend only on their Moteur flags.
		if (UtilFileExists(GetEhpaDaysRemovedFileName()))
		{
			string nomFicJoursSuppr = (string)CombinePaths(GetProcessingRootName(), Quatevia.Pmsi.Paprica.Metier.FicAppli.Extensions.ficLogEHPAJoursSuppr);
			string destinationJoursSuppr = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut, nomFicJoursSuppr);
			CopyFile(GetEhpaDaysRemovedFileName(), destinationJoursSuppr);
		}
	}

	/// <summary>
	/// Creates each work folder when it is missing and otherwise clears it with SupprimeFichiers.
	/// The other stages call File.Copy without overwrite, so a file left over from an earlier run
	/// would make that copy throw.
	/// </summary>
	private static void PrepareWorkFolders()
	{
		if (!FolderExists(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn))
		{
			CreateFolder(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn);
		}
		else
		{
			DeleteFiles(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn);
		}
		if (FolderExists(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut))
		{
			DeleteFiles(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut);
		}
		else
		{
			CreateFolder(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut);
		}
	}

	/// <summary>
	/// Copies the initial and final RPSS and RSF files into the in folder, each renamed to the root
	/// name plus a fixed suffix. File.Copy is called without overwrite, so an existing target or a
	/// missing source throws, and the top-level catch handles it.
	/// </summary>
	private static void CopyRsfFiles()
	{
		// racine is a path prefix, not a folder: the in folder immediately followed by the root
		// name, to which each suffix is appended.
		string racine = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn, GetProcessingRootName());
		CopyFileTo(GetRpssFileName(), CombinePaths(racine, Quatevia.Pmsi.Paprica.Metier.FicAppli.Extensions.ficRPSSEntreeIni));
		CopyFileTo(GetRpssFinalFileName(), CombinePaths(racine, Quatevia.Pmsi.Paprica.Metier.FicAppli.Extensions.ficRPSSEntree));
		CopyFileTo(GetRsfIniFileName(), CombinePaths(racine, Quatevia.Pmsi.Paprica.Metier.FicAppli.Extensions.ficRSFEntreeIni));
		CopyFileTo(GetRsfFinalFileName(), CombinePaths(racine, Quatevia.Pmsi.Paprica.Metier.FicAppli.Extensions.ficRSFFinal));
	}

	/// <summary>
	/// Zips the in folder and the out folder into two archives in the Sauvegarde directory, using a
	/// separate zip object for each.
	/// </summary>
	public static bool CreerZipSauvegardeInOut()
	{
		bool resultat;
		try
		{
			// The backup name is the root name, a decoded string and the processing timestamp
			// joined together. It is stored on Moteur because the signature file writes it later.
			SetBackupFileName(ConcatThreeParts(GetProcessingRootName(), StringDecoder.ac("LgA="), GetTimestampString()));
			string nomZipIn = (string)CombinePaths(GetBackupFileName(), StringDecoder.ac(""));
			string nomZipOut = (string)CombinePaths(GetBackupFileName(), StringDecoder.ac(""));

			// Each zip object needs both its source folder and its archive path set before
			// ZipFolder is called.
			QUATEVIA.API.PP.Commun.Utils.QuateviaZipNetLib quateviaZipNetLib = new QUATEVIA.API.PP.Commun.Utils.QuateviaZipNetLib();
			SetFolderToZip(quateviaZipNetLib, Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvIn);
			// The archive path is the Sauvegarde directory, a decoded string and the archive name,
			// concatenated with no separator added.
			SetZipFileName(quateviaZipNetLib, ConcatThreeParts(Quatevia.Pmsi.Paprica.Metier.RepAppli.Sauvegarde, StringDecoder.ac("XAA="), nomZipIn));
			ZipFolderNow(quateviaZipNetLib);

			QUATEVIA.API.PP.Commun.Utils.QuateviaZipNetLib quateviaZipNetLib2 = new QUATEVIA.API.PP.Commun.Utils.QuateviaZipNetLib();
			SetFolderToZip(quateviaZipNetLib2, Quatevia.Pmsi.Paprica.Metier.RepAppli.WksSauvOut);
			SetZipFileName(quateviaZipNetLib2, ConcatThreeParts(Quatevia.Pmsi.Paprica.Metier.RepAppli.Sauvegarde, StringDecoder.ac("XAA="), nomZipOut));
			ZipFolderNow(quateviaZipNetLib2);

			// The result is true only if both ZipFolder calls returned without throwing.
			resultat = true;
		}
		catch (Exception ex)
		{
			// The message is a fixed text followed by the exception's message. Returning false
			// makes the caller skip the signature.
			ShowMessage(CombinePaths(StringDecoder.ac("TABhACAAcwBhAHUAdgBlAGcAYQByAGQAZQAgAG4AJwBhACAAcABhAHMAIABwAHUAIADqAHQAcgBlACAAZQBmAGYAZQBjAHQAdQDpAGUAIAA6ACAAbABlACAAdAByAGEAaQB0AGUAbQBlAG4AdAAgAG4AZQAgAHAAZQB1AHQAIABwAGEAcwAgAHMAZQAgAHAAbwB1AHIAcwB1AGkAdgByAGUALgAgAFYAZQB1AGkAbABsAGUAegAgAHIAZQBsAGEAbgBjAGUAcgAgAGwAZQAgAHQAcgBhAGkAdABlAG0AZQBuAHQALgAgAEwAJwBlAHIAcgBlAHUAcgAgAGUAcwB0ACAAbABhACAAcwB1AGkAdgBhAG4AdABlACAAOgAgAA=="), GetExceptionMessage(ex)), StringDecoder.ac("UwBhAHUAdgBlAGcAYQByAGQAZQAgAC0AIABDAHIA6QBhAHQAaQBvAG4AIABkAGUAcwAgAGYAaQBjAGgAaQBlAHIAcwAgAGQAZQAgAHMAYQB1AHYAZQBnAGEAcgBkAGUA"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			resultat = false;
		}
		return resultat;
	}

	/// <summary>
	/// Copies every file from both folders into a temporary folder under Wks, flat by name,
	/// skipping some name endings. It then sorts the copies, computes a version string over them
	/// with ControlIntegrite.CalculVersion, and writes one value per line: that string, the
	/// CalcCtlCNAM value, EntierNbNumAnoDistincts, the backup name and three RPSS counters. The
	/// temporary folder is cleaned in finally.
	/// </summary>
	public static bool CreerFichierSignatureDatim(string[] sZipSauvIn, string[] sZipSauvOut)
	{
		System.Collections.ArrayList arrayList;
		string repertoireTemp;
		string fichierSignature;
		StreamWriter streamWriter;
		string[] fichiersTemp;
		bool resultat;

		// Clearing the signature first means it stays empty if the computation fails, instead of
		// keeping an earlier run's value.
		SetSignatureString(string.Empty);
		arrayList = new System.Collections.ArrayList();
		repertoireTemp = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.Wks, StringDecoder.ac(""));
		fichierSignature = (string)CombinePaths(Quatevia.Pmsi.Paprica.Metier.RepAppli.Wks, StringDecoder.ac(""));
		// With append set to false, an existing file at this path is overwritten.
		streamWriter = new StreamWriter(fichierSignature, false, (System.Text.Encoding)GetDefaultEncoding());
		AddAllToList(arrayList, sZipSauvIn);
		AddAllToList(arrayList, sZipSauvOut);
		if (!FolderExists(repertoireTemp))
		{
			CreateFolder(repertoireTemp);
		}

		// Files with the same name in both folders collapse to one temporary copy. The out
		// folder's entries were added after the in folder's, so its file replaces the earlier
		// copy.
		for (int i = 0; i < GetListCount(arrayList); i++)
		{
			// The name is the text after the last backslash, which works because GetFiles returns
			// full paths.
			string[] elements = (string[])SplitString(GetListItem(arrayList, i).ToString(), new char[] { '\\' });
			string nomFichier = elements[elements.Length - 1];
			// EndsWith with no comparison argument is case-sensitive and culture-sensitive.
			if (EndsWithText(nomFichier, StringDecoder.ac("LgBlAHIAcgAuAHQAeAB0AA==")))
			{
				continue;
			}
			if (EndsWithText(nomFichier, StringDecoder.ac("")))
			{
				continue;
			}
			if (EndsWithText(nomFichier, StringDecoder.ac("")))
			{
				continue;
			}
			// The delete is needed because CopyFileTo uses File.Copy, which throws when the target
			// already exists.
			if (FileExists(ConcatThreeParts(repertoireTemp, StringDecoder.ac("XAA="), nomFichier)))
			{
				DeleteFile(ConcatThreeParts(repertoireTemp, StringDecoder.ac("XAA="), nomFichier));
			}
			CopyFileTo(GetListItem(arrayList, i).ToString(), ConcatThreeParts(repertoireTemp, StringDecoder.ac("XAA="), nomFichier));
		}

		// Sorting gives CalculVersion the same order on every run, because Directory.GetFiles does
		// not guarantee an order.
		fichiersTemp = (string[])GetFilesInFolder(repertoireTemp);
		SortArray(fichiersTemp);
		try
		{
			// The first two lines are the version string and the CNAM control value, followed by
			// the count, the backup name and the counter lines, in that order.
			SetSignatureString(ComputeVersion(fichiersTemp));
			string ctlCnam = (string)ComputeCtlCnam();
			WriteLineText(streamWriter, GetSignatureString());
			WriteLineText(streamWriter, ctlCnam);
			WriteLineInt(streamWriter, GetDistinctAnoNumCount());
			WriteLineText(streamWriter, CombinePaths(StringDecoder.ac(""), GetBackupFileName()));
			long nbErrFormat = GetRpssErrFormatCount();
			// Each counter line is a decoded label followed by the number, so a count of 12 gives
			// the label then "12".
			WriteLineText(streamWriter, CombinePaths(StringDecoder.ac("TgBCAF8AUgBQAFMAUwBfAEUAUgBSAEYATwBSAE0AQQBUADsA"), nbErrFormat.ToString()));
			long nbHorsPeriode = GetRpssErrOutOfPeriodCount();
			WriteLineText(streamWriter, CombinePaths(StringDecoder.ac("TgBCAF8AUgBQAFMAUwBfAEgATwBSAFMAUABFAFIASQBPAEQARQA7AA=="), nbHorsPeriode.ToString()));
			long nbSansRsf = GetRpssWithoutRsfCount();
			WriteLineText(streamWriter, CombinePaths(StringDecoder.ac("TgBCAF8AUgBQAFMAUwBfAEYAQQBDAFQAXwBTAEEATgBTAEYAQQBDAFQAVQBSAEUAOwA="), nbSansRsf.ToString()));
			// The folder is cleared on success here, and finally also deletes any matching files
			// that remain on either path.
			DeleteFiles(repertoireTemp);
			resultat = true;
		}
		catch (Exception ex)
		{
			ShowMessage(ConcatThreeParts(StringDecoder.ac("UAByAG8AYgBsAOgAbQBlACAAZABhAG4AcwAgAGwAZQAgAGMAYQBsAGMAdQBsACAAZABlACAAbABhACAAcwBpAGcAbgBhAHQAdQByAGUAIABEAGEAdABpAG0A"), GetNewLine(), GetExceptionMessage(ex)), StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAHIA6QBhAHQAaQBvAG4AIABkAGUAIABsAGEAIABzAGkAZwBuAGEAdAB1AHIAZQAgAEQAYQB0AGkAbQA="), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			resultat = false;
		}
		finally
		{
			// Closing in finally flushes and releases the file even when the computation threw.
			CloseWriter(streamWriter);
			DirectoryInfo directoryInfo = new DirectoryInfo(repertoireTemp);
			FileInfo[] fichiers = (FileInfo[])GetFilesMatching(directoryInfo, StringDecoder.ac("KgAuACoA"));
			foreach (FileInfo fichier in fichiers)
			{
				DeleteFileInfo(fichier);
			}
			// Directory.Delete without the recursive flag throws if the folder still holds
			// anything. An exception here leaves finally and replaces the method's result.
			DeleteFolder(repertoireTemp);
		}
		return resultat;
	}

	/// <summary>
	/// The Run wrappers only forward to the private stage methods so that they can be called from
	/// inside the assembly.
	/// </summary>
	internal static void RunPrepareWorkFolders()
	{
		PrepareWorkFolders();
	}

	internal static void RunCopyRsfFiles()
	{
		CopyRsfFiles();
	}

	internal static void RunCollectRapssFiles()
	{
		CollectRapssFiles();
	}

	internal static void RunCopyConvEhpaFiles()
	{
		CopyConvEhpaFiles();
	}

	internal static bool RunCreateZipBackup()
	{
		return CreerZipSauvegardeInOut();
	}

	/// <summary>
	/// Returns full paths of files in the top folder only, in no guaranteed order.
	/// </summary>
	internal static object GetFilesInFolder(object chemin)
	{
		return Directory.GetFiles((string)chemin);
	}

	internal static bool WriteSignatureFile(object zipSauvIn, object zipSauvOut)
	{
		return CreerFichierSignatureDatim((string[])zipSauvIn, (string[])zipSauvOut);
	}

	internal static DialogResult ShowMessage(object texte, object titre, MessageBoxButtons boutons, MessageBoxIcon icone)
	{
		return MessageBox.Show((string)texte, (string)titre, boutons, icone);
	}

	internal static object GetTraFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierTRA;
	}

	internal static object GetRapssFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierRAPSS;
	}

	internal static void DeleteFile(object chemin)
	{
		File.Delete((string)chemin);
	}

	internal static object GetRapssDefFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierRAPSSDef;
	}

	/// <summary>
	/// The rename result is returned, but CollectRapssFiles ignores it.
	/// </summary>
	internal static bool RenameFile(object source, object destination)
	{
		return Quatevia.Pmsi.Paprica.Metier.Utilite.Util.Rename((string)source, (string)destination);
	}

	internal static object GetStaFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierSTA;
	}

	internal static object GetLegFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierLEG;
	}

	internal static object GetLegLogFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierLogLEG;
	}

	internal static object GetAnoFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierAno;
	}

	internal static object GetAnoErrorFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierErrAno;
	}

	internal static object GetDiffFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierDiff;
	}

	internal static object GetLogFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierLog;
	}

	internal static object GetAnoLogFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierLogAno;
	}

	internal static object GetBlockingErrorFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierErrBloq;
	}

	internal static object GetNonBlockingErrorFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierErrNonBloq;
	}

	internal static object GetRsfaFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierRSFA;
	}

	internal static object GetCtlfExportFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicCTLFExport;
	}

	internal static object GetCtrlPrelRsfFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicCtrlPrelRSF;
	}

	internal static object GetConsignesFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicConsignes;
	}

	internal static object GetCtlfUtilFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicCTLFUtil;
	}

	internal static bool IsEmptyPath(object chemin)
	{
		return string.IsNullOrEmpty((string)chemin);
	}

	internal static object GetFileNameOnly(object chemin)
	{
		return Path.GetFileName((string)chemin);
	}

	/// <summary>
	/// Despite its name, this is plain concatenation with no separator: "C:\out\" and "a.txt" give
	/// "C:\out\a.txt", while "C:\out" gives "C:\outa.txt".
	/// </summary>
	internal static object CombinePaths(object debut, object fin)
	{
		return string.Concat((string)debut, (string)fin);
	}

	/// <summary>
	/// Callers ignore the bool from Util.CopieFichier. CopyFileTo, by contrast, throws on failure.
	/// </summary>
	internal static bool CopyFile(object source, object destination)
	{
		return Quatevia.Pmsi.Paprica.Metier.Utilite.Util.CopieFichier((string)source, (string)destination);
	}

	internal static bool ShouldSendConvEhpaToPmsi()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.EnvoyerFicConvEHPAePmsi;
	}

	internal static object GetProcessingRootName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineRacineNomTraitement;
	}

	internal static bool ShouldSaveConvEhpaImport()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.BooleenSauvegarderFicConvEHPAImport;
	}

	internal static object GetEhpaDaysRemovedFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierEHPAJoursSuppr;
	}

	internal static bool UtilFileExists(object chemin)
	{
		return Quatevia.Pmsi.Paprica.Metier.Utilite.Util.ExisteFichier((string)chemin);
	}

	internal static bool FolderExists(object chemin)
	{
		return Directory.Exists((string)chemin);
	}

	internal static object CreateFolder(object chemin)
	{
		return Directory.CreateDirectory((string)chemin);
	}

	internal static void DeleteFiles(object chemin)
	{
		Quatevia.Pmsi.Paprica.Metier.Utilite.Util.SupprimeFichiers((string)chemin);
	}

	internal static object GetRpssFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierRPSS;
	}

	/// <summary>
	/// Throws if the destination exists, because File.Copy is called without the overwrite flag.
	/// </summary>
	internal static void CopyFileTo(object source, object destination)
	{
		File.Copy((string)source, (string)destination);
	}

	internal static object GetRpssFinalFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRPSSFinal;
	}

	internal static object GetRsfIniFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFIni;
	}

	internal static object GetRsfFinalFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinal;
	}

	internal static object GetTimestampString()
	{
		return Quatevia.Pmsi.Paprica.Metier.Utilite.Util.CalculChaineDateHeureTraitement();
	}

	/// <summary>
	/// A null part is treated as empty by string.Concat.
	/// </summary>
	internal static object ConcatThreeParts(object debut, object milieu, object fin)
	{
		return string.Concat((string)debut, (string)milieu, (string)fin);
	}

	/// <summary>
	/// The name is kept on Moteur so the signature step can read it back through GetBackupFileName.
	/// </summary>
	internal static void SetBackupFileName(object nom)
	{
		Quatevia.Pmsi.Paprica.Metier.Moteur.NomFichierSauvegarde = (string)nom;
	}

	internal static object GetBackupFileName()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.NomFichierSauvegarde;
	}

	internal static void SetFolderToZip(object zip, object repertoire)
	{
		((QUATEVIA.API.PP.Commun.Utils.QuateviaZipNetLib)zip).FolderToZip = (string)repertoire;
	}

	internal static void SetZipFileName(object zip, object nomFichier)
	{
		((QUATEVIA.API.PP.Commun.Utils.QuateviaZipNetLib)zip).ZipFileName = (string)nomFichier;
	}

	internal static void ZipFolderNow(object zip)
	{
		((QUATEVIA.API.PP.Commun.Utils.QuateviaZipNetLib)zip).ZipFolder();
	}

	internal static object GetExceptionMessage(object exception)
	{
		return ((Exception)exception).Message;
	}

	/// <summary>
	/// The signature is kept on Moteur and read back by GetSignatureString before it is written.
	/// </summary>
	internal static void SetSignatureString(object signature)
	{
		Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineSignatureDatim = (string)signature;
	}

	internal static object GetDefaultEncoding()
	{
		return System.Text.Encoding.Default;
	}

	/// <summary>
	/// AddRange appends in array order and throws ArgumentNullException on a null array.
	/// </summary>
	internal static void AddAllToList(object liste, object elements)
	{
		((System.Collections.ArrayList)liste).AddRange((System.Collections.ICollection)elements);
	}

	internal static object GetListItem(object liste, int index)
	{
		return ((System.Collections.ArrayList)liste)[index];
	}

	internal static object SplitString(object texte, char[] separateurs)
	{
		return ((string)texte).Split(separateurs);
	}

	internal static bool EndsWithText(object texte, object fin)
	{
		return ((string)texte).EndsWith((string)fin);
	}

	internal static bool FileExists(object chemin)
	{
		return File.Exists((string)chemin);
	}

	internal static int GetListCount(object liste)
	{
		return ((System.Collections.ArrayList)liste).Count;
	}

	/// <summary>
	/// Sorts the array in place with the default string comparer, so the caller's array itself is
	/// reordered.
	/// </summary>
	internal static void SortArray(object tableau)
	{
		Array.Sort<string>((string[])tableau);
	}

	internal static object ComputeVersion(object fichiers)
	{
		return UtilPOP.ControlIntegrite.CalculVersion((string[])fichiers);
	}

	internal static object ComputeCtlCnam()
	{
		return Quatevia.Pmsi.Paprica.Metier.Routines.CalcCtlCNAM();
	}

	internal static object GetSignatureString()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineSignatureDatim;
	}

	internal static void WriteLineText(object writer, object texte)
	{
		((TextWriter)writer).WriteLine((string)texte);
	}

	internal static int GetDistinctAnoNumCount()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.EntierNbNumAnoDistincts;
	}

	internal static void WriteLineInt(object writer, int valeur)
	{
		((TextWriter)writer).WriteLine(valeur);
	}

	internal static long GetRpssErrFormatCount()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.NbRPSSErrFormat;
	}

	internal static long GetRpssErrOutOfPeriodCount()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.NbRPSSErrHorsPeriode;
	}

	internal static long GetRpssWithoutRsfCount()
	{
		return Quatevia.Pmsi.Paprica.Metier.Moteur.NbRPSSSansRSFSejFact;
	}

	internal static object GetNewLine()
	{
		return Environment.NewLine;
	}

	internal static void CloseWriter(object writer)
	{
		((TextWriter)writer).Close();
	}

	internal static object GetFilesMatching(object repertoire, object filtre)
	{
		return ((DirectoryInfo)repertoire).GetFiles((string)filtre);
	}

	/// <summary>
	/// Deletes through FileSystemInfo.Delete on each entry returned by GetFilesMatching.
	/// </summary>
	internal static void DeleteFileInfo(object fichier)
	{
		((FileSystemInfo)fichier).Delete();
	}

	/// <summary>
	/// Non-recursive: removes only an empty folder.
	/// </summary>
	internal static void DeleteFolder(object chemin)
	{
		Directory.Delete((string)chemin);
	}
}
