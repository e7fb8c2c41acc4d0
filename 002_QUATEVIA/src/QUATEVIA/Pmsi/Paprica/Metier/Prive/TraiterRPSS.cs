/*
 * Loads two source files into a database for later checks. For each load, the method deletes the
 * previous workspace output, checks that the input file and its format file exist, and calls the
 * native converter to turn the input into a text file in the workspace folder. It then creates a
 * new database access object from the connection string held by Moteur and imports that text file
 * into a table. The RPSS load then runs a fixed sequence of SQL statements on that table. The file
 * paths live in static Moteur properties, the database object lives in one static field replaced
 * on each load, and every failure is reported in a message box and ends in a false return.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using QUATEVIA.API.PP.UTILS.BD;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	public class TraiterRPSS
	{
		/// <summary>
		/// Holds the AccesBD built by the most recent load; each load replaces it. It is typed as
		/// object, so ImportFile and ExecuteRequest cast it back to AccesBD and throw
		/// InvalidCastException if anything else is stored here.
		/// </summary>
		private static object obj_BD;

		/// <summary>
		/// Native converter entry point using the cdecl convention; with no CharSet given, the
		/// strings are marshalled as ANSI. Callers treat a return of 0 as success and any other
		/// value as failure. A missing DLL raises DllNotFoundException at the first call, which the
		/// callers' catch blocks report.
		/// </summary>
		[DllImport("any2csv", EntryPoint = "any2csvcpt", CallingConvention = CallingConvention.Cdecl)]
		private static extern int Any2CsvCpt(string sFicEntree, string sFicSortie, string sRep, string sFicFmt);

		/// <summary>
		/// Every member is static, so an instance carries no state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TraiterRPSS() {}

		// Note: Nous allons utiliser l'objet AccesBD de la bilio PP_API.Utils
		// charger fichier de correspondance RPSS/RSF
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ChargerFicRPSS()
		{
			bool functionReturnValue = false;
			string vFile;
			string vFileLog;
			string vMes;
			string msgErreur;
			try
			{
				// The same encoded name is passed to the converter as its output name, so vFile is
				// the converter's output path and the file imported below.
				vFile = (string)CombinePath(RepAppli.Wks, StringDecoder.ac("cgBwAHMAcwBpAG0AcABvAHIAdAAuAHQAeAB0AA=="));
				vFileLog = (string)CombinePath(RepAppli.Wks, StringDecoder.ac(""));
				// File.Delete does not throw when the file is absent, so a first run with an empty
				// workspace gets past this point.
				DeleteFile(vFile);
				DeleteFile(vFileLog);

				// The input check comes before any database work, so a missing file leaves the
				// database untouched.
				if (!FileExists(GetFilteredRpssFile()))
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAsACAAcABvAHUAcgAgAGwAZQAgAGMAbwBuAHQAcgD0AGwAZQAgAGQAZQBzACAAUgBQAFMAUwAvAFIAUwBGACwAIABuACcAYQAgAHAAYQBzACAAcAB1ACAA6gB0AHIAZQAgAHQAcgBvAHUAdgDpAC4A");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAG8AbgB0AHIA9ABsAGUAIABkAGUAIABwAHIAbwBkAHUAYwB0AGkAbwBuACAAUgBQAFMAUwAgAGUAdAAgAFIAUwBGAA=="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				// The format path is stored in Moteur before its existence is checked, so Moteur
				// keeps this path even when the method returns false below.
				SetRpssFormatFile(CombinePath(RepAppli.Fmt, StringDecoder.ac("aQBuAGYAbwBfAHAAcgBpAHYALgBmAG0AdAA=")));
				if (!FileExists(GetRpssFormatFile()))
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGYAbwByAG0AYQB0ACwAIABwAG8AdQByACAAbABlACAAYwBvAG4AdAByAPQAbABlACAAZABlAHMAIABSAFAAUwBTAC8AUgBTAEYALAAgAG4AJwBlAHgAaQBzAHQAZQAgAHAAYQBzAC4A");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAG8AbgB0AHIA9ABsAGUAIABkAGUAIABwAHIAbwBkAHUAYwB0AGkAbwBuACAAUgBQAFMAUwAgAGUAdAAgAFIAUwBGAA=="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				// The converter takes the output name and the target folder as separate arguments;
				// only a return of 0 lets the import go ahead.
				if (Any2CsvCpt((string)GetFilteredRpssFile(), StringDecoder.ac("cgBwAHMAcwBpAG0AcABvAHIAdAAuAHQAeAB0AA=="), RepAppli.Wks, (string)GetRpssFormatFile()) != 0)
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAsACAAcABvAHUAcgAgAGwAZQAgAGMAbwBuAHQAcgD0AGwAZQAgAGQAZQBzACAAUgBQAFMAUwAvAFIAUwBGACwAIABuACcAYQAgAHAAYQBzACAAcAB1ACAA6gB0AHIAZQAgAGQA6QBjAG8AdQBwAOkAIABwAG8AdQByACAAaQBtAHAAbwByAHQAIABlAG4AIABiAGEAcwBlAC4A");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAG8AbgB0AHIA9ABsAGUAIABkAGUAIABwAHIAbwBkAHUAYwB0AGkAbwBuACAAUgBQAFMAUwAgAGUAdAAgAFIAUwBGAA=="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				// A new AccesBD is built for every call from Moteur.ProviderBddPaprica and
				// overwrites the static field.
				obj_BD = new AccesBD((string)GetConnectionString());
				if (!ImportFile(obj_BD, vFile, StringDecoder.ac("UgBQAFMAUwBJAE0AUABPAFIAVAA="), 1))
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAsACAAcABvAHUAcgAgAGwAZQAgAGMAbwBuAHQAcgD0AGwAZQAgAGQAZQBzACAAUgBQAFMAUwAvAFIAUwBGACwAIABuACcAYQAgAHAAYQBzACAAcAB1ACAA6gB0AHIAZQAgAGkAbQBwAG8AcgB0AOkAIABlAG4AIABiAGEAcwBlAC4A");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAG8AbgB0AHIA9ABsAGUAIABkAGUAIABwAHIAbwBkAHUAYwB0AGkAbwBuACAAUgBQAFMAUwAgAGUAdAAgAFIAUwBGAA=="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				// The results of these thirteen statements are ignored, so a statement that
				// returns false neither stops the sequence nor changes the return value. Only an
				// exception jumps to the catch block, leaving the statements after it unrun.
				ExecuteRequest(obj_BD, StringDecoder.ac("RABSAE8AUAAgAFQAQQBCAEwARQAgAFIAUABTAFMA"));
				ExecuteRequest(obj_BD, StringDecoder.ac("QwBSAEUAQQBUAEUAIABUAEEAQgBMAEUAIABSAFAAUwBTACAAKABDAFAAVABFAE4AUgAgAEkATgBUACwATgBVAE0ARQBOAFQAIABUAEUAWABUACgAOQApACwATgBVAE0ARgBBAEMAVAAgAFQARQBYAFQAKAA5ACkALABOAE8AUwBFAFEAIABUAEUAWABUACgANAApACwARABBAFQARQBFAE4AVAAgAFQARQBYAFQAKAA4ACkALABEAEEAVABFAFMATwBSACAAVABFAFgAVAAoADgAKQAsAFMARQBKAEYAQQBDAFQAIABUAEUAWABUACgAMQApACkA"));
				ExecuteRequest(obj_BD, StringDecoder.ac("SQBOAFMARQBSAFQAIABJAE4AVABPACAAUgBQAFMAUwAgAFMARQBMAEUAQwBUACAAKgAgAEYAUgBPAE0AIABSAFAAUwBTAEkATQBQAE8AUgBUAA=="));
				ExecuteRequest(obj_BD, StringDecoder.ac("QwBSAEUAQQBUAEUAIABJAE4ARABFAFgAIABpAGQAeABOAHUAbQBFAG4AdABSAHAAcwBzACAATwBOACAAUgBQAFMAUwAoAE4AVQBNAEUATgBUACkAIABXAEkAVABIACAASQBHAE4ATwBSAEUAIABOAFUATABMAA=="));
				ExecuteRequest(obj_BD, StringDecoder.ac("QwBSAEUAQQBUAEUAIABJAE4ARABFAFgAIABpAGQAeABOAG8ARgBhAGMAdABSAHAAcwBzACAATwBOACAAUgBQAFMAUwAoAE4AVQBNAEYAQQBDAFQAKQAgAFcASQBUAEgAIABJAEcATgBPAFIARQAgAE4AVQBMAEwA"));
				ExecuteRequest(obj_BD, StringDecoder.ac("QwBSAEUAQQBUAEUAIABJAE4ARABFAFgAIABpAGQAeABOAG8AUwBlAHEAUgBwAHMAcwAgAE8ATgAgAFIAUABTAFMAKABOAE8AUwBFAFEAKQAgAFcASQBUAEgAIABJAEcATgBPAFIARQAgAE4AVQBMAEwA"));
				ExecuteRequest(obj_BD, StringDecoder.ac("QwBSAEUAQQBUAEUAIABJAE4ARABFAFgAIABpAGQAeABEAGEAdABlAEUAbgB0AFIAcABzAHMAIABPAE4AIABSAFAAUwBTACgARABBAFQARQBFAE4AVAApACAAVwBJAFQASAAgAEkARwBOAE8AUgBFACAATgBVAEwATAA="));
				ExecuteRequest(obj_BD, StringDecoder.ac("QwBSAEUAQQBUAEUAIABJAE4ARABFAFgAIABpAGQAeABEAGEAdABlAFMAbwByAFIAcABzAHMAIABPAE4AIABSAFAAUwBTACgARABBAFQARQBTAE8AUgApACAAVwBJAFQASAAgAEkARwBOAE8AUgBFACAATgBVAEwATAA="));
				ExecuteRequest(obj_BD, StringDecoder.ac("QwBSAEUAQQBUAEUAIABJAE4ARABFAFgAIABpAGQAeABTAGUAagBGAGEAYwB0AFIAcABzAHMAIABPAE4AIABSAFAAUwBTACgAUwBFAEoARgBBAEMAVAApACAAVwBJAFQASAAgAEkARwBOAE8AUgBFACAATgBVAEwATAA="));
				ExecuteRequest(obj_BD, StringDecoder.ac("RABFAEwARQBUAEUAIABGAFIATwBNACAAUgBQAFMAUwAgAFcASABFAFIARQAgAE4AVQBNAEUATgBUACAASQBzACAATgB1AGwAbAA="));
				ExecuteRequest(obj_BD, StringDecoder.ac("RABFAEwARQBUAEUAIABGAFIATwBNACAAUgBQAFMAUwAgAFcASABFAFIARQAgAE4AVQBNAEYAQQBDAFQAIABJAHMAIABOAHUAbABsAA=="));
				ExecuteRequest(obj_BD, StringDecoder.ac("RABFAEwARQBUAEUAIABGAFIATwBNACAAUgBQAFMAUwAgAFcASABFAFIARQAgAEQAQQBUAEUARQBOAFQAIABJAHMAIABOAHUAbABsAA=="));
				ExecuteRequest(obj_BD, StringDecoder.ac("RABFAEwARQBUAEUAIABGAFIATwBNACAAUgBQAFMAUwAgAFcASABFAFIARQAgACgAUwBFAEoARgBBAEMAVAA8AD4AJwAxACcAKQAgAEEATgBEACAAKABTAEUASgBGAEEAQwBUADwAPgAnADAAJwApAA=="));
				// Reached only when every step above finished without an early return or
				// exception.
				functionReturnValue = true;
			}
			catch (Exception ex)
			{
				msgErreur = StringDecoder.ac("VQBuAGUAIABlAHIAcgBlAHUAcgAgAHMAJwBlAHMAdAAgAHAAcgBvAGQAdQBpAHQAZQAgAGwAbwByAHMAIABkAHUAIABjAGgAYQByAGcAZQBtAGUAbgB0ACAAZABlAHMAIABkAG8AbgBuAOkAZQBzACAAZABlACAAYwBvAHIAcgBlAHMAcABvAG4AZABhAG4AYwBlACwAIABwAG8AdQByACAAbABlACAAYwBvAG4AdAByAPQAbABlACAAZABlAHMAIABSAFAAUwBTAC8AUgBTAEYALgA=");
				// CombinePath is plain concatenation, so here it simply appends a second sentence
				// to the message.
				msgErreur = (string)CombinePath(msgErreur, StringDecoder.ac("TAAnAGUAcgByAGUAdQByACAAZQBzAHQAIABsAGEAIABzAHUAaQB2AGEAbgB0AGUAIAA6ACAA"));
				// Adds two line breaks and then the exception's Message; the stack trace is not
				// shown.
				msgErreur = (string)ConcatMessage(msgErreur, GetNewLine(), GetNewLine(), GetExceptionMessage(ex));
				ShowMessage(msgErreur, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAG8AbgB0AHIA9ABsAGUAIABkAGUAIABwAHIAbwBkAHUAYwB0AGkAbwBuACAAUgBQAFMAUwAgAGUAdAAgAFIAUwBGAA=="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				functionReturnValue = false;
			}
			return functionReturnValue;
		}

		// charger fichier TRA
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ChargerFicTra()
		{
			bool functionReturnValue = false;
			string vFile;
			string vFileLog;
			string vMes;
			string msgErreur;
			try
			{
				// CombinePath adds no separator, so the leading backslash here is what puts
				// traimport.txt inside the workspace folder.
				vFile = (string)CombinePath(RepAppli.Wks, "\\traimport.txt");
				vFileLog = (string)CombinePath(RepAppli.Wks, StringDecoder.ac("dAByAGEAaQBtAHAAbwByAHQALgBsAG8AZwAuAHQAeAB0AA=="));
				DeleteFile(vFile);
				DeleteFile(vFileLog);

				// Same order as the RPSS load: the input must exist before the format file is
				// checked and before any conversion is attempted.
				if (!FileExists(GetTraFile()))
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAsACAAcABvAHUAcgAgAGwAZQAgAGMAbwBuAHQAcgD0AGwAZQAgAGQAZQBzACAAUgBQAFMAUwAvAFIAUwBGACwAIABuACcAYQAgAHAAYQBzACAAcAB1ACAA6gB0AHIAZQAgAHQAcgBvAHUAdgDpAC4A");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAGgAYQByAGcAZQBtAGUAbgB0ACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQA="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				SetTraFormatFile(CombinePath(RepAppli.Fmt, StringDecoder.ac("")));
				if (!FileExists(GetTraFormatFile()))
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGYAbwByAG0AYQB0ACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAgAG4AJwBlAHgAaQBzAHQAZQAgAHAAYQBzAC4A");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAGgAYQByAGcAZQBtAGUAbgB0ACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQA="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				if (Any2CsvCpt((string)GetTraFile(), StringDecoder.ac(""), RepAppli.Wks, (string)GetTraFormatFile()) != 0)
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAgAG4AJwBhACAAcABhAHMAIABwAHUAIADqAHQAcgBlACAAZADpAGMAbwB1AHAA6QAgAHAAbwB1AHIAIABpAG0AcABvAHIAdAAgAGUAbgAgAGIAYQBzAGUALgA=");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAGgAYQByAGcAZQBtAGUAbgB0ACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQA="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				// Replaces the AccesBD left by any earlier load. Unlike the RPSS load, no SQL
				// statements follow the import.
				obj_BD = new AccesBD((string)GetConnectionString());
				if (!ImportFile(obj_BD, vFile, StringDecoder.ac("VABSAEEA"), 1))
				{
					vMes = StringDecoder.ac("TABlACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAgAG4AJwBhACAAcABhAHMAIABwAHUAIADqAHQAcgBlACAAaQBtAHAAbwByAHQA6QAgAGUAbgAgAGIAYQBzAGUALgA=");
					ShowMessage(vMes, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAGgAYQByAGcAZQBtAGUAbgB0ACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQA="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					functionReturnValue = false;
					return functionReturnValue;
				}

				// Success means the file was converted and imported; nothing else is checked.
				functionReturnValue = true;
			}
			catch (Exception ex)
			{
				msgErreur = StringDecoder.ac("VQBuAGUAIABlAHIAcgBlAHUAcgAgAHMAJwBlAHMAdAAgAHAAcgBvAGQAdQBpAHQAZQAgAGwAbwByAHMAIABkAHUAIABjAGgAYQByAGcAZQBtAGUAbgB0ACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQAuAA==");
				msgErreur = (string)CombinePath(msgErreur, StringDecoder.ac("TAAnAGUAcgByAGUAdQByACAAZQBzAHQAIABsAGEAIABzAHUAaQB2AGEAbgB0AGUAIAA6ACAA"));
				msgErreur = (string)ConcatMessage(msgErreur, GetNewLine(), GetNewLine(), GetExceptionMessage(ex));
				ShowMessage(msgErreur, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAGgAYQByAGcAZQBtAGUAbgB0ACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAGQAZQAgAGMAbwByAHIAZQBzAHAAbwBuAGQAYQBuAGMAZQA="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				functionReturnValue = false;
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Joins two strings with no separator logic. For example, "C:\wks" and "\a.txt" give
		/// "C:\wks\a.txt", while "C:\wks" and "a.txt" give "C:\wksa.txt". A null argument casts to
		/// a null string, which concatenation treats as empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CombinePath(object a, object b)
		{
			return (string)a + (string)b;
		}
		/// <summary>
		/// Throws for an invalid path or denied access, but not for a file that does not exist.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteFile(object a)
		{
			File.Delete((string)a);
		}
		/// <summary>
		/// Returns the filtered, sorted RPSS path stored in Moteur; this is the converter's input
		/// for the RPSS load.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFilteredRpssFile()
		{
			return Moteur.FichierRPSSFiltreTrie;
		}
		/// <summary>
		/// File.Exists returns false rather than throwing for null, empty or inaccessible paths, so
		/// the callers' existence checks never raise here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object a)
		{
			return File.Exists((string)a);
		}
		/// <summary>
		/// Writes to Moteur, so the format path stays visible to other code after the load.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRpssFormatFile(object a)
		{
			Moteur.FichierFmtRPSSPriv = (string)a;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRpssFormatFile()
		{
			return Moteur.FichierFmtRPSSPriv;
		}
		/// <summary>
		/// The provider string from Moteur is passed directly to the AccesBD constructor as its
		/// connection string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetConnectionString()
		{
			return Moteur.ProviderBddPaprica;
		}
		/// <summary>
		/// Forwards to AccesBD.ImporterFichier with the file path, the table name and the integer
		/// argument, and returns its success flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ImportFile(object a, object b, object @as, int bd)
		{
			return ((AccesBD)a).ImporterFichier((string)b, (string)@as, bd);
		}
		/// <summary>
		/// Runs one action statement through AccesBD.doREQ_ACT and returns its flag, which the RPSS
		/// load discards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ExecuteRequest(object a, object b)
		{
			return ((AccesBD)a).doREQ_ACT((string)b);
		}
		/// <summary>
		/// Shows a modal box that blocks the calling thread until the user closes it; the load
		/// cannot go on or return until then.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessage(object a, object b, MessageBoxButtons @as, MessageBoxIcon bd)
		{
			return MessageBox.Show((string)a, (string)b, @as, bd);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNewLine()
		{
			return System.Environment.NewLine;
		}
		/// <summary>
		/// Casts to Exception, so passing any other type throws InvalidCastException inside the
		/// catch block itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object a)
		{
			return ((Exception)a).Message;
		}
		/// <summary>
		/// Concatenates four strings in order; the callers pass message, newline, newline and
		/// exception text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatMessage(object a, object b, object @as, object bd)
		{
			return (string)a + (string)b + (string)@as + (string)bd;
		}
		/// <summary>
		/// Returns the TRA input path stored in Moteur, read both by the existence check and by the
		/// converter call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTraFile()
		{
			return Moteur.FichierTRA;
		}
		/// <summary>
		/// Like SetRpssFormatFile, stores the path in Moteur before the caller checks that it
		/// exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTraFormatFile(object a)
		{
			Moteur.FichierFmtTRA = (string)a;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTraFormatFile()
		{
			return Moteur.FichierFmtTRA;
		}
	}
}
