/*
 * Rewrites the final RSF file into a new file, keeping only records whose entry and invoice
 * numbers appear in the TRA table and putting that pair's sequence numbers in place of those
 * numbers. TRA must load through TraiterRPSS.ChargerFicTra first. The distinct TRA keys are then
 * read into memory, the input is streamed line by line, and the first character picks which fixed
 * slices of each line are copied. Each A line decides whether it and the lines that follow it are
 * written.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	class AnonymisationRSF
	{
		/// <summary>
		/// Returns true after the last line is read; the finally block closes the reader, the
		/// connection and both files on every path.
		/// </summary>
		public static bool CreerRSFAnonymise()
		{
			OleDbConnection ConnectioSQL = null;
			OleDbCommand Commande = null;
			OleDbDataReader Lecteur = null;
			StreamReader SrFicRSFDépan = null;
			StreamWriter SwFicRSANONYM = null;
			string Ligne = null;
			string LigneTemp = null;
			string TypeLigne;
			// One-based count of lines read, shown in the error message; it is incremented before
			// the line is handled, so it names the failing line, and it is still 0 if the failure
			// happens before reading starts.
			double NoLigne = 0;
			string ClePetit = string.Empty;
			// Carries across lines: each A line sets it and ClePetit, and the lines that follow
			// reuse both; it starts false, so lines before the first A line are skipped.
			bool find = false;

			try
			{
				QUATEVIA.API.PP.UTILS.BD.AccesBD AccesBDTemp = new QUATEVIA.API.PP.UTILS.BD.AccesBD(Moteur.ChaineProviderBddPaprica);
				if (!TraiterRPSS.ChargerFicTra())
					return false;

				ConnectioSQL = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				ConnectioSQL.Open();
				// Each key is NUMENT and NUMFACT concatenated, and it must equal the 18-character
				// key built from an A line below.
				string ReqSql = "SELECT DISTINCT (CLE) FROM (SELECT (NUMENT+ NUMFACT) AS CLE, NUMSEQENT, NUMSEQFACT FROM TRA GROUP BY NUMENT, NUMFACT, NUMSEQENT, NUMSEQFACT ORDER BY NUMENT, NUMFACT, NUMSEQENT, NUMSEQFACT DESC)";
				Commande = new OleDbCommand(ReqSql, ConnectioSQL);
				Lecteur = Commande.ExecuteReader();
				ArrayList aList = new ArrayList();

				while (Lecteur.Read())
				{
					aList.Add(Lecteur["cle"]);
				}

				SrFicRSFDépan = new StreamReader(MoteurPrive.FicRSFFinal, System.Text.Encoding.Default);
				SwFicRSANONYM = new StreamWriter(Moteur.FichierRSFA, false, System.Text.Encoding.Default);
				while ((Ligne = SrFicRSFDépan.ReadLine()) != null)
				{
					NoLigne++;
					// ToUpper lets lower-case record types match; an empty line makes Substring
					// throw and ends the run through the catch.
					TypeLigne = Ligne.Substring(0, 1).ToUpper();
					if (TypeLigne == "A")
					{
						// Entry number at offsets 20–28 and invoice number at 48–56, each trimmed
						// and zero-padded to 9, e.g. ' 12345' and '678' give '000012345000000678'.
						ClePetit = Ligne.Substring(20, 9).Trim().PadLeft(9, '0') + Ligne.Substring(48, 9).Trim().PadLeft(9, '0');

						if (aList.Contains(ClePetit))
							find = true;
						else find = false;

						if (find == true)
						{
							LigneTemp = Ligne.Substring(0, 19);
							// Quotes in the key are doubled so the SQL literal stays well formed;
							// the same lookup is repeated for every following line of the group.
							LigneTemp = LigneTemp + AccesBDTemp.doREQ_SEL("SELECT FIRST(NUMSEQENT+NUMSEQFACT) FROM TRA WHERE NUMENT+NUMFACT ='" + ClePetit.Replace("'", "''") + "'").ToString();
							// The written A line is the first 19 characters, the sequences,
							// selected fixed fields, everything from offset 91 on, and 23 trailing
							// spaces.
							LigneTemp = LigneTemp + Ligne.Substring(77, 6) + Ligne.Substring(85, 6);
							LigneTemp = LigneTemp + Ligne.Substring(19, 1) + Ligne.Substring(29, 1);
							LigneTemp = LigneTemp + Ligne.Substring(57, 6) + Ligne.Substring(64, 2);
							LigneTemp += Ligne.Substring(91);
							LigneTemp += " ".PadLeft(23);
							SwFicRSANONYM.WriteLine(LigneTemp);
						}
					}
					else
					{
						// Lines whose type matches no case below are not written, even inside a
						// kept group.
						if (find == true)
						{
							LigneTemp = Ligne.Substring(0, 19);
							LigneTemp = LigneTemp + AccesBDTemp.doREQ_SEL("SELECT FIRST(NUMSEQENT+NUMSEQFACT) FROM TRA WHERE NUMENT+NUMFACT ='" + ClePetit.Replace("'", "''") + "'").ToString();
							switch (TypeLigne)
							{
								case "B":
									LigneTemp = LigneTemp + Ligne.Substring(62, 6) + Ligne.Substring(70, 6);
									LigneTemp += Ligne.Substring(55, 5);
									LigneTemp += Ligne.Substring(76);
									SwFicRSANONYM.WriteLine(LigneTemp);
									break;
								case "I":
									LigneTemp = LigneTemp + Ligne.Substring(57, 6) + Ligne.Substring(65, 6);
									LigneTemp += Ligne.Substring(71);
									SwFicRSANONYM.WriteLine(LigneTemp);
									break;
								case "P":
									LigneTemp += Ligne.Substring(57, 6);
									LigneTemp += Ligne.Substring(63);
									SwFicRSANONYM.WriteLine(LigneTemp);
									break;
								case "H":
									LigneTemp += Ligne.Substring(55, 6);
									LigneTemp += Ligne.Substring(63);
									SwFicRSANONYM.WriteLine(LigneTemp);
									break;
								case "C":
									LigneTemp += Ligne.Substring(63, 6);
									LigneTemp += Ligne.Substring(55, 6);
									LigneTemp += Ligne.Substring(69);
									SwFicRSANONYM.WriteLine(LigneTemp);
									break;
								case "M":
									// The act code gets a trailing '0' before it is checked
									// against the 8-character group code at offset 60, and the
									// result becomes a one-character flag '1' or '0' ahead of the
									// copied fields.
									string CodeActe = Ligne.Substring(68, 13).Trim() + "0";
									string CodeGroupe = Ligne.Substring(60, 8);
									if (CCAM.TestCompatibilite(CodeActe, CodeGroupe))
										LigneTemp += "1";
									else
										LigneTemp += "0";
									LigneTemp += Ligne.Substring(62, 6);
									LigneTemp += Ligne.Substring(55, 5);
									LigneTemp += Ligne.Substring(68);
									SwFicRSANONYM.WriteLine(LigneTemp);
									break;
								case "L":
									// Only seven fixed slices are kept, five of them 16 characters
									// wide at offsets 62 to 134, so the line must have at least
									// 150 characters or Substring throws.
									LigneTemp += Ligne.Substring(43, 3);
									LigneTemp += Ligne.Substring(55, 5);
									LigneTemp += Ligne.Substring(62, 16);
									LigneTemp += Ligne.Substring(80, 16);
									LigneTemp += Ligne.Substring(98, 16);
									LigneTemp += Ligne.Substring(116, 16);
									LigneTemp += Ligne.Substring(134, 16);
									SwFicRSANONYM.WriteLine(LigneTemp);
									break;
							}
						}
					}
				}
				return true;
			}
			catch (Exception Ex)
			{
				string Mess;

				Mess = "Une erreur s'est produite lors de la création des RSF anonymisés. ";
				Mess += "N° ligne : " + NoLigne + System.Environment.NewLine;
				Mess += "Le traitement ne peut pas continuer. L'erreur est la suivante : ";
				Mess += System.Environment.NewLine + System.Environment.NewLine + Ex.Message;

				MessageBox.Show(Mess, "PAPRICA - Anonymisation des RSF", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (Lecteur != null) Lecteur.Close();
				if (ConnectioSQL != null) ConnectioSQL.Close();
				if (SrFicRSFDépan != null) SrFicRSFDépan.Close();
				if (SwFicRSANONYM != null) SwFicRSANONYM.Close();
			}
		}
	}
}
