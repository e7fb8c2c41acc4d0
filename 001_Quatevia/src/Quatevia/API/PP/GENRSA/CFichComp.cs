/*
 * Turns two input files into Access-style tables and then into a fixed-width export. CreerTabCor
 * converts a source file through the native any2csvcpt routine, imports it and builds NOSEJ_NOSEQ,
 * which maps stay numbers to sequence numbers and entry dates. tt_MED joins its own imported rows
 * against that table, so it needs CreerTabCor to have run first. Both methods use the static
 * connection string set by the constructor and report failures through small integer codes.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Text;
using QUATEVIA.API.PP.UTILS;
using System.Runtime.InteropServices;
using QUATEVIA.API.PP.UTILS.BD;

namespace QUATEVIA.API.PP.GENRSA
{
	public class CFichComp
	{
		const int LG_MED = 53;

		/// <summary>
		/// Static, so every instance shares it and the most recently constructed instance decides
		/// which database both methods use.
		/// </summary>
		private static string sCnx;
		public CFichComp(string sCnxStr)
		{
			sCnx = sCnxStr;
		}

		/// <summary>
		/// Native conversion routine from the any2csv library, which writes sFicOut into sNomRepOut
		/// using the format file; callers treat 0 as success.
		/// </summary>
		[DllImport("any2csv", EntryPoint = "any2csvcpt", CallingConvention=CallingConvention.Cdecl)]
		private static extern int any2csvcpt
		  (string sNomFicEnt,  string sFicOut, string sNomRepOut, string sFic_Fmt);

		/// <summary>
		/// File.Delete does not throw for a missing file, so only a locked file or a bad directory
		/// makes this return false, which the caller reports as code 7.
		/// </summary>
		private static bool nettoyer_tt_TabCor(string sRepOut)
		{
			try
			{
				File.Delete(sRepOut + "\\tabcor.txt");
				File.Delete(sRepOut + "\\tabcor.log.txt");
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// Removes the intermediate files tt_MED writes before it creates them again.
		/// </summary>
		private static bool nettoyer_tt_MED(string sRepOut)
		{
			try
			{
				File.Delete(sRepOut + "\\med_ansi.txt");
				File.Delete(sRepOut + "\\med_ansi.log.txt");
				File.Delete(sRepOut + "\\med_pat.txt");
				File.Delete(sRepOut + "\\med_pat.log.txt");
				return true;
			}
			catch { return false; }


		}



		/// <summary>
		/// Returns 0 on success, 1 if the source file is missing, 2 if the format file is missing,
		/// 4 if conversion fails, 5 if the import fails and 7 if cleanup fails.
		/// </summary>
		public int CreerTabCor(string NomFic, string sFicFmt, string sRepOut)
		{
			// Attention : NomFic est le Path absolu

			if (!nettoyer_tt_TabCor(sRepOut)) return 7;

			if (File.Exists(NomFic))
			{
				if (File.Exists(sFicFmt))
				{
					if (any2csvcpt(NomFic, "tabcor.txt", sRepOut, sFicFmt)==0)
					{
						// Import fichier Texte CSV	
						AccesBD oBD = new AccesBD(sCnx);
						if (oBD.ImporterFichier(sRepOut + "\\tabcor.txt", "TABCOR", 1))
						{
							oBD.doREQ_ACT("DROP TABLE NOSEJ_NOSEQ");
							oBD.doREQ_ACT("CREATE TABLE NOSEJ_NOSEQ (NOSEJ TEXT(20),NOSEQ TEXT(5),DATENT TEXT(10),CPTENR TEXT(10))");
							oBD.doREQ_ACT("INSERT INTO NOSEJ_NOSEQ (NOSEJ,NOSEQ,DATENT,CPTENR) SELECT NOSEJ,NOSEQ,DATENT,CPTENR FROM TABCOR");
							oBD.doREQ_ACT("CREATE INDEX idx1 ON NOSEJ_NOSEQ(NOSEJ) WITH IGNORE NULL");
							oBD.doREQ_ACT("CREATE INDEX idx2 ON NOSEJ_NOSEQ(NOSEQ) WITH IGNORE NULL");
							oBD.doREQ_ACT("CREATE INDEX idx3 ON NOSEJ_NOSEQ(DATENT) WITH IGNORE NULL");
							oBD.doREQ_ACT("CREATE INDEX idx4 ON NOSEJ_NOSEQ(CPTENR) WITH IGNORE NULL");
							// Left-pads to eight characters before splitting, so "1032023" becomes
							// "01032023" and then "01/03/2023".
							oBD.doREQ_ACT("UPDATE NOSEJ_NOSEQ SET DATENT=RIGHT$('00000000'+DATENT,8)");
							oBD.doREQ_ACT("UPDATE NOSEJ_NOSEQ SET DATENT= LEFT$(DATENT,2)+'/'+MID$(DATENT,3,2)+'/'+RIGHT$(DATENT,4)");
							// Entry dates that still don't parse get a fixed placeholder, so the
							// DELAI arithmetic in tt_MED still has a date to work with.
							oBD.doREQ_ACT("UPDATE NOSEJ_NOSEQ SET DATENT='01/01/2053' WHERE NOT ISDATE(DATENT)"); 
						}
						else return 5; // Erreur importation fichier
					}
					else return 4; // Erreur Transcodage Fichier Format
				}
				else return 2; // Fichier format n'existe pas
			}
			else return 1; // Fichier source n'existe pas
			return 0; // Pas d'erreur
		}

                /// <summary>
                /// Returns -1 when the file has no usable line and 3 when the ANSI conversion
                /// fails; the other codes match CreerTabCor, plus 6 for a read error while writing
                /// the log.
                /// </summary>
                public int tt_MED(string sFINESS,string sAnnee,string Periode,string cheminFichierMedicaments, string sFicFmt, string sRepOut)
		{
			long nLgTot = 0, nLgMalFinie = 0, nModelDepass = 0;
			bool bReussite = false;
			QUATEVIA.API.PP.UTILS.Any2ansi oUtil = new Any2ansi();

			if (!nettoyer_tt_MED(sRepOut)) return 7;

			if (File.Exists(cheminFichierMedicaments))
			{
				if (File.Exists(sFicFmt))
				{
					// LG_MED is passed as both length arguments; the counters come back filled in
					// for the emptiness check below.
					if (oUtil.any2ansi(cheminFichierMedicaments, sRepOut + "\\med_ansi.txt",
						sRepOut + "\\med_ansi.log.txt", true, LG_MED, LG_MED, ref nLgTot, ref nLgMalFinie, ref nModelDepass) == 0)
					{
						// If every line is either malformed or over the limit, nothing usable is
						// left; an empty file gives 0 + 0 == 0 and also returns -1.
						if (nLgMalFinie + nModelDepass == nLgTot)
							return -1; // Fichier vide

						if (any2csvcpt(sRepOut + "\\med_ansi.txt", "med_pat.txt", sRepOut, sFicFmt)==0)
						{
							// Import fichier Texte CSV	
							AccesBD oBD = new AccesBD(sCnx);
							if (oBD.ImporterFichier(sRepOut + "\\med_pat.txt","MED_PAT",1))
							{
							    //Nettoyer lignes pourries
								oBD.doREQ_ACT("DROP TABLE MED_PAT_EXP");
						        oBD.doREQ_ACT("CREATE TABLE MED_PAT_EXP(CPTENR TEXT(10),FINESS TEXT(9),ADMNOSEJ TEXT(20),CODEUCD TEXT(9),QUANTITE TEXT(7),DATEDISP TEXT(10))");
						        oBD.doREQ_ACT("CREATE INDEX idx_med_1 ON MED_PAT(QUANTITE) WITH IGNORE NULL");
								// Keeps only whole-number quantities, without a dot or comma, so
								// the later Sum works on clean values.
								oBD.doREQ_ACT("INSERT INTO MED_PAT_EXP SELECT * FROM MED_PAT WHERE INSTR(1,QUANTITE,'.')=0 AND INSTR(1,QUANTITE,',')=0 AND ISNUMERIC(QUANTITE)");
								oBD.doREQ_ACT("CREATE INDEX idx_med_2 ON MED_PAT_EXP(FINESS) WITH IGNORE NULL");
								oBD.doREQ_ACT("CREATE INDEX idx_med_21 ON MED_PAT_EXP(CPTENR) WITH IGNORE NULL");
								oBD.doREQ_ACT("CREATE INDEX idx_med_22 ON MED_PAT_EXP(ADMNOSEJ) WITH IGNORE NULL");
								oBD.doREQ_ACT("CREATE INDEX idx_med_23 ON MED_PAT_EXP(DATEDISP) WITH IGNORE NULL");
								
								// Drops rows for other establishments; single quotes are doubled
								// so the value stays inside the SQL literal.
								oBD.doREQ_ACT("DELETE * FROM MED_PAT_EXP WHERE FINESS<>'"+(sFINESS ?? "").Replace("'", "''")+"'");
								// Missing dates get a sentinel before padding; the period filter
								// below skips rows that carry the sentinel.
								oBD.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDISP='01051968' WHERE DATEDISP IS NULL");
								oBD.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDISP=RIGHT$('00000000'+DATEDISP,8)");
								oBD.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDISP= LEFT$(DATEDISP,2)+'/'+MID$(DATEDISP,3,2)+'/'+RIGHT$(DATEDISP,4)");
								oBD.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDISP='01/05/1968' WHERE NOT ISDATE(DATEDISP)");
								string sJourDeb, dDateDeb, dDateFin;
								sJourDeb = "0101";
								dDateDeb = sAnnee + sJourDeb;
								string[] tit = { "0131", "0229","0331","0430","0531","0630",
										   "0731","0831","0930","1031","1130","1231"};

								// Periode must be between 0 and 12. A value of 0 means the whole
								// year, and anything else outside that range fails on the array
								// index.
								int iMois = Convert.ToInt32(Periode);
								if (iMois == 0) iMois = 12;
								
								// With sAnnee "2023" and Periode "03" the bounds are 20230101 and
								// 20230331. February uses 0229 in every year, which is only an
								// upper bound.
								dDateFin = sAnnee + tit[iMois-1];
                                
								string oReq = "DELETE * FROM MED_PAT_EXP WHERE (DATEDISP<>'01/05/1968') AND";
								// Rebuilds dd/mm/yyyy as yyyymmdd, so "15/03/2023" becomes
								// 20230315 and can be compared numerically.
								oReq += "	(CLNG(RIGHT(DATEDISP,4)+MID(DATEDISP,4,2)+LEFT(DATEDISP,2) )<" + dDateDeb + " OR ";
								oReq += " CLNG(RIGHT(DATEDISP,4)+MID(DATEDISP,4,2)+LEFT(DATEDISP,2) )>" + dDateFin + ")";
						
								oBD.doREQ_ACT(oReq);
						
								oBD.doREQ_ACT("DROP TABLE MED_PAT_SUM");
								oBD.doREQ_ACT("CREATE TABLE MED_PAT_SUM (FINESS TEXT(9),ADMNOSEJ TEXT(20),CODEUCD TEXT(9),QUANTITE DOUBLE,DATEDISP TEXT(10))");
								// Sums the quantities per establishment, stay and UCD code, and
								// keeps one dispensing date for each group.
								oBD.doREQ_ACT(@"INSERT INTO  MED_PAT_SUM SELECT MED_PAT_EXP.FINESS, MED_PAT_EXP.ADMNOSEJ, MED_PAT_EXP.CODEUCD, Sum(MED_PAT_EXP.QUANTITE) AS QUANTITE, First(MED_PAT_EXP.DATEDISP) AS DATEDISP
												FROM MED_PAT_EXP GROUP BY MED_PAT_EXP.FINESS, MED_PAT_EXP.ADMNOSEJ, MED_PAT_EXP.CODEUCD");
								oBD.doREQ_ACT("CREATE INDEX idx_med_24 ON MED_PAT_SUM(ADMNOSEJ) WITH IGNORE NULL");
								
								// Correspondance ADMNOSEJ-> SEQ
								oBD.doREQ_ACT("DROP TABLE EXP_MED");
								oBD.doREQ_ACT("CREATE TABLE EXP_MED (FINESS TEXT(9),NOSEQ TEXT(5),CODEUCD TEXT(9),NBRSS INTEGER,QUANTITE DOUBLE,MOIS TEXT(2),DELAI INTEGER)");
								string sReq = "INSERT INTO EXP_MED (FINESS,NOSEQ,CODEUCD,NBRSS,QUANTITE,MOIS,DELAI) ";
								// The inner join drops stays that have no match in NOSEJ_NOSEQ.
								// MOIS takes characters 4 and 5 of the dd/mm/yyyy date, and DELAI
								// is the number of days from entry to dispensing.
								sReq += " SELECT MED_PAT_SUM.FINESS, NOSEJ_NOSEQ.NOSEQ, MED_PAT_SUM.CODEUCD, 1, MED_PAT_SUM.QUANTITE,Mid$(MED_PAT_SUM.DATEDISP,4,2) AS MOIS, ";
								sReq += " CVDate(MED_PAT_SUM.DATEDISP)-CVDate(NOSEJ_NOSEQ.DATENT) AS DELAI ";
								sReq += " FROM MED_PAT_SUM INNER JOIN NOSEJ_NOSEQ ON MED_PAT_SUM.ADMNOSEJ = NOSEJ_NOSEQ.NOSEJ";
								oBD.doREQ_ACT(sReq);
								
								oBD.doREQ_ACT("CREATE INDEX idx_med_3 ON EXP_MED(QUANTITE) WITH IGNORE NULL");
								oBD.doREQ_ACT("CREATE INDEX idx_med_4 ON EXP_MED(DELAI) WITH IGNORE NULL");
								oBD.doREQ_ACT("CREATE INDEX idx_med_5 ON EXP_MED(NOSEQ) WITH IGNORE NULL");
								oBD.doREQ_ACT("UPDATE EXP_MED SET TOT_QUANTITE=999999999 WHERE TOT_QUANTITE>999999999");
								// A negative delay blanks the month; the export writes blanks for
								// both fields in that case.
								oBD.doREQ_ACT("UPDATE EXP_MED SET MOIS='  ' WHERE DELAI<0");
								bReussite = true;
							}
							else return 5; // Erreur importation fichier
						}
						else return 4; // Erreur Transcodage Fichier Format
					}
					else return 3; // Erreur Transcodage Format Ansi
				}
				else return 2; // Fichier format n'existe pas
			}
			else return 1; // Fichier source n'existe pas


			if (bReussite)
			{
				// Ecriture du fichier Texte ACE
				StreamWriter StreamEcr = new StreamWriter(sRepOut + "\\med_pat_exp.txt", false, System.Text.Encoding.Default);

			
				// ACE = FINESS + ANNEE + NUM DOSSIER + CODE UCD + NB UCD + NBR_JOUR
			  	string sReqLect = "SELECT * FROM EXP_MED ORDER BY NOSEQ";
			  	// Reads through a separate OleDb connection built from the same connection string.
			  	OleDbConnection connection = new OleDbConnection(sCnx);
			  	OleDbCommand command = new OleDbCommand(sReqLect, connection);
			  	connection.Open();

			  	// Execute the DataReader and access the data.
			  	OleDbDataReader reader = command.ExecuteReader();
			  	int nLg=0;
			  	string sDelai="",sMois="";
			  	int iDelai=-1;

				while (reader.Read())
				{	
					nLg++;
					// The delay is capped at 9999 so it fits four digits: 12 becomes "0012".
					iDelai = Math.Min(9999, Convert.ToInt32(reader["DELAI"]));
					if (iDelai >= 0) 
					{
						sDelai = iDelai.ToString().PadLeft(4, '0');
						sMois = reader["MOIS"].ToString().PadLeft(2, '0');
					} 
					else
					{
						sDelai = "    ";
						sMois = "  ";
					}
        			// Layout: FINESS, "J05", four-digit year, two-digit period, NOSEQ padded to
        			// 10, NBRSS to 6, CODEUCD space-padded to 9, QUANTITE to 9, then month and
        			// delay. PadLeft never truncates, so longer values widen the line.
        			StreamEcr.WriteLine(string.Format("{0}J05{1}{2}{3}{4}{5}{6}{7}{8}",
										sFINESS,sAnnee.PadLeft(4,'0'),Periode.PadLeft(2,'0'),reader["NOSEQ"].ToString().PadLeft(10,'0'),
										 reader["NBRSS"].ToString().PadLeft(6,'0'), reader["CODEUCD"].ToString().PadLeft(9,' '), 
										 reader["QUANTITE"].ToString().PadLeft(9,'0'), sMois, sDelai));
				}
				reader.Close();
				StreamEcr.Close();

				
				// An export with no rows is removed instead of being left as an empty file.
				if (nLg == 0)
				{
					File.Delete(sRepOut + "\\med_pat_exp.txt");
				}
				// Ecriture du fichier d'erreur
				 StreamWriter StreamErr = new StreamWriter(sRepOut + "\\med_pat.log.txt", false, Encoding.Default);
				AccesBD oBD = new AccesBD(sCnx);
	            try
				{
					// Removing unmatched stays from MED_PAT_EXP makes the next query list them
					// among the rows that were not exported.
					oBD.doREQ_ACT("DELETE * FROM  MED_PAT_EXP WHERE CPTENR  IN (SELECT MED_PAT_EXP.CPTENR\r\n\t\t\t\t\t\t\t\t\t\tFROM MED_PAT_EXP LEFT JOIN NOSEJ_NOSEQ ON MED_PAT_EXP.ADMNOSEJ = NOSEJ_NOSEQ.NOSEJ\r\n\t\t\t\t\t\t\t\t\t\tWHERE (((NOSEJ_NOSEQ.NOSEQ) Is Null)))");

					StreamErr.WriteLine("--------------------------------------------------------------------");
					StreamErr.WriteLine("Enregistrements médicament non exportés");
					StreamErr.WriteLine("--------------------------------------------------------------------");
					StreamErr.WriteLine("FINESS;Num sej HAD;Code UCD;Nb UCD administrées;Date");

					// Lists every imported row that was dropped, whether by the quantity,
					// establishment or period filters or for lacking a stay match. The command is
					// reused after the first reader was closed.
					command.CommandText = "SELECT * FROM  MED_PAT WHERE CPTENR NOT  IN (SELECT med_PAT_EXP.CPTENR FROM MED_PAT_EXP)";
					reader = command.ExecuteReader();
					while (reader.Read())
					{	
						StreamErr.WriteLine (string.Format("{0};{1};{2};{3};{4}",
							reader["FINESS"].ToString(), reader["ADMNOSEJ"].ToString(),
							reader["CODEUCD"].ToString(),reader["QUANTITE"].ToString(),
							reader["DATEDISP"].ToString()));
					}
				}
				catch(Exception e) 
				{
					// Shows the error and returns 6; the finally block still closes the log, the
					// reader, the command and the connection.
					MessageBox.Show("Erreur de lecture : "+e.Message);
					return 6;
				}
				finally
				{
					StreamErr.Close();
					reader.Close();
					command.Dispose();
					connection.Close();
				}
				
			}
			return 0; // Pas d'erreur

		}




		
	}
}
