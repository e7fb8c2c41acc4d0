/*
 * Runs a staged import of a fixed-column text file into a database, showing a message box and
 * returning false at the first stage that fails. RunPreImportChecks sets the order:
 * ParseAndWriteControlReport converts and normalises the source, parses it into
 * MoteurPrive.ColListRSF and writes a control report, two external checks follow, ReformatRsfData
 * rewrites a work file into one prefixed line per record, and ImportRsfToDatabase converts that
 * output to CSV through a native library and loads it with SQL statements. The stages pass data
 * through files and static fields on MoteurPrive, Moteur and RepAppli rather than parameters.
 * Messages, file names and SQL statements come from TextLookup by numeric key.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;
using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace RsfImport
{
	internal class RsfImporter
	{
		private string statusText;

		/// <summary>
		/// Database access object created anew by each ImportRsfToDatabase call from
		/// Moteur.ChaineProviderBddPaprica; being static, it is shared by all callers.
		/// </summary>
		private static QUATEVIA.API.PP.UTILS.BD.AccesBD ad;

		/// <summary>
		/// Native entry point any2csvcpt from the any2csv library, called with cdecl and ANSI
		/// strings; ImportRsfToDatabase treats a return of 0 as success.
		/// </summary>
		[DllImport("any2csv", EntryPoint="any2csvcpt", CallingConvention=CallingConvention.Cdecl)]
		private extern static int ConvertToCsv([MarshalAs(UnmanagedType.LPStr)] string sourceFile, [MarshalAs(UnmanagedType.LPStr)] string option, [MarshalAs(UnmanagedType.LPStr)] string targetDirectory, [MarshalAs(UnmanagedType.LPStr)] string formatFile);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RsfImporter()
		{
			Initializer.Instance.EnsureInitialized();
			statusText = String.Empty;
		}

		/// <summary>
		/// Stops at the first stage returning false. Any exception that escapes a stage is shown in
		/// an information box together with its Message and becomes false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool RunPreImportChecks()
		{
			string error;
			try
			{
				if (!ParseAndWriteControlReport())
				{
					return false;
				}
				if (!EnvironmentChecks.Guard.Verify())
				{
					return false;
				}
				if (!DependencyChecks.Checker.Check())
				{
					return false;
				}
				// ReformatRsfData returns nothing, so only an exception from it, such as a missing
				// input file or a too-short header line, stops the chain here.
				ReformatRsfData();
				if (!ImportRsfToDatabase())
				{
					return false;
				}
				return true;
			}
			catch (Exception exception)
			{
				error = TextLookup.Lookup(13656);
				error = string.Concat(error, Environment.NewLine, Environment.NewLine);
				error += exception.Message;
				MessageBox.Show(error, TextLookup.Lookup(13774), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
		}

		/// <summary>
		/// Converts MoteurPrive.FicRSFIni through Any2ansi into a work-directory file, logging to
		/// MoteurPrive.FichierRSFFiltreLog, then normalises that file into
		/// MoteurPrive.FichierRSFFiltre. The counters come back by ref and decide the result below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool FilterRsfFile()
		{
			long num = (long)0;
			long num1 = (long)0;
			long num2 = (long)0;
			int num3 = 0;
			int num4 = 0;
			QUATEVIA.API.PP.UTILS.Any2ansi any2ansi = new QUATEVIA.API.PP.UTILS.Any2ansi();
			num3 = 80;
			num4 = 300;
			string message;
			string str;
			try
			{
				str = string.Concat(RepAppli.Wks, TextLookup.Lookup(13842));
				any2ansi.any2ansi(MoteurPrive.FicRSFIni, str, MoteurPrive.FichierRSFFiltreLog, true, num3, num4, ref num, ref num1, ref num2);
				Util.MiseEnNormalisationRSF(str, MoteurPrive.FichierRSFFiltre);
			}
			catch (Exception exception)
			{
				message = TextLookup.Lookup(13868);
				message = string.Concat(message, Environment.NewLine, Environment.NewLine, exception.Message);
				MessageBox.Show(message, TextLookup.Lookup(13954), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			// Refuses the result when num is 0 or equals num2; for example num = 1200 with num2 =
			// 1200 fails, while num2 = 1199 passes.
			if (num == (long)0 || num == num2)
			{
				message = TextLookup.Lookup(14020);
				MessageBox.Show(message, TextLookup.Lookup(14132), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Performs the same conversion and normalisation as FilterRsfFile, then reads
		/// MoteurPrive.FichierRSFFiltre in the system default encoding and parses each line through
		/// TypeRSF.ParseLigneRSF. The four counters are captured by the lambda and passed by ref,
		/// so they accumulate over all lines.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ParseAndWriteControlReport()
		{
			int length;
			string numArray;
			long num = (long)0;
			long num1 = (long)0;
			long num2 = (long)0;
			int num3 = 0;
			int num4 = 0;
			QUATEVIA.API.PP.UTILS.Any2ansi any2ansi = new QUATEVIA.API.PP.UTILS.Any2ansi();
			StreamWriter streamWriter = null;
			int nbErrLg = 0;
			int nbErrTypeEnreg = 0;
			int nbErrFINESS = 0;
			int nbLu = 0;
			num3 = 80;
			num4 = 300;
			string str;
			string str1;
			try
			{
				str = string.Concat(RepAppli.Wks, TextLookup.Lookup(14198));
				any2ansi.any2ansi(MoteurPrive.FicRSFIni, str, MoteurPrive.FichierRSFFiltreLog, true, num3, num4, ref num, ref num1, ref num2);
				Util.MiseEnNormalisationRSF(str, MoteurPrive.FichierRSFFiltre);
			}
			catch (Exception exception)
			{
				str1 = TextLookup.Lookup(14224);
				str1 = string.Concat(str1, Environment.NewLine, Environment.NewLine, exception.Message);
				MessageBox.Show(str1, TextLookup.Lookup(14310), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (num == (long)0 || num == num2)
			{
				str1 = TextLookup.Lookup(14376);
				MessageBox.Show(str1, TextLookup.Lookup(14488), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			try
			{
				string[] strArrays = System.IO.File.ReadAllLines(MoteurPrive.FichierRSFFiltre, System.Text.Encoding.Default);
				// OfType<TypeRSF> drops any null results from ParseLigneRSF. ToArray forces the
				// lazy Select to run here, so the counters are complete before they are read
				// below.
				TypeRSF[] array = System.Linq.Enumerable.ToArray<TypeRSF>(System.Linq.Enumerable.OfType<TypeRSF>(System.Linq.Enumerable.Select(strArrays, new Func<string, TypeRSF>(line => TypeRSF.ParseLigneRSF(line, ref nbErrLg, ref nbErrFINESS, ref nbErrTypeEnreg, ref nbLu)))));
				MoteurPrive.ColListRSF = System.Linq.Enumerable.ToList(array);
				// An empty list stops the import with a warning before the report file is opened.
				if (MoteurPrive.ColListRSF.Count == 0)
				{
					numArray = TextLookup.Lookup(14554);
					numArray += TextLookup.Lookup(14704);
					MessageBox.Show(numArray, TextLookup.Lookup(14780), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				// Total errors are the sum of the three error counters; 2 length, 1 record-type
				// and 0 FINESS errors give 3, which a double prints as "3".
				double num5 = (double)(nbErrLg + nbErrTypeEnreg + nbErrFINESS);
				// Overwrites MoteurPrive.FicCtrlPrelRSF in the system default encoding; the
				// finally block closes it even when a write throws.
				streamWriter = new StreamWriter(MoteurPrive.FicCtrlPrelRSF, false, Encoding.Default);
				streamWriter.WriteLine("");
				streamWriter.WriteLine(TextLookup.Lookup(14854));
				streamWriter.WriteLine(TextLookup.Lookup(14978));
				streamWriter.WriteLine(TextLookup.Lookup(15044));
				streamWriter.WriteLine(string.Concat(TextLookup.Lookup(15168), nbLu.ToString()));
				streamWriter.WriteLine(string.Concat(TextLookup.Lookup(15214), num5.ToString()));
				streamWriter.WriteLine("");
				streamWriter.WriteLine(TextLookup.Lookup(15260));
				streamWriter.WriteLine("");
				streamWriter.WriteLine(string.Concat(TextLookup.Lookup(15310), nbErrLg.ToString()));
				streamWriter.WriteLine(string.Concat(TextLookup.Lookup(15374), nbErrTypeEnreg.ToString()));
				streamWriter.WriteLine(string.Concat(TextLookup.Lookup(15438), nbErrFINESS.ToString()));
				streamWriter.WriteLine("");
				// length serves as the success flag: 1 here, 0 in the catch, mapped to the return
				// value at the end.
				length = 1;
			}
			catch (Exception exception1)
			{
				str1 = TextLookup.Lookup(15502);
				str1 = string.Concat(str1, TextLookup.Lookup(15650));
				str1 = string.Concat(str1, Environment.NewLine, Environment.NewLine, exception1.Message);
				MessageBox.Show(str1, TextLookup.Lookup(15708), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				length = 0;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
			}
			return (length == 0 ? false : true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AlwaysSucceed()
		{
			return true;
		}

		/// <summary>
		/// Groups the lines of a work-directory file into records. A line whose upper-cased first
		/// character matches key 15834 starts a record; lines matching keys 15852 or 15858 set the
		/// flag for the current record; all other lines are skipped. Each record becomes one line
		/// of MoteurPrive.FicDonneesRSF, written when the next header arrives, or after the loop
		/// for the last one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ReformatRsfData()
		{
			string str = string.Empty;
			string str1 = string.Empty;
			string empty;
			bool flag = false;
			double num1 = 0;
			double num2 = 0;
			string str2 = string.Empty;
			string str3 = string.Empty;
			string str4 = string.Empty;
			string str5 = string.Empty;
			string empty1 = string.Empty;
			string hdr = string.Empty;
			// Sets the output path as a side effect; ImportRsfToDatabase converts
			// MoteurPrive.FicDonneesRSF, so this method must run first.
			MoteurPrive.FicDonneesRSF = RepAppli.WksRsf + TextLookup.Lookup(15782);
			StreamReader streamReader = new StreamReader(string.Concat(RepAppli.Wks, TextLookup.Lookup(15814)), Encoding.Default);
			try
			{
				StreamWriter streamWriter = new StreamWriter(MoteurPrive.FicDonneesRSF, false, System.Text.Encoding.Default);
				try
				{
					while (true)
					{
						str = streamReader.ReadLine();
						if (str == null)
						{
							break;
						}
						// num1 is the 1-based number of the line just read, counting skipped lines
						// too.
						num1++;
						// Substring(0, 1) throws on an empty line, which ends the method with an
						// exception.
						str1 = str.Substring(0, 1).ToUpper();
						if (str1 != TextLookup.Lookup(15834))
						{
							if (str1 != TextLookup.Lookup(15852) && str1 != TextLookup.Lookup(15858))
							{
								continue;
							}
							flag = true;
						}
						else
						{
							if (num1 != 1)
							{
								// The marker depends on whether any flag line was seen since the
								// previous header.
								if (!flag)
								{
									empty = TextLookup.Lookup(15846);
								}
								else
								{
									empty = TextLookup.Lookup(15840);
								}
								// Writes the record that began at the previous header line, now
								// that all its continuation lines have been seen. The record's own
								// header line is appended last, so each output line is this prefix
								// followed by the raw header.
								str5 = Convert.ToString(num2).PadLeft(10, ' ') + str2 + str3 + str4 + empty1 + empty + hdr;
								streamWriter.WriteLine(str5);
							}
							// Saves the new record's starting line number and raw text for the
							// flush that follows the next header.
							num2 = num1;
							hdr = str;
							// Columns 20–28 and 48–56 are trimmed and left-padded with zeros to 9
							// characters, so " 12345 " becomes "000012345"; columns 75–82 and
							// 83–90 are copied unchanged. A header shorter than 91 characters
							// throws.
							str2 = str.Substring(20, 9).Trim().PadLeft(9, '0');
							str3 = str.Substring(48, 9).Trim().PadLeft(9, '0');
							str4 = str.Substring(75, 8);
							empty1 = str.Substring(83, 8);
							// Reset so that later flag lines count only toward this new record.
							flag = false;
						}
					}
					// Flushes the last record with its own pair of marker keys; an empty file
					// still produces one line with num2 = 0 and empty fields.
					if (!flag)
					{
						empty = TextLookup.Lookup(15870);
					}
					else
					{
						empty = TextLookup.Lookup(15864);
					}
					// The line number is right-aligned in 10 characters, so 37 becomes eight
					// spaces followed by "37".
					str5 = Convert.ToString(num2).PadLeft(10, ' ') + str2 + str3 + str4 + empty1 + empty + hdr;
					streamWriter.WriteLine(str5);
				}
				finally
				{
					((IDisposable)streamWriter).Dispose();
				}
			}
			finally
			{
				((IDisposable)streamReader).Dispose();
			}
		}

		/// <summary>
		/// Converts MoteurPrive.FicDonneesRSF to CSV in the work directory using the format file
		/// under RepAppli.Fmt, runs three statements, imports the CSV, then runs an assembled
		/// statement and six more. Returns true only when the import call succeeds; an import
		/// failure or any exception shows a warning and returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ImportRsfToDatabase()
		{

			try
			{
				ad = new QUATEVIA.API.PP.UTILS.BD.AccesBD(Moteur.ChaineProviderBddPaprica);
				// Moteur.FichierFmtRSF is static, so other code sees this path after the call.
				Moteur.FichierFmtRSF = string.Concat(RepAppli.Fmt, TextLookup.Lookup(15876));
				string wks = string.Concat(RepAppli.Wks, TextLookup.Lookup(15904));
				// If the format file is missing or the conversion returns nonzero, nothing is
				// loaded and the method returns false.
				if (System.IO.File.Exists(Moteur.FichierFmtRSF) && ConvertToCsv(MoteurPrive.FicDonneesRSF, TextLookup.Lookup(15936), RepAppli.Wks, Moteur.FichierFmtRSF) == 0)
				{
					// Run in order before the import; their results are not checked, so only an
					// exception from doREQ_ACT stops the method.
					ad.doREQ_ACT(TextLookup.Lookup(15968));
					ad.doREQ_ACT(TextLookup.Lookup(16008));
					ad.doREQ_ACT(TextLookup.Lookup(16040));
					// A false result from ImporterFichier skips every later statement and shows a
					// warning instead.
					if (ad.ImporterFichier(wks, TextLookup.Lookup(16322), 1))
					{
						// One statement is assembled from seven fragments and run as a single
						// doREQ_ACT call.
						string value = TextLookup.Lookup(16340);
						value += TextLookup.Lookup(16376);
						value += TextLookup.Lookup(16506);
						value += TextLookup.Lookup(16592);
						value += TextLookup.Lookup(16720);
						value += TextLookup.Lookup(16848);
						value += TextLookup.Lookup(16870);
						ad.doREQ_ACT(value);
						ad.doREQ_ACT(TextLookup.Lookup(16898));
						ad.doREQ_ACT(TextLookup.Lookup(17024));
						ad.doREQ_ACT(TextLookup.Lookup(17150));
						ad.doREQ_ACT(TextLookup.Lookup(17268));
						ad.doREQ_ACT(TextLookup.Lookup(17388));
						ad.doREQ_ACT(TextLookup.Lookup(17510));

						return true;
					}
					string str1 = TextLookup.Lookup(17632);
					str1 = string.Concat(str1, Environment.NewLine);
					str1 = string.Concat(str1, TextLookup.Lookup(17798));
					MessageBox.Show(str1, TextLookup.Lookup(17964), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				return false;
			}
			catch (Exception exception)
			{
				string message = TextLookup.Lookup(18036);
				message += TextLookup.Lookup(18252);
				message = string.Concat(message, Environment.NewLine, Environment.NewLine, exception.Message);
				MessageBox.Show(message, TextLookup.Lookup(18310), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
		}
	}
}
