/*
 * Performs two startup checks and reports each failure in a message box. CheckConfigVersion scans
 * an XML file under the application startup path and compares an attribute of a named element with
 * the expected value passed in. ComputeFileVersion checks that 38 listed files exist under a given
 * directory and, only if every one is present, returns what ControlIntegrite.CalculVersion
 * computes from them; otherwise it returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using Quatevia.Pmsi.Paprica.Metier.Utilite;
using UtilPOP;

namespace StartupChecks
{
	internal class IntegrityChecker
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntegrityChecker()
		{
			Initializer.Instance.EnsureInitialized();
		}

		/// <summary>
		/// Reads the whole document and keeps the attribute of the last matching element, so with
		/// several matches only the last counts; if the attribute is absent, GetAttribute gives
		/// null and the comparison fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CheckConfigVersion(string strModuleDeCalcul)
		{
			string attribute = string.Empty;
			string str = string.Empty;
			XmlTextReader xmlTextReader = null;
			bool flag;
			try
			{
				str = Application.StartupPath + TextLookup.Lookup(89280);
				xmlTextReader = new XmlTextReader(str);
				// A null XmlResolver stops the reader from resolving external resources such as a
				// referenced DTD.
				xmlTextReader.XmlResolver = null;
				while (xmlTextReader.Read())
				{
					// Name is tested on every node; the NodeType test keeps end tags of the same
					// name, which carry no attributes, from overwriting the value.
					if (xmlTextReader.Name == TextLookup.Lookup(89316))
					{
						XmlNodeType nodeType = xmlTextReader.NodeType;
						if (nodeType == XmlNodeType.Element)
						{
							attribute = xmlTextReader.GetAttribute(TextLookup.Lookup(89334));
						}
					}
				}
				if (attribute == strModuleDeCalcul)
				{
					return true;
				}
				// On a mismatch the message includes the expected value, and false is returned
				// after finally closes the reader.
				string[] strModuleDeCalcul1 = new string[] { TextLookup.Lookup(89356), strModuleDeCalcul, "", null };
				strModuleDeCalcul1[3] = "";
				MessageBox.Show(string.Concat(strModuleDeCalcul1), TextLookup.Lookup(89560), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				flag = false;
			}
			catch (Exception exception)
			{
				// A missing or malformed file ends here with the exception message shown; finally
				// still closes the reader.
				MessageBox.Show(string.Concat(TextLookup.Lookup(89642), exception.Message), TextLookup.Lookup(89944), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				flag = false;
				return flag;
			}
			finally
			{
				if (xmlTextReader != null)
				{
					xmlTextReader.Close();
				}
			}
			return flag;
		}

		/// <summary>
		/// Paths are built by plain concatenation, with no separator added between directory and
		/// each name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ComputeFileVersion(string directory)
		{
			List<string> largestItemFoncRech = new List<string>()
			{
				string.Concat(directory, TextLookup.Lookup(90026)),
				string.Concat(directory, TextLookup.Lookup(90054)),
				string.Concat(directory, TextLookup.Lookup(90134)),
				string.Concat(directory, TextLookup.Lookup(90168)),
				string.Concat(directory, TextLookup.Lookup(90236)),
				string.Concat(directory, TextLookup.Lookup(90274)),
				string.Concat(directory, TextLookup.Lookup(90336)),
				string.Concat(directory, TextLookup.Lookup(90370)),
				string.Concat(directory, TextLookup.Lookup(90420)),
				string.Concat(directory, TextLookup.Lookup(90452)),
				string.Concat(directory, TextLookup.Lookup(90492)),
				string.Concat(directory, TextLookup.Lookup(90538)),
				string.Concat(directory, TextLookup.Lookup(90568)),
				string.Concat(directory, TextLookup.Lookup(90602)),
				string.Concat(directory, TextLookup.Lookup(90632)),
				string.Concat(directory, TextLookup.Lookup(90658)),
				string.Concat(directory, TextLookup.Lookup(90706)),
				string.Concat(directory, TextLookup.Lookup(90738)),
				string.Concat(directory, TextLookup.Lookup(90772)),
				string.Concat(directory, TextLookup.Lookup(90802)),
				string.Concat(directory, TextLookup.Lookup(90838)),
				string.Concat(directory, TextLookup.Lookup(90872)),
				string.Concat(directory, TextLookup.Lookup(90900)),
				string.Concat(directory, TextLookup.Lookup(90928)),
				string.Concat(directory, TextLookup.Lookup(90954)),
				string.Concat(directory, TextLookup.Lookup(90992)),
				string.Concat(directory, TextLookup.Lookup(91040)),
				string.Concat(directory, TextLookup.Lookup(91088)),
				string.Concat(directory, TextLookup.Lookup(91140)),
				string.Concat(directory, TextLookup.Lookup(91202)),
				string.Concat(directory, TextLookup.Lookup(91250)),
				string.Concat(directory, TextLookup.Lookup(91284)),
				string.Concat(directory, TextLookup.Lookup(91328)),
				string.Concat(directory, TextLookup.Lookup(91372)),
				string.Concat(directory, TextLookup.Lookup(91416)),
				string.Concat(directory, TextLookup.Lookup(91460)),
				string.Concat(directory, TextLookup.Lookup(91504)),
				string.Concat(directory, TextLookup.Lookup(91548))
			};
			bool flag = true;
			string str = string.Empty;
			string str1;
			try
			{
				// Every missing file is appended to one message instead of stopping at the first,
				// so the user sees all of them at once.
				foreach (string nomComposant in largestItemFoncRech)
				{
					if (Util.ExisteFichier(nomComposant))
					{
						continue;
					}
					string[] strModuleDeCalcul = new string[] { str, TextLookup.Lookup(91592), nomComposant, "", null };
					strModuleDeCalcul[4] = "";
					str = string.Concat(strModuleDeCalcul);
					flag = false;
				}
				// Any missing file yields an empty string after the warning, so CalculVersion
				// never receives an incomplete list.
				if (!flag)
				{
					MessageBox.Show(string.Concat(TextLookup.Lookup(91598), str), TextLookup.Lookup(91694), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					str1 = string.Empty;
				}
				else
				{
					str1 = ControlIntegrite.CalculVersion(largestItemFoncRech.ToArray());
				}
			}
			catch
			{
				// Any exception, from the existence checks or from CalculVersion, also yields an
				// empty string, so the return value alone does not distinguish this case from
				// missing files.
				MessageBox.Show(TextLookup.Lookup(91724), TextLookup.Lookup(91936), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				str1 = string.Empty;
			}
			return str1;
		}
	}
}
