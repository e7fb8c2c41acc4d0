/*
 * Checks an installation in two ways, each reporting problems to the user through a modal message
 * box rather than by throwing. CheckInstallationVersion reads a DLL in the startup folder as XML,
 * looks for a version element, and compares that element's Version attribute with an expected
 * value. CalculateFileSetVersion builds a fixed list of paths under an install directory and
 * confirms that every one exists. Only then does it pass the whole list to an external routine
 * that computes a version string. The static helpers each wrap one framework or library call,
 * taking object arguments and casting them back, so an argument of the wrong type throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;


namespace IntegrityCheck
{
	internal class FileVersionChecker
	{
		/// <summary>
		/// Returns true only when the scan completes and the version found equals expectedVersion
		/// under ordinal, case-sensitive comparison. A mismatch or any exception shows an error box
		/// and returns false.
		/// </summary>
		public static bool CheckInstallationVersion(string expectedVersion)
		{
			// If no matching element occurs in the file, this initial value is the one that gets
			// compared.
			string version = string.Empty;
			// Declared outside the try so the finally block can close it; null means the reader
			// was never created.
			XmlTextReader xmlTextReader = null;
			bool result;
			try
			{
				// The appended name begins with a backslash, so the path is well formed only when
				// the startup path has no trailing separator.
				string filename = (string)FileVersionChecker.Concatenate(FileVersionChecker.GetStartupPath(), "\\Quatevia.PmsiPapricaMetier.Utilite.dll");
				xmlTextReader = new XmlTextReader(filename);
				// A null resolver stops the reader from fetching external DTDs or entities that
				// the file refers to.
				xmlTextReader.XmlResolver = null;
				// Reads every node to the end of the file instead of stopping at the first match,
				// so when several matching elements exist, the last one's attribute wins.
				while (FileVersionChecker.ReadNext(xmlTextReader))
				{
					// The node-type test is needed because an end tag carries the same name as its
					// element; the name comparison is ordinal and case-sensitive.
					if (FileVersionChecker.AreEqual(FileVersionChecker.GetNodeName(xmlTextReader), "CKeyCouple_Version") && FileVersionChecker.GetNodeType(xmlTextReader) == XmlNodeType.Element)
					{
						// GetAttribute yields null when the element has no Version attribute, and
						// null then differs from any non-null expected version.
						version = (string)FileVersionChecker.GetAttributeValue(xmlTextReader, "Version");
					}
				}
				if (FileVersionChecker.IsDifferent(version, expectedVersion))
				{
					// The message includes the expected version, not the version that was found.
					FileVersionChecker.ShowMessage(FileVersionChecker.Concatenate(StringDecoder.ac("UwBpAGcAbgBhAHQAdQByAGUAIABkAGUAIABsACcAYQBwAHAAbABpAGMAYQB0AGkAbwBuACAAaQBuAGMAbwByAHIAZQBjAHQAZQAsACAAdgBlAHUAaQBsAGwAZQB6ACAAcgDpAGUAZgBmAGUAYwB0AHUAZQByACAAbABhACAAbQBpAHMAZQAgAOAAIABqAG8AdQByAC4AIABMACcAYQBwAHAAbABpAGMAYQB0AGkAbwBuACAAdgBhACAAZgBlAHIAbQBlAHIALgA="), expectedVersion), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					result = false;
				}
				else
				{
					result = true;
				}
			}
			catch (Exception ex)
			{
				// Reached when the file is missing, unreadable or not well-formed XML; the
				// exception's message is appended to a fixed prefix.
				FileVersionChecker.ShowMessage(FileVersionChecker.Concatenate(StringDecoder.ac("VQBuAGUAIABlAHIAcgBlAHUAcgAgAGUAcwB0ACAAcwB1AHIAdgBlAG4AdQBlACAAbABvAHIAcwAgAGQAdQAgAGMAbwBuAHQAcgD0AGwAZQAgAGQAZQAgAGwAYQAgAHMAaQBnAG4AYQB0AHUAcgBlACAAZABlACAAbAAnAGEAcABwAGwAaQBjAGEAdABpAG8AbgAsACAAdgBlAHUAaQBsAGwAZQB6ACAAcgDpAGUAZgBmAGUAYwB0AHUAZQByACAAbABhACAAbQBpAHMAZQAgAOAAIABqAG8AdQByAC4AIABMAGUAIABtAGUAcwBzAGEAZwBlACAAZAAnAGUAcgByAGUAdQByACAAZQBzAHQAIABsAGUAIABzAHUAaQB2AGEAbgB0ACAAOgAgAA=="), FileVersionChecker.GetExceptionMessage(ex)), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				result = false;
			}
			finally
			{
				// Null when the constructor threw, in which case there is nothing to close.
				if (xmlTextReader != null)
				{
					FileVersionChecker.CloseReader(xmlTextReader);
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the computed version when every listed file exists, otherwise an empty string
		/// after warning the user. The list is fixed in code and does not depend on what the folder
		/// actually contains.
		/// </summary>
		public static string CalculateFileSetVersion(string installDirectory)
		{
			List<string> list = null;
			bool flag = true;
			string arg = string.Empty;
			try
			{
				// Each entry is installDirectory followed by a relative name that begins with a
				// backslash. For example, C:\App with \code.exe gives C:\App\code.exe, while a
				// trailing separator on installDirectory would produce a doubled backslash.
				list = new List<string>();
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, "\\acerPaHospiCodePublique.exe"));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAC4AQwBvAG0AbQB1AG4ALgBQAGEAcgBhAG0AZQB0AHIAYQBnAGUAUgBlAHAAZQByAHQAbwBpAHIAZQAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAC4AZQBQAE8AUAAzAC4AZABsAGwA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAC4AZQBQAE8AUAAzAC4ASQBuAHQAZQByAGYAYQBjAGUALgBDAGwAaQBlAG4AdAAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAC4ATgBlAHQAdwBvAHIAawAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAC4AUABtAHMAaQAuAFAAYQBwAHIAaQBjAGEALgBNAGUAdABpAGUAcgAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAC4AVABvAG8AbABzAC4AZABsAGwA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAC4AVwBpAG4AZABvAHcAcwAuAEYAbwByAG0AcwAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABBAHQAaQBoAFoAaQBwAE4AZQB0AEwAaQBiAC4AZABsAGwA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, "\\code.exe"));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABDAHQAbABIAGEAZABDAG8AcgBlAC4AZABsAGwA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABFAHQAYQBwAGUAMQBDAHMALgBkAGwAbAA=")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABlAHQAYQBwAGUAMgAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABHAGUAcwB0AGkAbwBuAEEAcgBjAGgAaQB2AGUAUABPAFAALgBkAGwAbAA=")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABsAGUAdABjAGwAZQBoAGEAZAAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABsAGkAYgBDAHQAbABSAFAAUwBTAC4AZABsAGwA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, "\\PaddeRDimen.dll"));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABQAGEAZABkAGUAcgBIAEEARAAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABwAGEAcAByAGkAYwBhAC4AZQB4AGUA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, "\\ProProgressBar.dll"));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABaAGkAcABGAG8AcgBnAGUAMgAwADAAMwAuAGQAbABsAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, "\\ZipForge2010.dll"));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, "\\exe\\acerPaHospiCodePublique.pdb"));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XABzAHkAcwBcAGYAbQB0AFwAcgBhAHAAcwBzAF8AbgBvAHMAZQBqAF8AcwBzAGUAcQAuAGYAbQB0AA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XAB0AGEAYgBsAGUAcwBcAGMAbwBkAGUAZwBlAG8AZwAuAHQAYQBiAA==")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XAB0AGEAYgBsAGUAcwBcAHYAMwA0AFwAdAByAGEAbgBzAHMAdABkAC4AdABhAGIA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XAB0AGEAYgBsAGUAcwBcAHYANAA1AFwAZABpAGEAZwBjAHQAcgBsAC4AdABhAGIA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XAB0AGEAYgBsAGUAcwBcAHYANAA1AFwAaABhAGQAZwBoAHAAZQBjAC4AdABhAGIA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XAB0AGEAYgBsAGUAcwBcAHYANAA1AFwAdAByAGEAbgBzAGkAbgB0AC4AdABhAGIA")));
				list.Add((string)FileVersionChecker.Concatenate(installDirectory, StringDecoder.ac("XAB0AGEAYgBsAGUAcwBcAHYANAA1AFwAdAByAGEAbgBzAHMAdABkAC4AdABhAGIA")));
				// Tests every entry without stopping at the first miss, so the warning lists all
				// missing paths, each one preceded by a separator.
				foreach (string text in list)
				{
					if (!FileVersionChecker.FileExists(text))
					{
						arg = (string)FileVersionChecker.ConcatenateThree(arg, StringDecoder.ac("IAA="), text);
						flag = false;
					}
				}
				string result;
				// The version routine runs only when no path is missing, and it receives the paths
				// in the order they were added.
				if (flag)
				{
					result = (string)FileVersionChecker.CalculateVersion(FileVersionChecker.ToStringArray(list));
				}
				else
				{
					// Missing paths appear in a warning box, and the method returns an empty
					// string, the same value the catch path yields.
					FileVersionChecker.ShowMessage(FileVersionChecker.Concatenate(StringDecoder.ac("SQBsACAAbQBhAG4AcQB1AGUAIABsAGUAKABzACkAIABmAGkAYwBoAGkAZQByACgAcwApACAAaQBuAGQAaQBzAHAAZQBuAHMAYQBiAGwAZQAoAHMAKQAgADoAIAA="), arg), StringDecoder.ac("QQB2AGUAcgB0AGkAcwBzAGUAbQBlAG4AdAA="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					result = string.Empty;
				}
				return result;
			}
			catch
			{
				// Any exception, including one from the version routine, shows a message box with
				// empty text and caption and then falls through to return an empty string.
				FileVersionChecker.ShowMessage("", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStartupPath()
		{
			return Application.StartupPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concatenate(object first, object second)
		{
			// Casts both arguments to string; a null operand counts as empty in string
			// concatenation, so it adds nothing.
			return (string)first + (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNodeName(object reader)
		{
			return ((XmlReader)reader).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreEqual(object first, object second)
		{
			// Uses string equality, which is ordinal and case-sensitive; two nulls compare equal.
			return (string)first == (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static XmlNodeType GetNodeType(object reader)
		{
			return ((XmlReader)reader).NodeType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAttributeValue(object reader, object attributeName)
		{
			// Returns null when the current node does not have the named attribute.
			return ((XmlReader)reader).GetAttribute((string)attributeName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReadNext(object reader)
		{
			// Advances one node and returns false once the end of input is reached.
			return ((XmlReader)reader).Read();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDifferent(object first, object second)
		{
			return (string)first != (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// Blocks until the user closes the box; both callers ignore the returned button.
			return MessageBox.Show((string)text, (string)caption, buttons, icon);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object exception)
		{
			return ((Exception)exception).Message;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseReader(object reader)
		{
			((XmlReader)reader).Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object path)
		{
			// The existence test is delegated to an external utility method.
			return Quatevia.Pmsi.Paprica.Metier.Utilite.Util.ExisteFichier((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatenateThree(object first, object second, object third)
		{
			return (string)first + (string)second + (string)third;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToStringArray(object list)
		{
			// Copies the list into a new array.
			return ((List<string>)list).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalculateVersion(object files)
		{
			// The result is returned as object, and the caller casts it to string.
			return UtilPOP.ControlIntegrite.CalculVersion((string[])files);
		}
	}
}
