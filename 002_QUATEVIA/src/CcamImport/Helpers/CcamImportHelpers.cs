/*
 * Static helpers import the CCAM table into the Paprica database and check whether a date lies
 * inside an act's validity range. ImportCcamTables reads and writes the shared
 * MoteurPrive.BoolImportCCAM flag. When the flag is clear, it decodes the binary table to a text
 * file, writes a second text file and then imports the text file through AccesBD.
 * IsDateWithinCcamRange opens its own OleDb connection for each call. The other small methods wrap
 * framework calls so that the main methods pass and cast plain objects.
 */
namespace CcamImport.Helpers;

using System;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using QUATEVIA.API.PP.LGC;
using QUATEVIA.API.PP.UTILS.BD;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;

internal partial class CcamImportHelpers
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public CcamImportHelpers()
	{
	}

	static CcamImportHelpers()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool ImportCcamTables()
	{
		// The flag is shared process-wide, so once any import succeeds, later calls return true
		// without decoding or importing again.
		if (IsCcamImportEnabled())
		{
			return true;
		}

		var ccamBin2Txt = new CcamBin2Txt();
		// This path is both the decoder's output and the file handed to ImportFile below, so both
		// calls must use the same string.
		var text = (string)ConcatStrings(RepAppli.Wks, StringDecoder.ac("YwBjAGEAbQBoAGEAZAAuAHQAeAB0AA=="));
		DecodeCcamTable(ccamBin2Txt, ConcatStrings(RepAppli.TablesApres1erMars, StringDecoder.ac("")), text);
		var accesBD = new AccesBD((string)GetDatabaseConnectionString());
		// Passing false for append truncates any file left by an earlier run.
		var streamWriter = new StreamWriter((string)ConcatStrings(RepAppli.Wks, StringDecoder.ac("")), false, (Encoding)GetDefaultEncoding());
		try
		{
			WriteLine3(streamWriter, StringDecoder.ac(""));
			WriteLine3(streamWriter, StringDecoder.ac(""));
			WriteLine3(streamWriter, StringDecoder.ac("RgBvAHIAbQBhAHQAPQBEAGUAbABpAG0AaQB0AGUAZAAoADsAKQA="));
			WriteLine3(streamWriter, StringDecoder.ac("TQBhAHgAUwBjAGEAbgBSAG8AdwBzAD0AMQAwAA=="));
			WriteLine3(streamWriter, StringDecoder.ac("QwBoAGEAcgBhAGMAdABlAHIAUwBlAHQAPQBBAE4AUwBJAA=="));
			WriteLine3(streamWriter, StringDecoder.ac("YwBvAGwAMQA9AEMATwBEAEUAIABDAGgAYQByACAAVwBpAGQAdABoACAAOAA="));
			WriteLine3(streamWriter, StringDecoder.ac("YwBvAGwAMgA9AEQAQQBUAEUATQBJAE4AIABJAG4AdABlAGcAZQByAA=="));
			WriteLine3(streamWriter, StringDecoder.ac(""));
		}
		finally
		{
			// The writer is disposed before ImportFile runs, so its lines are flushed to disk by
			// the time the import starts.
			if (streamWriter != null)
			{
				DisposeObject(streamWriter);
			}
		}

		if (ImportFile(accesBD, text, StringDecoder.ac("QwBDAEEATQA="), 1))
		{
			SetImportCcamFlag(true);
			return true;
		}

		// Clearing the flag on failure makes the next call retry the whole decode and import.
		SetImportCcamFlag(false);
		var message = StringDecoder.ac("TABhACAAdABhAGIAbABlACAAQwBDAEEATQAgAG4AJwBhACAAcABhAHMAIABwAHUAIADqAHQAcgBlACAAaQBtAHAAbwByAHQA6QBlACAAZQBuACAAYgBhAHMAZQAuAA==");
		ShowMessageBox(message, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAGgAYQByAGcAZQBtAGUAbgB0ACAAZABlACAAbABhACAAdABhAGIAbABlACAAQwBDAEEATQA="), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsDateWithinCcamRange(string strActe, string strDate)
	{
		OleDbDataReader oleDbDataReader = null;
		OleDbConnection oleDbConnection = null;
		bool result;
		try
		{
			// The date is converted before any connection is opened, so a malformed date throws
			// here and ends as false without touching the database.
			var dateCourante = ParseDateKey(strDate);
			oleDbConnection = new OleDbConnection((string)GetDatabaseConnectionString());
			OpenConnection(oleDbConnection);
			// The "?" is an OleDb positional placeholder bound on the next lines, so strActe is
			// never spliced into the SQL text.
			var strCommande = (string)ConcatStrings(StringDecoder.ac("UwBFAEwARQBDAFQAIAAqACAARgBSAE8ATQAgAEMAQwBBAE0AIABXAEgARQBSAEUAIABBAEMAVABFACAAPQAgAA=="), "?");
			var oleDbCommand = new OleDbCommand(strCommande, oleDbConnection);
			oleDbCommand.Parameters.AddWithValue("?", strActe);
			oleDbDataReader = (OleDbDataReader)ExecuteReader2(oleDbCommand);
			// Only the first matching row is checked, and both bounds are strict: with a minimum
			// of 100 and a maximum of 200, a key of 100 or 200 gives false and 150 gives true. If
			// no row is found, the result is false.
			if (oleDbDataReader.Read()
				&& ToInt(GetFieldValue(oleDbDataReader, StringDecoder.ac("RABBAFQARQBNAEkATgA=")).ToString()) < dateCourante
				&& ToInt(GetFieldValue(oleDbDataReader, StringDecoder.ac("RABBAFQARQBNAEEAWAA=")).ToString()) > dateCourante)
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}
		catch
		{
			// Any failure gives false, including a bad date, connection errors, missing columns or
			// a DBNull field, whose ToString() is an empty string that ToInt rejects.
			result = false;
		}
		finally
		{
			// The reader is closed before its connection, and both null checks cover failures that
			// happen before either object was assigned.
			if (oleDbDataReader != null)
			{
				CloseReader(oleDbDataReader);
			}
			if (oleDbConnection != null)
			{
				oleDbConnection.Close();
			}
		}

		return result;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsCcamImportEnabled()
	{
		return MoteurPrive.BoolImportCCAM;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ConcatStrings(object a, object b)
	{
		// string.Concat treats a null argument as an empty string, so a null directory or suffix
		// gives a shorter path rather than an exception.
		return string.Concat((string)a, (string)b);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void DecodeCcamTable(object a, object b, object c)
	{
		((CcamBin2Txt)a).DecodTableCCAM((string)b, (string)c);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetDatabaseConnectionString()
	{
		return Moteur.ChaineProviderBddPaprica;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetDefaultEncoding()
	{
		return Encoding.Default;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteLine3(object a, object b)
	{
		((TextWriter)a).WriteLine((string)b);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void DisposeObject(object a)
	{
		((IDisposable)a).Dispose();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool ImportFile(object a, object b, object c, int d)
	{
		return ((AccesBD)a).ImporterFichier((string)b, (string)c, d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetImportCcamFlag(bool a)
	{
		MoteurPrive.BoolImportCCAM = a;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static DialogResult ShowMessageBox(object a, object b, MessageBoxButtons c, MessageBoxIcon d)
	{
		return MessageBox.Show((string)a, (string)b, c, d);
	}

	internal static bool AlwaysTrue()
	{
		return true;
	}

	internal static bool AlwaysFalse()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int ParseDateKey(object a)
	{
		return DaysSince1980((string)a);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void OpenConnection(object a)
	{
		((DbConnection)a).Open();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ExecuteReader2(object a)
	{
		return ((OleDbCommand)a).ExecuteReader();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetFieldValue(object a, object b)
	{
		return ((DbDataReader)a)[(string)b];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int ToInt(object a)
	{
		// Convert.ToInt32 returns 0 for a null string and throws on empty or non-numeric text.
		return Convert.ToInt32((string)a);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CloseReader(object a)
	{
		((DbDataReader)a).Close();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void InitializeArray(object a, RuntimeFieldHandle b)
	{
		// Fills the array from the field's static data. The field handle must refer to data whose
		// size fits the array.
		RuntimeHelpers.InitializeArray((Array)a, b);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object Substring6(object a, int b, int c)
	{
		// Throws ArgumentOutOfRangeException when b plus c exceeds the string's length.
		return ((string)a).Substring(b, c);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static short ToInt16(object a)
	{
		// Throws OverflowException for values outside -32768 to 32767, and returns 0 for null.
		return Convert.ToInt16((string)a);
	}
}
