/*
 * Writes each record of MoteurPrive.ColListRSF to an export file, one line per record, picking a
 * formatter by the one-letter code each record returns from TypeRsfChar. Records with a null or
 * unmatched code, or whose formatter returns an empty string, are skipped. On any exception it
 * logs the current record's code, name and letter, shows a warning dialog with the stack trace and
 * returns false. The writer is disposed whether or not the export succeeds.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;
using StringResources;

namespace Reporting
{
    internal partial class ObjectDescriber
    {
        private static object sessionContext;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExportRsfList()
        {
            // Starts as null so the finally block can tell whether the file was ever opened.
            StreamWriter sw = null;
            string line = string.Empty;
            // Held outside the loop so the catch block can name the record being processed when
            // the failure happened; before the first record it holds this fresh instance.
            TypeRSF rsf = new TypeRSF();
            try
            {
                // The false argument overwrites any existing file instead of appending to it.
                sw = new StreamWriter(GetExportFilePath(), false, GetExportEncoding());

                foreach (var item in MoteurPrive.ColListRSF)
                {
                    rsf = item;
                    // Reset for each record so an unmatched code writes nothing rather than
                    // repeating the previous record's line.
                    line = string.Empty;

                    var typeCode = item.TypeRsfChar();
                    if (typeCode != null)
                    {
                        switch (typeCode)
                        {
                            case "A":
                                // The cast relies on the letter matching the record's runtime
                                // type; a mismatch throws InvalidCastException and ends the export
                                // through the catch block.
                                line = FormatRsfA((TypeRSFA)item);
                                break;
                            case "B":
                                line = FormatRsfB((TypeRSFB)item);
                                break;
                            case "C":
                                line = FormatRsfC((TypeRSFC)item);
                                break;
                            case "H":
                                line = FormatRsfH((TypeRSFH)item);
                                break;
                            case "I":
                                line = FormatRsfI((TypeRSFI)item);
                                break;
                            case "M":
                                line = FormatRsfM((TypeRSFM)item);
                                break;
                            case "P":
                                line = FormatRsfP((TypeRSFP)item);
                                break;
                            case "L":
                                line = FormatRsfL((TypeRSFL)item);
                                break;
                        }
                    }

                    if (line != string.Empty)
                        sw.WriteLine(line);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogError(string.Concat(new string[5]
                {
                    rsf.Code,
                    StringTable.GetString(12870),
                    rsf.Nom,
                    StringTable.GetString(12876),
                    rsf.TypeRsfChar()
                }));
                var message = StringTable.GetString(12882);
                message = string.Concat(message, StringTable.GetString(13012));
                // The stack trace follows the message after two line breaks.
                message = string.Concat(message, Environment.NewLine, Environment.NewLine, ex.StackTrace);
                MessageBox.Show(message, StringTable.GetString(13070), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                // The writer is null here if its constructor threw, so there is nothing to
                // dispose.
                if (sw != null)
                    sw.Dispose();
            }
        }
    }
}
