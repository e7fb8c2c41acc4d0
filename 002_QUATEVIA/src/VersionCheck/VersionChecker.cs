/*
 * Checks the running application in two independent ways and reports each problem in a message
 * box. CheckVersion reads an XML file under the startup folder, keeps an attribute from matching
 * elements, and returns true only when that attribute equals the given version. ComputeFileVersion
 * builds a fixed list of paths under a directory and confirms that each one exists. Only then does
 * it pass the whole list to UtilPOP.ControlIntegrite.CalculVersion, returning that result or an
 * empty string. The class holds no fields, and each remaining member is an object-typed wrapper
 * that casts its arguments and calls one framework or library member.
 */
using System;

namespace VersionCheck
{
    class VersionChecker
    {
        /// <summary>
        /// Returns false both on a mismatch and on any exception, and each false return follows an
        /// error box shown to the user.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CheckVersion(string version)
        {
            string signature;

            string path;

            bool result;

            System.Xml.XmlTextReader reader;

            // If no element matches, signature stays empty and the check fails unless version is
            // empty too. Reader stays null until constructed, so the finally block can tell
            // whether there is anything to close.
            signature = string.Empty;
            path = string.Empty;
            reader = null;

            try
            {
                // ConcatStrings inserts no separator, so the startup path and the l.ah result are
                // joined exactly as they are.
                path = (string)ConcatStrings(GetStartupPath(), l.ah(@""));

                // A missing or unreadable file raises an exception here or on the first Read, and
                // either way the catch block reports it.
                reader = new System.Xml.XmlTextReader(path);
                // Clearing XmlResolver keeps the reader from fetching external resources, such as
                // DTDs or external entities, that the file refers to.
                reader.XmlResolver = null;

                // The loop reads to the end of the document instead of stopping at the first
                // match, so when several elements match, the attribute of the last one wins.
                while (ReadNode(reader))
                {
                    if (NameEquals(GetNodeName(reader), l.ah(@"")) && GetNodeType(reader) == System.Xml.XmlNodeType.Element)
                    {
                        // GetAttribute returns null when the element lacks the attribute, which
                        // then makes the comparison below fail for any non-null version.
                        signature = (string)GetAttributeValue(reader, l.ah(@""));
                    }
                }

                // The comparison is ordinal and case-sensitive, so for example 2.1 and 2.1
                // followed by a space count as different.
                if (StringsDiffer(signature, version))
                {
                    // The version passed in is appended to the message text, and the Hand icon
                    // marks the box as an error.
                    ShowMessage(ConcatStrings(l.ah(@"UwBpAGcAbgBhAHQAdQByAGUAIABkAGUAIABsACcAYQBwAHAAbABpAGMAYQB0AGkAbwBuACAAaQBuAGMAbwByAHIAZQBjAHQAZQAsACAAdgBlAHUAaQBsAGwAZQB6ACAAcgDpAGUAZgBmAGUAYwB0AHUAZQByACAAbABhACAAbQBpAHMAZQAgAOAAIABqAG8AdQByAC4AIABMACcAYQBwAHAAbABpAGMAYQB0AGkAbwBuACAAdgBhACAAZgBlAHIAbQBlAHIALgA="), version), l.ah(@""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            catch (System.Exception ex)
            {
                // Every exception from building the path, reading the XML or showing the mismatch
                // box lands here, and its Message is appended to the error text.
                ShowMessage(ConcatStrings(l.ah(@"VQBuAGUAIABlAHIAcgBlAHUAcgAgAGUAcwB0ACAAcwB1AHIAdgBlAG4AdQBlACAAbABvAHIAcwAgAGQAdQAgAGMAbwBuAHQAcgD0AGwAZQAgAGQAZQAgAGwAYQAgAHMAaQBnAG4AYQB0AHUAcgBlACAAZABlACAAbAAnAGEAcABwAGwAaQBjAGEAdABpAG8AbgAsACAAdgBlAHUAaQBsAGwAZQB6ACAAcgDpAGUAZgBmAGUAYwB0AHUAZQByACAAbABhACAAbQBpAHMAZQAgAOAAIABqAG8AdQByAC4AIABMAGUAIABtAGUAcwBzAGEAZwBlACAAZAAnAGUAcgByAGUAdQByACAAZQBzAHQAIABsAGUAIABzAHUAaQB2AGEAbgB0ACAAOgAgAA=="), GetExceptionMessage(ex)), l.ah(@""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                result = false;
            }
            finally
            {
                // Reader is still null only when an exception came before or from its constructor.
                // Closing here runs on success, mismatch and failure alike.
                if (reader != null)
                {
                    CloseReader(reader);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the value from CalculVersion only when every listed path exists. Otherwise, or
        /// on any exception inside the try, it shows a box and returns an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ComputeFileVersion(string directory)
        {
            System.Collections.Generic.List<string> files;

            bool allPresent;

            string missing;

            string result;

            // Each path is directory with an l.ah result appended and no separator added. The list
            // keeps this order when it becomes the array given to CalculVersion, so reordering or
            // adding lines changes that input.
            files = new System.Collections.Generic.List<string>();
            allPresent = true;
            missing = string.Empty;

            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAC4AQwBvAG0AbQB1AG4ALgBQAGEAcgBhAG0AZQB0AHIAYQBnAGUAUgBlAHAAZQByAHQAbwBpAHIAZQAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAC4AZQBQAE8AUAAzAC4AZABsAGwA")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAC4AZQBQAE8AUAAzAC4ASQBuAHQAZQByAGYAYQBjAGUALgBDAGwAaQBlAG4AdAAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAC4ATgBlAHQAdwBvAHIAawAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAC4AUABtAHMAaQAuAFAAYQBwAHIAaQBjAGEALgBNAGUAdABpAGUAcgAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAC4AVABvAG8AbABzAC4AZABsAGwA")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAC4AVwBpAG4AZABvAHcAcwAuAEYAbwByAG0AcwAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABBAHQAaQBoAFoAaQBwAE4AZQB0AEwAaQBiAC4AZABsAGwA")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABDAHQAbABIAGEAZABDAG8AcgBlAC4AZABsAGwA")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABFAHQAYQBwAGUAMQBDAHMALgBkAGwAbAA=")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABlAHQAYQBwAGUAMgAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABHAGUAcwB0AGkAbwBuAEEAcgBjAGgAaQB2AGUAUABPAFAALgBkAGwAbAA=")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABsAGUAdABjAGwAZQBoAGEAZAAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABsAGkAYgBDAHQAbABSAFAAUwBTAC4AZABsAGwA")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABQAGEAZABkAGUAcgBIAEEARAAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABwAGEAcAByAGkAYwBhAC4AZQB4AGUA")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABaAGkAcABGAG8AcgBnAGUAMgAwADAAMwAuAGQAbABsAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XABzAHkAcwBcAGYAbQB0AFwAcgBhAHAAcwBzAF8AbgBvAHMAZQBqAF8AcwBzAGUAcQAuAGYAbQB0AA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XAB0AGEAYgBsAGUAcwBcAGMAYwBhAG0AYwBoAGEAZAAuAHQAYQBiAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XAB0AGEAYgBsAGUAcwBcAGMAbwBkAGUAZwBlAG8AZwAuAHQAYQBiAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XAB0AGEAYgBsAGUAcwBcAGQAaQBhAGcAYwB0AHIAbAAuAHQAYQBiAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XAB0AGEAYgBsAGUAcwBcAGgAYQBkAGcAaABwAGUAYwAuAHQAYQBiAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XAB0AGEAYgBsAGUAcwBcAHIAZQBmAGYAZwBoAGEAZAAuAHQAYQBiAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XAB0AGEAYgBsAGUAcwBcAHQAcgBhAG4AcwBpAG4AdAAuAHQAYQBiAA==")));
            files.Add((string)ConcatStrings(directory, l.ah(@"XAB0AGEAYgBsAGUAcwBcAHQAcgBhAG4AcwBzAHQAZAAuAHQAYQBiAA==")));

            try
            {
                // Every path is checked rather than stopping at the first missing one, so the
                // warning can list all of them. Each missing path is appended after the l.ah
                // result of that call.
                foreach (string file in files)
                {
                    if (!FileExists(file))
                    {
                        missing = (string)ConcatThree(missing, l.ah(@"IAA="), file);

                        allPresent = false;
                    }
                }

                // A single missing file sets allPresent to false, which is enough to skip
                // CalculVersion.
                if (allPresent)
                {
                    result = (string)CalculateVersion(ToStringArray(files));
                }
                else
                {
                    // The warning shows the accumulated missing paths after the l.ah text, using
                    // the Warning icon rather than Hand, and an empty result follows.
                    ShowMessage(ConcatStrings(l.ah(@"SQBsACAAbQBhAG4AcQB1AGUAIABsAGUAKABzACkAIABmAGkAYwBoAGkAZQByACgAcwApACAAaQBuAGQAaQBzAHAAZQBuAHMAYQBiAGwAZQAoAHMAKQAgADoAIAA="), missing), l.ah(@"QQB2AGUAcgB0AGkAcwBzAGUAbQBlAG4AdAA="), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                    result = string.Empty;
                }
            }
            catch
            {
                // The bare catch takes any exception, including one from FileExists or
                // CalculVersion. It shows a fixed box without the exception details, and the
                // method then returns an empty string.
                ShowMessage(l.ah(@""), l.ah(@""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                result = string.Empty;
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStartupPath()
        {
            // Application.StartupPath is the folder of the running executable, without a trailing
            // separator.
            return System.Windows.Forms.Application.StartupPath;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            // string.Concat treats a null argument as empty, while a non-string argument throws
            // InvalidCastException at the cast.
            return string.Concat((string)first, (string)second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNodeName(object reader)
        {
            // XmlReader.Name is the qualified name, so an element written with a prefix matches
            // only a name that includes the same prefix.
            return ((System.Xml.XmlReader)reader).Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool NameEquals(object first, object second)
        {
            // Uses string equality, which is ordinal and case-sensitive and treats two nulls as
            // equal.
            return (string)first == (string)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Xml.XmlNodeType GetNodeType(object reader)
        {
            return ((System.Xml.XmlReader)reader).NodeType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAttributeValue(object reader, object name)
        {
            // Returns null when the current node has no attribute of that name.
            return ((System.Xml.XmlReader)reader).GetAttribute((string)name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ReadNode(object reader)
        {
            // Read returns false once the end of the document is reached, which ends the loop in
            // CheckVersion.
            return ((System.Xml.XmlReader)reader).Read();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringsDiffer(object first, object second)
        {
            // Ordinal, case-sensitive inequality in which null differs from any non-null string.
            return (string)first != (string)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowMessage(object text, object caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            // MessageBox.Show is modal, so the calling method waits here until the user closes the
            // box.
            return System.Windows.Forms.MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((System.Exception)exception).Message;
        }

        /// <summary>
        /// Close releases the underlying file so it is not left open after CheckVersion returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader)
        {
            ((System.Xml.XmlReader)reader).Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            // The existence test is left entirely to Util.ExisteFichier, whose handling of each
            // path decides what counts as missing.
            return Quatevia.Pmsi.Paprica.Metier.Utilite.Util.ExisteFichier((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// The cast requires a List&lt;string&gt;, and ToArray returns a new array, so later
        /// changes to the list do not affect it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToStringArray(object list)
        {
            return ((System.Collections.Generic.List<string>)list).ToArray();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalculateVersion(object files)
        {
            // The cast requires a string[], which ToStringArray provides. ComputeFileVersion casts
            // the returned object to string, so a non-string result would throw there and be
            // caught by its bare catch.
            return UtilPOP.ControlIntegrite.CalculVersion((string[])files);
        }
    }
}
