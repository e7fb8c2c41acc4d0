/*
 * Rewrites a fixed-width source file into a new output file, keeping only the record groups whose
 * key appears in a database result. A query first loads the accepted keys into a list. The file is
 * then read line by line, and each header-type line builds an 18-character key that sets a flag
 * the following lines of its group inherit. Kept lines are rebuilt from their first 19 characters,
 * a value looked up per key in the database, and fields cut from fixed offsets chosen by record
 * type. Any exception shows a message box and returns false; the reader, writer, data reader and
 * connection are closed on every path.
 */
namespace DataExport
{
	using System;
	using System.IO;
	using System.Text;
	using System.Data.OleDb;
	using System.Windows.Forms;
	using QUATEVIA.API.PP.UTILS.BD;
	using System.Collections;
	using Quatevia.Pmsi.Paprica.Metier;
	using Quatevia.Pmsi.Paprica.Metier.Prive;
	using CcamImport.Helpers;

	internal class RsfExporter
	{
		public static bool ExportRsfFile()
		{
			OleDbConnection oleDbC = null;
			OleDbDataReader resQu = null;
			StreamReader reader = null;
			StreamWriter writer = null;
			double nbR = 0;
			string strRSF;
			string cleRsf = string.Empty;
			bool rimFound = false;
			try
			{
				// Connexion BD
				AccesBD accessDonnee = new AccesBD(Moteur.ChaineProviderBddPaprica);
				// When the loader reports failure the method returns before opening anything, so
				// the finally block finds every handle still null.
				if (!TraiterRPSS.ChargerFicTra())
				{
					return false;
				}
				oleDbC = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				oleDbC.Open();
				string ocp = StringDecoder.ac("UwBFAEwARQBDAFQAIABEAEkAUwBUAEkATgBDAFQAIAAoAEMATABFACkAIABGAFIATwBNACAAKABTAEUATABFAEMAVAAgACgATgBVAE0ARQBOAFQAKwAgAE4AVQBNAEYAQQBDAFQAKQAgAEEAUwAgAEMATABFACwAIABOAFUATQBTAEUAUQBFAE4AVAAsACAATgBVAE0AUwBFAFEARgBBAEMAVAAgAEYAUgBPAE0AIABUAFIAQQAgAEcAUgBPAFUAUAAgAEIAWQAgAE4AVQBNAEUATgBUACwAIABOAFUATQBGAEEAQwBUACwAIABOAFUATQBTAEUAUQBFAE4AVAAsACAATgBVAE0AUwBFAFEARgBBAEMAVAAgAE8AUgBEAEUAUgAgAEIAWQAgAE4AVQBNAEUATgBUACwAIABOAFUATQBGAEEAQwBUACwAIABOAFUATQBTAEUAUQBFAE4AVAAsACAATgBVAE0AUwBFAFEARgBBAEMAVAAgAEQARQBTAEMAKQA=");
				OleDbCommand cmd = new OleDbCommand(ocp, oleDbC);
				resQu = cmd.ExecuteReader();
				// Holds the keys accepted for export; Contains below scans this list linearly once
				// per header line.
				ArrayList listrdm = new ArrayList();
				while (resQu.Read())
				{
					listrdm.Add(resQu[StringDecoder.ac("YwBsAGUA")]);
				}
				// Lecture du fichier RSF origine
				reader = new StreamReader(MoteurPrive.FicRSFFinal, Encoding.Default);
				// The output file is overwritten, not appended to, on each run.
				writer = new StreamWriter(Moteur.FichierRSFA, false, Encoding.Default);
				while ((strRSF = reader.ReadLine()) != null)
				{
					// Counts the lines read so far, including one that throws, so the error
					// message can point at it.
					nbR++;
					// An empty line makes Substring throw, which ends the whole export through the
					// catch block.
					string codeEnrg = strRSF.Substring(0, 1).ToUpper();
					string strW;
					if (codeEnrg == StringDecoder.ac("QQA="))
					{
						// The key joins two 9-character fields, each trimmed and left-padded with
						// zeros: " 123     " at offset 20 and "45" at offset 48 give
						// "000000123000000045".
						cleRsf = strRSF.Substring(20, 9).Trim().PadLeft(9, '0') + strRSF.Substring(48, 9).Trim().PadLeft(9, '0');
						// The flag stays set for the following non-header lines, so a group is
						// kept or dropped as a whole; lines before the first header are skipped
						// because the flag starts false.
						if (listrdm.Contains(cleRsf))
						{
							rimFound = true;
						}
						else
						{
							rimFound = false;
						}
						if (rimFound)
						{
							strW = strRSF.Substring(0, 19);
							// Single quotes in the key are doubled so it can sit inside the quoted
							// literal of the query text.
							strW = strW + accessDonnee.doREQ_SEL(StringDecoder.ac("UwBFAEwARQBDAFQAIABGAEkAUgBTAFQAKABOAFUATQBTAEUAUQBFAE4AVAArAE4AVQBNAFMARQBRAEYAQQBDAFQAKQAgAEYAUgBPAE0AIABUAFIAQQAgAFcASABFAFIARQAgAE4AVQBNAEUATgBUACsATgBVAE0ARgBBAEMAVAAgAD0AJwA=") + cleRsf.Replace("'", "''") + StringDecoder.ac("JwA=")).ToString();
							strW = strW + strRSF.Substring(77, 6) + strRSF.Substring(85, 6);
							strW = strW + strRSF.Substring(19, 1) + strRSF.Substring(29, 1);
							strW = strW + strRSF.Substring(57, 6) + strRSF.Substring(64, 2);
							strW = strW + strRSF.Substring(91);
							// Left-pads the decoded constant to a fixed width of 23 characters at
							// the end of the line.
							strW = strW + StringDecoder.ac("IAA=").PadLeft(23);
							writer.WriteLine(strW);
						}
					}
					else if (rimFound)
					{
						// Non-header lines of a kept group share the same 19-character prefix and
						// database value; record types matched by none of the branches below write
						// nothing.
						strW = strRSF.Substring(0, 19);
						strW = strW + accessDonnee.doREQ_SEL(StringDecoder.ac("UwBFAEwARQBDAFQAIABGAEkAUgBTAFQAKABOAFUATQBTAEUAUQBFAE4AVAArAE4AVQBNAFMARQBRAEYAQQBDAFQAKQAgAEYAUgBPAE0AIABUAFIAQQAgAFcASABFAFIARQAgAE4AVQBNAEUATgBUACsATgBVAE0ARgBBAEMAVAAgAD0AJwA=") + cleRsf.Replace("'", "''") + StringDecoder.ac("JwA=")).ToString();
						if (codeEnrg == StringDecoder.ac("QgA="))
						{
							strW = strW + strRSF.Substring(62, 6) + strRSF.Substring(70, 6);
							strW = strW + strRSF.Substring(55, 5);
							strW = strW + strRSF.Substring(76);
							writer.WriteLine(strW);
						}
						else if (codeEnrg == StringDecoder.ac("SQA="))
						{
							strW = strW + strRSF.Substring(57, 6) + strRSF.Substring(65, 6);
							strW = strW + strRSF.Substring(71);
							writer.WriteLine(strW);
						}
						else if (codeEnrg == StringDecoder.ac("UAA="))
						{
							strW = strW + strRSF.Substring(57, 6);
							strW = strW + strRSF.Substring(63);
							writer.WriteLine(strW);
						}
						else if (codeEnrg == StringDecoder.ac("SAA="))
						{
							strW = strW + strRSF.Substring(55, 6);
							strW = strW + strRSF.Substring(63);
							writer.WriteLine(strW);
						}
						else if (codeEnrg == StringDecoder.ac("QwA="))
						{
							strW = strW + strRSF.Substring(63, 6);
							strW = strW + strRSF.Substring(55, 6);
							strW = strW + strRSF.Substring(69);
							writer.WriteLine(strW);
						}
						else if (codeEnrg == StringDecoder.ac("TQA="))
						{
							// The helper receives the trimmed 13-character field with a suffix
							// appended and the 8 characters at offset 60, and its answer chooses
							// which of two one-character flags is written.
							string motif = strRSF.Substring(68, 13).Trim() + StringDecoder.ac("MAA=");
							string isM = strRSF.Substring(60, 8);
							if (CcamImportHelpers.IsDateWithinCcamRange(motif, isM))
							{
								strW = strW + StringDecoder.ac("MQA=");
							}
							else
							{
								strW = strW + StringDecoder.ac("MAA=");
							}
							strW = strW + strRSF.Substring(62, 6);
							strW = strW + strRSF.Substring(55, 5);
							strW = strW + strRSF.Substring(68);
							writer.WriteLine(strW);
						}
						else if (codeEnrg == StringDecoder.ac("TAA="))
						{
							// Five 16-character blocks are copied 18 characters apart, so the two
							// characters after each block are dropped; the line must be at least
							// 150 characters long.
							strW = strW + strRSF.Substring(43, 3);
							strW = strW + strRSF.Substring(55, 5);
							strW = strW + strRSF.Substring(62, 16);
							strW = strW + strRSF.Substring(80, 16);
							strW = strW + strRSF.Substring(98, 16);
							strW = strW + strRSF.Substring(116, 16);
							strW = strW + strRSF.Substring(134, 16);
							writer.WriteLine(strW);
						}
					}
				}
				return true;
			}
			catch (Exception e)
			{
				string mess = StringDecoder.ac("VQBuAGUAIABlAHIAcgBlAHUAcgAgAHMAJwBlAHMAdAAgAHAAcgBvAGQAdQBpAHQAZQAgAGwAbwByAHMAIABkAGUAIABsAGEAIABjAHIA6QBhAHQAaQBvAG4AIABkAGUAcwAgAFIAUwBGACAAYQBuAG8AbgB5AG0AaQBzAOkAcwAuACAA");
				// The message includes the line counter, then the exception text after two line
				// breaks.
				mess = string.Concat(new object[] { mess, StringDecoder.ac(""), nbR, Environment.NewLine });
				mess = mess + StringDecoder.ac("TABlACAAdAByAGEAaQB0AGUAbQBlAG4AdAAgAG4AZQAgAHAAZQB1AHQAIABwAGEAcwAgAGMAbwBuAHQAaQBuAHUAZQByAC4AIABMACcAZQByAHIAZQB1AHIAIABlAHMAdAAgAGwAYQAgAHMAdQBpAHYAYQBuAHQAZQAgADoAIAA=");
				mess = mess + Environment.NewLine + Environment.NewLine;
				mess = mess + e.Message;
				MessageBox.Show(mess, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABBAG4AbwBuAHkAbQBpAHMAYQB0AGkAbwBuACAAZABlAHMAIABSAFMARgA="), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			finally
			{
				// The data reader is closed before the connection it reads from.
				if (resQu != null)
				{
					resQu.Close();
				}
				if (oleDbC != null)
				{
					oleDbC.Close();
				}
				if (reader != null)
				{
					reader.Close();
				}
				if (writer != null)
				{
					writer.Close();
				}
			}
		}
	}
}
