/*
 * Builds fixed-width output records by pairing database rows with lines of the sorted input file
 * `Moteur.FichierRPSSFiltreTrie`, then appends them to a cumulative work file. `RunExport` calls
 * `ExportRsfFile` first and then `ProcessRsfFiles`, which runs three steps in a set order.
 * `WriteControlFile` prefixes each cumulative line with an 18-character establishment+invoice key
 * and runs the external sort `goTrific`. `FilterRsfRecords` drops lines whose keys a database
 * query returns. `RewriteRsfLines` removes the key again and keeps one prefixed header line per
 * key. The steps share state only through work files under `RepAppli.Wks`/`RepAppli.WksRsf` and
 * the static paths on `MoteurPrive`.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.BD;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;
using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace CursorHolder
{
	internal class RsfExporter
	{
		/// <summary>
		/// Returns false as soon as the export step reports failure, so the later steps never run
		/// on a partial file. Any exception from either step, including the uncaught ones in
		/// `WriteControlFile` and `RewriteRsfLines`, also ends as false.
		/// </summary>
		public static bool RunExport()
		{
			bool result;
			try
			{
				if (!ExportRsfFile())
				{
					return false;
				}
				result = ProcessRsfFiles();
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public static bool ExportRsfFile()
		{
			OleDbDataReader lecteur = null;
			string ligne = null;
			string ligneSortie = null;
			bool lignesLues = false;
			string numEnt = string.Empty;
			string numFact = string.Empty;
			try
			{
				// This sets the shared final path that `RewriteRsfLines` later writes.
				MoteurPrive.FicRSFFinal = RepAppli.WksRsf + StringDecoder.ac("");
				string fichierSortie = RepAppli.WksRsf + StringDecoder.ac("RgBpAGMARgBhAGMAdABOAHUAbABsAGUAcwAuAHQAeAB0AA==");
				OleDbConnection connexion = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				connexion.Open();
				string requete = StringDecoder.ac("UwBFAEwARQBDAFQAIABOAFUATQBFAE4AVAAsACAATgBVAE0ARgBBAEMAVAAsACAARABBAFQARQBFAE4AVAAsACAARABBAFQARQBTAE8AUgAgAEYAUgBPAE0AIABSAFMARgBfAE4AVQBMAEwAIABHAFIATwBVAFAAIABCAFkAIABOAFUATQBFAE4AVAAsACAATgBVAE0ARgBBAEMAVAAsACAARABBAFQARQBFAE4AVAAsACAARABBAFQARQBTAE8AUgAgAE8AUgBEAEUAUgAgAEIAWQAgAE4AVQBNAEUATgBUACwAIABOAFUATQBGAEEAQwBUAA==");
				OleDbCommand commande = new OleDbCommand(requete, connexion);
				lecteur = commande.ExecuteReader();
				using (StreamReader entree = new StreamReader(Moteur.FichierRPSSFiltreTrie, Encoding.Default))
				{
					using (StreamWriter sortie = new StreamWriter(fichierSortie, false, Encoding.Default))
					{
						// The whole input file is loaded into memory so the scan can resume at an
						// index rather than re-reading the stream.
						var lignes = new System.Collections.Generic.List<string>();
						while ((ligne = entree.ReadLine()) != null)
							lignes.Add(ligne);
						int pos = 0;
						// The matching assumes the query rows and the file lines share one order.
						// For each row, the scan starts at `pos` and stops at the first line with
						// the same entity and invoice. Lines skipped on the way are never
						// revisited. A row with no match scans to the end and leaves `pos`
						// unchanged.
						while (lecteur.Read())
						{
							// This is set once the query yields any row, even if no line matched,
							// so the append below can then add an empty file.
							lignesLues = true;
							for (int i = pos; i < lignes.Count; i++)
							{
								ligne = lignes[i];
								// The keys are normalised to 9 zero-padded digits, e.g. " 12345
								// " becomes "000012345". The column values must hold that same
								// text to compare equal. A line shorter than 59 characters throws
								// here and is reported by the catch below.
								numEnt = ligne.Substring(41, 9).Trim().PadLeft(9, '0');
								numFact = ligne.Substring(50, 9).Trim().PadLeft(9, '0');
								if (lecteur[StringDecoder.ac("TgBVAE0ARQBOAFQA")].ToString() != numEnt)
								{
									continue;
								}
								if (lecteur[StringDecoder.ac("TgBVAE0ARgBBAEMAVAA=")].ToString() != numFact)
								{
									continue;
								}
								// The output record is assembled from fixed slices of the matched
								// line, and the input must be at least 103 characters long. The
								// same decoded prefix is tested later as the line type in
								// `WriteControlFile` and `RewriteRsfLines`.
								ligneSortie = StringDecoder.ac("QQA=") + ligne.Substring(3, 9) + ligne.Substring(12, 9);
								ligneSortie = ligneSortie + ligne.Substring(69, 1);
								ligneSortie = ligneSortie + ligne.Substring(41, 9).Trim().PadLeft(9, '0');
								ligneSortie = ligneSortie + StringDecoder.ac("IABYAFgAWABYAFgAWABYAFgAWABYAFgAWABYAFgAWAAgACAAIAA=");
								ligneSortie = ligneSortie + ligne.Substring(50, 9).Trim().PadLeft(9, '0');
								ligneSortie = ligneSortie + "".PadRight(18, ' ');
								ligneSortie = ligneSortie + ligne.Substring(85, 8);
								ligneSortie = ligneSortie + ligne.Substring(95, 8);
								ligneSortie = ligneSortie + "".PadRight(64, '0');
								ligneSortie = ligneSortie + StringDecoder.ac("OQA=");
								ligneSortie = ligneSortie + "".PadLeft(10, ' ');
								sortie.WriteLine(ligneSortie);
								// Moving `pos` past the matched line means each input line feeds
								// at most one output record.
								pos = i + 1;
								break;
							}
						}
					}
				}
				if (lignesLues)
				{
					// The file is opened with append=true, so records accumulate across runs;
					// `WriteControlFile` reads this same file.
					using (StreamWriter cumul = new StreamWriter(RepAppli.Wks + StringDecoder.ac("cgBzAGYAYQAuACQAJAAkAA=="), true, Encoding.Default))
					{
						Util.ConcatFic(fichierSortie, cumul);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				string message = StringDecoder.ac("VQBuAGUAIABlAHIAcgBlAHUAcgAgAHMAJwBlAHMAdAAgAHAAcgBvAGQAdQBpAHQAZQAgAGwAbwByAHMAIABkAGUAIABsAGEAIABjAHIA6QBhAHQAaQBvAG4AIABkAGUAcwAgAGYAYQBjAHQAdQByAGUAcwAgAFIAUwBGACAAQQAgAGEAdgBlAGMAIABsAGUAcwAgAG0AbwBuAHQAYQBuAHQAcwAgAOAAIAAwAC4AIAA=");
				message = message + StringDecoder.ac("TABlACAAdAByAGEAaQB0AGUAbQBlAG4AdAAgAG4AZQAgAHAAZQB1AHQAIABwAGEAcwAgAGMAbwBuAHQAaQBuAHUAZQByAC4AIABMACcAZQByAHIAZQB1AHIAIABlAHMAdAAgAGwAYQAgAHMAdQBpAHYAYQBuAHQAZQAgADoAIAA=");
				message = message + Environment.NewLine + Environment.NewLine;
				message = message + ex.Message;
				MessageBox.Show(message, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABHAOkAbgDpAHIAYQB0AGkAbwBuACAAZABlAHMAIABSAFMARgAtAEEAIABuAHUAbABsAGUAcwA="), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (lecteur != null)
				{
					lecteur.Close();
				}
			}
		}

		public static bool ProcessRsfFiles()
		{
			if (!WriteControlFile())
			{
				return false;
			}
			if (!FilterRsfRecords())
			{
				return false;
			}
			RewriteRsfLines();
			return true;
		}

		/// <summary>
		/// Exceptions here are not caught and surface as false through `RunExport`.
		/// </summary>
		public static bool WriteControlFile()
		{
			string ligne = null;
			string cleEtablissement = null;
			string cleFacture = null;
			string typeLigne = null;
			string fichierATrier = RepAppli.WksRsf + StringDecoder.ac("ZgBpAGMAUgBTAEYAQwB0AHIAbABBAHQAcgBpAGUAcgAuAHQAeAB0AA==");
			string fichierTrie = RepAppli.WksRsf + StringDecoder.ac("ZgBpAGMAUgBTAEYAQwB0AHIAbAB0AHIAaQBlAC4AdAB4AHQA");
			string fichierControle = RepAppli.WksRsf + StringDecoder.ac("VAByAGkAUgBTAEYAQwB0AHIAbAAuAHMAcwBwAA==");
			using (StreamReader entree = new StreamReader(RepAppli.Wks + StringDecoder.ac("cgBzAGYAYQAuACQAJAAkAA=="), Encoding.Default))
			{
				using (StreamWriter sortie = new StreamWriter(fichierATrier, false, Encoding.Default))
				{
					while ((ligne = entree.ReadLine()) != null)
					{
						// Lines with the decoded prefix carry their keys at offsets 20 and 48,
						// while other lines use 19 and 46. Both keys are padded to 9 digits, so
						// every sort line starts with an 18-character key.
						typeLigne = ligne.Substring(0, 1).ToUpper();
						if (typeLigne == StringDecoder.ac("QQA="))
						{
							cleEtablissement = ligne.Substring(20, 9).Trim().PadLeft(9, '0');
							cleFacture = ligne.Substring(48, 9).Trim().PadLeft(9, '0');
						}
						else
						{
							cleEtablissement = ligne.Substring(19, 9).Trim().PadLeft(9, '0');
							cleFacture = ligne.Substring(46, 9).Trim().PadLeft(9, '0');
						}
						sortie.WriteLine(cleEtablissement + cleFacture + ligne);
					}
				}
			}
			// A sorted file left from an earlier run is removed before the sort writes a new one.
			if (File.Exists(fichierTrie))
			{
				File.Delete(fichierTrie);
			}
			using (StreamWriter controle = new StreamWriter(fichierControle, false, Encoding.Default))
			{
				// The control file names the unsorted input and the sorted output, and gives a
				// delimiter spec and a key spec for the external sort routine.
				controle.WriteLine(StringDecoder.ac("SQBOAFAAVQBUAEYASQBMAEUAKAA=") + fichierATrier + StringDecoder.ac("KQA="));
				controle.WriteLine(StringDecoder.ac("TwBVAFQAUABVAFQARgBJAEwARQAoAA==") + fichierTrie + StringDecoder.ac("KQA="));
				controle.WriteLine(StringDecoder.ac("RgBJAEwARQBUAFkAUABFACgARABFAEwASQBNAEkAVABFAEQALAA=") + '"' + StringDecoder.ac("MAB4ADAAMAA=") + '"' + StringDecoder.ac("IAAsAA==") + '"' + StringDecoder.ac("MAB4ADAARAAsADAAeAAwAEEA") + '"' + StringDecoder.ac("KQA="));
				controle.WriteLine(StringDecoder.ac("SwBFAFkAKABTAHQAcgBpAG4AZwAsAEEAUwBDACwAMAAsADAALAAxADkAKQA="));
			}
			ulong clustersLibres;
			ulong clustersTotal;
			// Success depends only on a zero return code from the sort; the two cluster counts are
			// not examined.
			if (AppelDllExternes.goTrific(fichierControle, out clustersLibres, out clustersTotal) == 0)
			{
				return true;
			}
			return false;
		}

		public static bool FilterRsfRecords()
		{
			OleDbDataReader lecteur = null;
			AccesBD accesBD = null;
			string ligne = string.Empty;
			string requete = string.Empty;
			accesBD = new AccesBD(Moteur.ChaineProviderBddPaprica);
			try
			{
				OleDbConnection connexion = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				connexion.Open();
				// Three decoded action statements fill a work table before it is counted.
				accesBD.doREQ_ACT(StringDecoder.ac("SQBOAFMARQBSAFQAIABJAE4AVABPACAAUgBTAEYAXwBTAFUAUABQAFIAIABTAEUATABFAEMAVAAgAE4AVQBNAEUATgBUACwAIABOAFUATQBGAEEAQwBUACAARgBSAE8ATQAgAFIAUwBGAF8ARABPAFUAQgBMAE8ATgBTAA=="));
				accesBD.doREQ_ACT(StringDecoder.ac("SQBOAFMARQBSAFQAIABJAE4AVABPACAAUgBTAEYAXwBTAFUAUABQAFIAIABTAEUATABFAEMAVAAgAE4AVQBNAEUATgBUACwAIABOAFUATQBGAEEAQwBUACAARgBSAE8ATQAgAFIAUABTAFMAXwBTAFUAUABQAFIA"));
				accesBD.doREQ_ACT(StringDecoder.ac("SQBOAFMARQBSAFQAIABJAE4AVABPACAAUgBTAEYAXwBTAFUAUABQAFIAIABTAEUATABFAEMAVAAgAE4AVQBNAEUATgBUACwAIABOAFUATQBGAEEAQwBUACAARgBSAE8ATQAgAFIAUwBGAF8AQwBUAEwAIABXAEgARQBSAEUAIABOAE8AVABFAFMAVAAgAEkATgAgACgAMwAsADQAKQA="));
				requete = StringDecoder.ac("UwBFAEwARQBDAFQAIABjAG8AdQBuAHQAKAAqACkAIABmAHIAbwBtACAAUgBTAEYAXwBTAFUAUABQAFIA");
				OleDbCommand commande = new OleDbCommand(requete, connexion);
				// A zero count means nothing needs removing, so the file is copied unchanged.
				// `File.Copy` throws if the target already exists, and that case ends in the
				// catch.
				int nombreSuppressions = Convert.ToInt32(commande.ExecuteScalar());
				string fichierSortie = RepAppli.WksRsf + StringDecoder.ac("");
				if (nombreSuppressions == 0)
				{
					File.Copy(MoteurPrive.FicRSFCtrlTrie, fichierSortie);
				}
				else
				{
					requete = StringDecoder.ac("UwBFAEwARQBDAFQAIABEAEkAUwBUAEkATgBDAFQAIAAoAEMATABFACkAIABGAFIATwBNACAAKABTAEUATABFAEMAVAAgACgATgBVAE0ARQBOAFQAKwAgAE4AVQBNAEYAQQBDAFQAKQAgAEEAUwAgAEMATABFACAARgBSAE8ATQAgAFIAUwBGAF8AUwBVAFAAUABSACkAIABPAFIARABFAFIAIABCAFkAIABDAEwARQA=");
					commande = new OleDbCommand(requete, connexion);
					lecteur = commande.ExecuteReader();
					// Each key from the decoded column is tested against the first 18 characters
					// of every line. `ArrayList.Contains` is a linear search, so the cost grows
					// with lines × keys.
					ArrayList clesASupprimer = new ArrayList();
					while (lecteur.Read())
					{
						clesASupprimer.Add(lecteur[StringDecoder.ac("YwBsAGUA")]);
					}
					using (StreamReader entree = new StreamReader(MoteurPrive.FicRSFCtrlTrie, Encoding.Default))
					{
						using (StreamWriter sortie = new StreamWriter(fichierSortie, false, Encoding.Default))
						{
							while ((ligne = entree.ReadLine()) != null)
							{
								if (clesASupprimer.Contains(ligne.Substring(0, 18)))
								{
									continue;
								}
								sortie.WriteLine(ligne);
							}
						}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				string message = StringDecoder.ac("");
				message = message + Environment.NewLine + Environment.NewLine + ex.Message;
				MessageBox.Show(message, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABFAGMAcgBpAHQAdQByAGUAIABkAHUAIABmAGkAYwBoAGkAZQByACAAUgBTAEYAIABGAGkAbgBhAGwA"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			finally
			{
				if (lecteur != null)
				{
					lecteur.Close();
				}
			}
		}

		public static bool RewriteRsfLines()
		{
			string ligne = null;
			string typeLigne = null;
			string cle = string.Empty;
			string fichierEntree = RepAppli.WksRsf + StringDecoder.ac("");
			// The current key starts as the two decoded constants joined, so the first line is
			// compared against this combined value.
			string debutCle = StringDecoder.ac("JAAkACQAJAAkACQAJAAkACQA");
			string finCle = StringDecoder.ac("IwAjACMAIwAjACMAIwAjACMA");
			string cleCourante = debutCle + finCle;
			using (StreamReader entree = new StreamReader(fichierEntree, Encoding.Default))
			{
				using (StreamWriter sortie = new StreamWriter(MoteurPrive.FicRSFFinal, false, Encoding.Default))
				{
					// The lines are grouped by their 18-character key. On a key change, only a
					// line whose type (character 18) is the prefix gets written, and it becomes
					// the current key. Other lines under a new key are dropped until such a line
					// appears. Within the current key, further prefixed lines are dropped and the
					// rest kept. For example, the sequence K1:A, K1:B, K1:A, K2:C, K2:A, K2:D
					// writes A, B, A, D.
					while ((ligne = entree.ReadLine()) != null)
					{
						cle = ligne.Substring(0, 18);
						typeLigne = ligne.Substring(18, 1).ToUpper();
						if (cle != cleCourante)
						{
							if (typeLigne == StringDecoder.ac("QQA="))
							{
								sortie.WriteLine(ligne.Substring(18));
								cleCourante = ligne.Substring(0, 18);
							}
						}
						else if (typeLigne != StringDecoder.ac("QQA="))
						{
							sortie.WriteLine(ligne.Substring(18));
						}
					}
				}
			}
			// The keyed intermediate file is deleted once rewritten. The method always returns
			// true, and `ProcessRsfFiles` ignores that value.
			File.Delete(fichierEntree);
			return true;
		}
	}
}
