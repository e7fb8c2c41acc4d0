/*
 * Builds database tables from converted input files, then writes a fixed-width medication export
 * plus a log of the records left out. Each public method checks its input and format files and
 * converts the input through a native routine into a text file in the output directory. It then
 * imports that file through AccesBD and reshapes it with SQL statements. CreerTabCor fills
 * NOSEJ_NOSEQ, Creer_RAPSS_Admin fills RAPSS_ADM and ImporterCodesUCD fills LISTE_UCD; tt_MED
 * reads all three, so they must run first against the same database. The connection string and the
 * UCD-loaded flag are static and shared by every instance, and results come back as integer codes
 * with 0 for success.
 */
using System;
using System.Runtime.InteropServices;
using QUATEVIA.API.PP.UTILS.BD;
using QUATEVIA.API.PP.UTILS;
using System.IO;
using System.Data.OleDb;
using System.Text;

namespace Quatevia.Pmsi.Paprica.Libttficpat
{
	// Librairie de composition des fichiers de temps très court
	// PMSI HAD
	// Fichiers constitués : TABCOR, RSS_ADM, MED_PAT, MED

	public class CFichComp
	{
        /// <summary>
        /// Used only as both length arguments of the ANSI conversion in tt_MED.
        /// </summary>
        private const int LG_MED = 105;

        /// <summary>
        /// Static, so the last constructed instance sets the connection string used by every
        /// instance and by every AccesBD and OleDb connection opened below.
        /// </summary>
        private static string sCnx;

        /// <summary>
        /// Callers pass the input file, the output file name, the output directory and the format
        /// file, and treat a return of 0 as success and anything else as error 4.
        /// </summary>
        [DllImport("any2csv", CallingConvention = CallingConvention.Cdecl)]
        private static extern int any2csvcpt(string sNomFicEnt, string sFicOut, string sNomRepOut, string sFic_Fmt);

        /// <summary>
        /// Only stores the connection string; no database or file is touched until a method is
        /// called.
        /// </summary>
        public CFichComp(string sCnxStr)
		{
            sCnx = sCnxStr;
		}

		/// <summary>
		/// Removes earlier CreerTabCor outputs so a stale tabcor.txt is never imported; File.Delete
		/// ignores files that do not exist, so false comes only from an exception such as a missing
		/// directory or a locked file.
		/// </summary>
		private static bool nettoyer_tt_TabCor(string sRepOut) 
		{ 
			try 
			{ 
				File.Delete(sRepOut + "\\tabcor.txt"); 
				File.Delete(sRepOut + "\\tabcor.log.txt"); 
				return true; 
			} 
			catch 
			{ 
				return false; 
			} 
		}

		/// <summary>
		/// Same pattern for the RAPSS_ADM conversion output; false makes Creer_RAPSS_Admin return
		/// 7.
		/// </summary>
		private static bool nettoyer_tt_RAPSS_ADM(string sRepOut) 
		{ 
			try 
			{ 
				File.Delete(sRepOut + "\\rapss_adm.txt"); 
				return true; 
			} 
			catch 
			{ 
				return false; 
			} 
		}

		/// <summary>
		/// Clears both tt_MED conversion outputs and their logs, including med_pat.log.txt, which
		/// tt_MED rewrites at its end; med_pat_exp.txt is not listed here and is overwritten later
		/// instead.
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
			catch 
			{ 
				return false; 
			} 
		}

		/// <summary>
		/// PMSI HAD : Création de la table des correspondances NO_SEJ - NO_SEQ en partant du fichier PMSI-HAD/PATIENT/TABCOR
		/// </summary>
		/// <param name="ficNoSejNoSeq">fichier NO_SEJ NO_SEQ</param>
		/// <param name="ficFmt">fichier descriptif du format</param>
		/// <param name="repOut">répertoire de sortie des fichiers intermédiaires</param>
		/// <returns>0 : OK, 1 : fichier d'entrée absent, 2 : fichier descriptif du format absent, 4 : erreur de conversion du fichier, 5 : erreur à l'import dans la base, 7 : problème de nettoyage des fichiers résultats précédents.</returns>
		public int CreerTabCor(string ficNoSejNoSeq, string ficFmt, string repOut)
		{
            int retVal; 
			
			// Cleanup runs before any file check, so even a call with a missing input removes the
			// previous results.
			if (!nettoyer_tt_TabCor(repOut)) 
			{ 
				return 7; 
			}
			
			if (File.Exists(ficNoSejNoSeq))
			{
				if (File.Exists(ficFmt))
				{
							// Writes tabcor.txt into repOut; the import below reads it back from
							// that exact path.
							retVal = any2csvcpt(ficNoSejNoSeq, "tabcor.txt", repOut, ficFmt);
							if (retVal == 0) //NI_OK
							{
                                AccesBD acc = new AccesBD(sCnx);
								if (acc.ImporterFichier(repOut + "\\tabcor.txt","TABCOR",1))
								{
                                    // NOSEJ_NOSEQ is dropped and rebuilt from TABCOR on every
                                    // successful import, so it reflects only the latest file.
                                    acc.doREQ_ACT("DROP TABLE NOSEJ_NOSEQ");
                                    acc.doREQ_ACT("CREATE TABLE NOSEJ_NOSEQ (NOSEJ TEXT(20),NOSEQ TEXT(5),DATENT TEXT(10),CPTENR TEXT(10))");
									acc.doREQ_ACT("INSERT INTO NOSEJ_NOSEQ (NOSEJ,NOSEQ,DATENT,CPTENR) SELECT NOSEJ,NOSEQ,DATENT,CPTENR FROM TABCOR");
									acc.doREQ_ACT("CREATE INDEX idx5 ON NOSEJ_NOSEQ(NOSEJ) WITH IGNORE NULL");
									acc.doREQ_ACT("CREATE INDEX idx6 ON NOSEJ_NOSEQ(NOSEQ) WITH IGNORE NULL");
									acc.doREQ_ACT("CREATE INDEX idx7 ON NOSEJ_NOSEQ(DATENT) WITH IGNORE NULL");
									acc.doREQ_ACT("CREATE INDEX idx8 ON NOSEJ_NOSEQ(CPTENR) WITH IGNORE NULL");

									// Ajouter le format date
									acc.doREQ_ACT("UPDATE NOSEJ_NOSEQ SET DATENT=RIGHT$('00000000'+DATENT,8)");
									// Together with the padding above, turns DDMMYYYY text into
									// DD/MM/YYYY: a value 1052009 that lost its leading zero
									// becomes 01052009, then 01/05/2009. tt_MED subtracts this
									// date from the administration date to get DELAI.
									acc.doREQ_ACT("UPDATE NOSEJ_NOSEQ SET DATENT= LEFT$(DATENT,2)+'/'+MID$(DATENT,3,2)+'/'+RIGHT$(DATENT,4)");
									// Anything still not a valid date gets a fixed fallback, so
									// every DATENT holds a parseable date for the date arithmetic
									// in tt_MED.
									acc.doREQ_ACT("UPDATE NOSEJ_NOSEQ SET DATENT='01/01/2053' WHERE NOT ISDATE(DATENT)");
								}
								else
								{
									// The import failing returns before the DROP, so NOSEJ_NOSEQ
									// keeps the previous run's content.
									return 5;
								}
							}
							else
							{
								return 4;
							}
				}
				else
				{
					return 2;
				}
			}
			else
			{
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// PMSI HAD : Création de la table des RSS administratif en partant du fichier PMSI-HAD/PATIENT/RAPSS_ADM
		/// </summary>
		/// <param name="FicRAPSS">fichier des RSS administratifs</param>
		/// <param name="ficFmt">fichier descriptif du format</param>
		/// <param name="repOut">répertoire de sortie des fichiers intermédiaires</param>
		/// <returns>0 : OK, 1 : fichier d'entrée absent, 2 : fichier descriptif du format absent, 4 : erreur de conversion du fichier, 5 : erreur à l'import dans la base, 7 : problème de nettoyage des fichiers résultats précédents.</returns>

		public int Creer_RAPSS_Admin(string FicRAPSS, string ficFmt, string repOut)
		{
            int retVal;
			
			if (!nettoyer_tt_RAPSS_ADM(repOut)) 
			{ 
				return 7; 
			}
			
			if (File.Exists(FicRAPSS))
			{
				if (File.Exists(ficFmt))
				{
							retVal = any2csvcpt(FicRAPSS, "rapss_adm.txt", repOut, ficFmt);
							if (retVal == 0) //NI_OK
							{
                                AccesBD acc = new AccesBD(sCnx);
                                // Both tables are dropped and RAPSS_ADM recreated before the
                                // import, so an import failure (return 5) leaves RAPSS_ADM empty
                                // rather than holding the previous run's rows.
                                acc.doREQ_ACT("DROP TABLE RAPSS_ADM_IMP");
                                acc.doREQ_ACT("DROP TABLE RAPSS_ADM");
                                acc.doREQ_ACT("CREATE TABLE RAPSS_ADM (NOSEJ TEXT(20),NOSEQ TEXT(5),NOSEQUENCE INTEGER,NOSSEQ INTEGER,DATEDEBSSEQ TEXT(10),DATEFINSSEQ TEXT(10))");
								if (acc.ImporterFichier(repOut + "\\rapss_adm.txt","RAPSS_ADM_IMP",1))
								{
                                    // Trimming NOSEJ here lets the plain equality joins on
                                    // RAPSS_ADM.NOSEJ in tt_MED match values imported with padding
                                    // spaces.
                                    acc.doREQ_ACT("UPDATE RAPSS_ADM_IMP SET NOSEJ=TRIM(NOSEJ)");
									// Copies the rows while rewriting both sub-sequence dates from
									// DDMMYYYY to DD/MM/YYYY, for example 15032009 becomes
									// 15/03/2009; tt_MED later turns them back into a YYYYMMDD
									// number to compare with administration dates.
									acc.doREQ_ACT("INSERT INTO RAPSS_ADM (NOSEJ,NOSEQ,NOSEQUENCE,NOSSEQ,DATEDEBSSEQ,DATEFINSSEQ) SELECT NOSEJ,NOSEQ,NOSEQUENCE,NOSSEQ,LEFT$(DATEDEBSSEQ,2)+'/'+MID$(DATEDEBSSEQ,3,2)+'/'+RIGHT$(DATEDEBSSEQ,4), LEFT$(DATEFINSSEQ,2)+'/'+MID$(DATEFINSSEQ,3,2)+'/'+RIGHT$(DATEFINSSEQ,4) FROM RAPSS_ADM_IMP");

									// Invalid start or end dates get the same fallback used in
									// NOSEJ_NOSEQ, so the CLNG conversions in tt_MED see a
									// well-formed date on every row.
									acc.doREQ_ACT("UPDATE RAPSS_ADM SET DATEDEBSSEQ='01/01/2053' WHERE NOT ISDATE(DATEDEBSSEQ)");
									acc.doREQ_ACT("UPDATE RAPSS_ADM SET DATEFINSSEQ='01/01/2053' WHERE NOT ISDATE(DATEFINSSEQ)");

									// Ajouter des index
									acc.doREQ_ACT("CREATE INDEX idx1 ON RAPSS_ADM(NOSEJ) WITH IGNORE NULL");
									acc.doREQ_ACT("CREATE INDEX idx2 ON RAPSS_ADM(NOSEQ) WITH IGNORE NULL");
									acc.doREQ_ACT("CREATE INDEX idx3 ON RAPSS_ADM(NOSEQUENCE) WITH IGNORE NULL");
									acc.doREQ_ACT("CREATE INDEX idx4 ON RAPSS_ADM(NOSSEQ) WITH IGNORE NULL");
								}
								else
								{
									return 5;
								}
							}
							else
							{
								return 4;
							}
				}else{
					return 2;
				}
			}else{
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Converts the medication file, filters its records into MED_PAT_EXP, builds EXP_MED
		/// joined with NOSEJ_NOSEQ, writes med_pat_exp.txt and logs the records left out. annee is
		/// the four-digit year and per the month number. Returns 0 on success, 1 or 2 for a missing
		/// medication or format file, 3 when the ANSI conversion fails, 4 and 5 for conversion and
		/// import errors, 6 when the log cannot be written, 7 when cleanup fails and -1 from the
		/// line-count check.
		/// </summary>
		public int tt_MED(string finess, string annee, string per, string ficMed, string ficFmt, string repOut)
		{
			long nblgF = 0, nblgOK = 0, nblgKO = 0;
			bool bOK = false;
            long st;
			Any2ansi any2ansi = new Any2ansi();
            
            if (!nettoyer_tt_MED(repOut)) 
			{ 
				return 7; 
			}

			if (File.Exists(ficMed))
			{
				if (File.Exists(ficFmt))
				{
					// Export des médicaments
					st = any2ansi.any2ansi(ficMed,repOut + "\\med_ansi.txt",repOut + "\\med_ansi.log.txt",true,LG_MED,LG_MED,ref nblgF, ref nblgOK, ref nblgKO);
					if (st == 0) //NI_OK
					{
						if (nblgOK+nblgKO == nblgF)
						{
							return -1;//WNI_FORMATVIDE;
						}
                        // This conversion reads the ANSI copy, not ficMed, and writes med_pat.txt,
                        // which is then imported as MED_PAT.
                        st = any2csvcpt(repOut + "\\med_ansi.txt", "med_pat.txt", repOut, ficFmt);
						if (st == 0) //NI_OK
						{
                            AccesBD acc = new AccesBD(sCnx);
							if (acc.ImporterFichier(repOut + "\\med_pat.txt","MED_PAT",1))
							{
								// Copier les médicaments remplissant les conditions dans la table exportable
                                acc.doREQ_ACT("DROP TABLE MED_PAT_EXP");
                                acc.doREQ_ACT("CREATE TABLE MED_PAT_EXP(CPTENR TEXT(10),FINESS TEXT(9),TYPEPREST TEXT(2),ADMNOSEJ TEXT(20),NORUM TEXT(10),DATEDEB TEXT(10),DATEFIN TEXT(10),CODEUCD TEXT(15),NOMBRE TEXT(10),MONTANT TEXT(10), VALIDINIT TEXT(1))");
                                acc.doREQ_ACT("CREATE INDEX idx_med_1 ON MED_PAT(NOMBRE) WITH IGNORE NULL");
								acc.doREQ_ACT("CREATE INDEX idx_med_11 ON MED_PAT(MONTANT) WITH IGNORE NULL");
								// Only rows whose NOMBRE and MONTANT are numeric with no '.' or
								// ',' reach MED_PAT_EXP: 12 passes, 12.5 or 12,5 does not. The
								// rest stay only in MED_PAT and show up in the not-exported log.
								acc.doREQ_ACT("INSERT INTO MED_PAT_EXP SELECT * FROM MED_PAT WHERE INSTR(1,NOMBRE,'.')=0 AND INSTR(1,NOMBRE,',')=0 AND ISNUMERIC(NOMBRE) AND INSTR(1,MONTANT,'.')=0 AND INSTR(1,MONTANT,',')=0 AND ISNUMERIC(MONTANT)");
								acc.doREQ_ACT("CREATE INDEX idx_med_2 ON MED_PAT_EXP(FINESS) WITH IGNORE NULL");
                                acc.doREQ_ACT("CREATE INDEX idx_med_21 ON MED_PAT_EXP(CPTENR) WITH IGNORE NULL");
                                acc.doREQ_ACT("CREATE INDEX idx_med_22 ON MED_PAT_EXP(ADMNOSEJ) WITH IGNORE NULL");
                                acc.doREQ_ACT("CREATE INDEX idx_med_23 ON MED_PAT_EXP(DATEDEB) WITH IGNORE NULL");
								//SUPPRIMER LES ENREGISTREMENTS DONT LE FINESS NE CORRESPOND PAS ...
								acc.doREQ_ACT("DELETE * FROM MED_PAT_EXP WHERE FINESS<>'" + (finess ?? "").Replace("'", "''") + "'");
								//SUPPRIMER LES ENREGISTREMENTS DONT LE TYPEPREST NE CORRESPOND PAS ...
								acc.doREQ_ACT("DELETE * FROM MED_PAT_EXP WHERE TYPEPREST<>'01' AND (TYPEPREST<>'06')");
								//VALEUR PAR DEFAUT POUR DATEADMIN ...
                                acc.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDEB='01051968' WHERE DATEDEB IS NULL");
                                // A missing DATEDEB got the placeholder 01051968 just above; this
                                // pads short values to eight digits and the next statement inserts
                                // slashes, so 1032009 becomes 01032009, then 01/03/2009.
                                acc.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDEB=RIGHT$('00000000'+DATEDEB,8)");
                                acc.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDEB= LEFT$(DATEDEB,2)+'/'+MID$(DATEDEB,3,2)+'/'+RIGHT$(DATEDEB,4)");
                                // Unparseable dates also become 01/05/1968. From here on that
                                // value marks a missing date: the period filter and the
                                // sub-sequence check skip it, and the second log section lists
                                // those rows.
                                acc.doREQ_ACT("UPDATE MED_PAT_EXP SET DATEDEB='01/05/1968' WHERE NOT ISDATE(DATEDEB)");
								//SUPPRIMER LES ENREGISTREMENTS DONT DATEADMIN SUPERIEUR A LA FIN DE LA PERIODE ...
								string dateDeb, dateFin;
								dateDeb = annee + "0101";
								string[] monthsDay = new string[12] {"0131","0228","0331","0430","0531","0630","0731","0831","0930","1031","1130","1231"};
                                // Convert.ToInt32 throws on non-numeric per; per 13, or any value
                                // outside 1 to 12, is treated as month 12, so the period ends on
                                // 1231 of annee.
                                int mMonth = Convert.ToInt32(per);
                                if (mMonth < 1 || mMonth > 12)
                                {
                                    mMonth = 12;
                                }
                                // The last day of the period as YYYYMMDD, for example annee 2009
                                // with per 03 gives 20090331. February ends on the 29th in a leap
                                // year.
                                dateFin = annee + (mMonth == 2 && DateTime.IsLeapYear(Convert.ToInt32(annee)) ? "0229" : monthsDay[mMonth-1]);
								// Removes dated rows administered after the period end by
								// rebuilding DD/MM/YYYY as a YYYYMMDD number: 15/04/2009 gives
								// 20090415, which is above 20090331 for per 03, so the row is
								// deleted.
								string sqlreq = "DELETE * FROM MED_PAT_EXP WHERE (DATEDEB<>'01/05/1968') AND ";
								sqlreq = sqlreq + " CLNG(RIGHT(DATEDEB,4) + MID(DATEDEB,4,2) + LEFT(DATEDEB,2) )>" + dateFin;
								acc.doREQ_ACT(sqlreq);						
								//CHERCHER LE NORSS CORRESPONDANT A LA DATE D'ADMINISTRATION 
								//AJOUTER DES INDEX P/R A NOSEJ
								acc.doREQ_ACT("CREATE INDEX idxMedPatExpAdmNoSej ON MED_PAT_EXP(ADMNOSEJ) WITH IGNORE NULL");
								acc.doREQ_ACT("CREATE INDEX idxRapssAdmNoSej ON RAPSS_ADM(NOSEJ) WITH IGNORE NULL");

                                OleDbConnection cnx = null;
                                OleDbCommand cmd = null;
                                OleDbDataReader retour = null;
                                OleDbConnection cnx1 = null;
                                OleDbCommand cmd1 = null;
                                OleDbDataReader retour1 = null;

                                string reqMed = string.Empty;

                                try
                                {
                                    reqMed = "SELECT CPTENR,ADMNOSEJ,DATEDEB FROM MED_PAT_EXP ";
                                    reqMed += "WHERE DATEDEB <>'01/05/1968'";
                                    reqMed += "ORDER BY ADMNOSEJ ";


                                    // Two connections: the outer reader keeps cnx busy for the
                                    // whole loop, so each per-row lookup runs on cnx1, while
                                    // deletions go through acc.
                                    cnx = new OleDbConnection(sCnx);
                                    cnx.Open();

                                    cnx1 = new OleDbConnection(sCnx);

                                    cmd = new OleDbCommand(reqMed, cnx);
                                    retour = cmd.ExecuteReader();
                                    cnx1.Open();

                                    string noAdminSej = String.Empty;
                                    // Rows come ordered by ADMNOSEJ; each one is kept only if some
                                    // RAPSS_ADM sub-sequence of the same stay has start and end
                                    // dates that enclose its administration date.
                                    while (retour.Read())
                                    {
                                        noAdminSej = retour["ADMNOSEJ"].ToString();
                                        String dateadm = retour["DATEDEB"].ToString();
                                        // Reorders DD/MM/YYYY into a YYYYMMDD integer, for example
                                        // 07/02/2009 gives 20090207, so dates compare as numbers;
                                        // this relies on every dated DATEDEB having the
                                        // ten-character form produced above.
                                        Int64 iDateAdmin = Convert.ToInt32(dateadm.Substring(6, 4) + dateadm.Substring(3, 2) + dateadm.Substring(0, 2));
                                        string reqRapssAdmin = "SELECT DISTINCT MED_PAT_EXP.ADMNOSEJ, ";
                                        reqRapssAdmin += "RAPSS_ADM.NOSEQUENCE, RAPSS_ADM.NOSSEQ ";
                                        reqRapssAdmin += "FROM MED_PAT_EXP INNER JOIN RAPSS_ADM on MED_PAT_EXP.ADMNOSEJ = RAPSS_ADM.NOSEJ ";
                                        reqRapssAdmin += "WHERE ";
                                        reqRapssAdmin += "MED_PAT_EXP.ADMNOSEJ = '" + noAdminSej.Replace("'", "''") + "' ";
                                        reqRapssAdmin += "AND (" + iDateAdmin + " >= CLNG(RIGHT(DATEDEBSSEQ,4) + MID(DATEDEBSSEQ,4,2) + LEFT(DATEDEBSSEQ,2)) ";
                                        reqRapssAdmin += "AND " + iDateAdmin + " <= CLNG(RIGHT(DATEFINSSEQ,4) + MID(DATEFINSSEQ,4,2) + LEFT(DATEFINSSEQ,2))) ";
                                        reqRapssAdmin += "ORDER BY RAPSS_ADM.NOSEQUENCE DESC, RAPSS_ADM.NOSSEQ DESC ";

                                        OleDbParameter param1 = new OleDbParameter("@noAdminSej", OleDbType.VarChar);
                                        OleDbParameter param2 = new OleDbParameter("@dateadm", OleDbType.Double);

                                        param1.Value = noAdminSej;
                                        param2.Value = iDateAdmin;

                                        cmd1 = new OleDbCommand(reqRapssAdmin, cnx1);

                                        cmd1.Parameters.Add(param1);
                                        cmd1.Parameters.Add(param2);

                                        retour1 = cmd1.ExecuteReader();

                                        // No enclosing sub-sequence: the row is deleted by its
                                        // CPTENR, so it ends up in the not-exported log.
                                        if (!retour1.Read())
                                        {
                                            string delmed = "DELETE FROM MED_PAT_EXP ";
                                            delmed += "WHERE CPTENR='" + retour["CPTENR"].ToString().Replace("'", "''") + "'";
                                            acc.doREQ_ACT(delmed);
                                        }
                                        // The lookup reader is closed on every iteration because
                                        // cnx1 is reused for the next row's query.
                                        retour1.Close();
                                    }
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                                finally
                                {
                                    if (retour != null) retour.Close();
                                    if (retour1 != null) retour1.Close();
                                    if (cmd != null) cmd.Dispose();
                                    if (cmd1 != null) cmd1.Dispose();
                                    if (cnx != null && cnx.State == System.Data.ConnectionState.Open) cnx.Close();
                                    if (cnx1 != null && cnx1.State == System.Data.ConnectionState.Open) cnx1.Close();
                                }
                                //FIN DE LA PARTIE SUPPRESSION DES SEQUENCES ADMIN SANS MED

                                //SUPPRIMER LES ENREGISTREMENTS AVEC CODE UCD NON MENTIONNE SUR LA LISTE UCD
					
								string DelMedUcd = "delete * from MED_PAT_EXP WHERE trim(CODEUCD) in (select MED_PAT_EXP.CODEUCD from MED_PAT_EXP left join LISTE_UCD on MED_PAT_EXP.CODEUCD = LISTE_UCD.CODEUCD where LISTE_UCD.CODEUCD is null)";
								acc.doREQ_ACT(DelMedUcd);
					
                                // EXP_MED is rebuilt on each call; the inner join below keeps only
                                // stays present in NOSEJ_NOSEQ and yields one row per matching
                                // NOSEJ_NOSEQ row.
                                acc.doREQ_ACT("DROP TABLE EXP_MED");
                                acc.doREQ_ACT("CREATE TABLE EXP_MED (FINESS TEXT(9),ADMNOSEJ TEXT(20),NOSEQ TEXT(5),CODEUCD TEXT(15),NBRSS INTEGER,NOMBRE DOUBLE,MONTANT DOUBLE,MOIS TEXT(2),ANNEE TEXT(4),DELAI INTEGER,DATEDEB TEXT(10),VALIDINIT TEXT(1))");
                                string sql = "INSERT INTO EXP_MED (FINESS,ADMNOSEJ,NOSEQ,CODEUCD,NBRSS,NOMBRE,MONTANT,MOIS,ANNEE,DELAI,DATEDEB,VALIDINIT) ";
                                sql += " SELECT MED_PAT_EXP.FINESS, MED_PAT_EXP.ADMNOSEJ, NOSEJ_NOSEQ.NOSEQ, MED_PAT_EXP.CODEUCD, 1, MED_PAT_EXP.NOMBRE, MED_PAT_EXP.MONTANT,";
                                sql += " Mid$(MED_PAT_EXP.DATEDEB,4,2) AS MOIS, Mid$(MED_PAT_EXP.DATEDEB,7,4) AS ANNEE,";
                                // DELAI is the number of days from stay entry to administration,
                                // for example 01/03/2009 minus 25/02/2009 gives 4; MOIS and ANNEE
                                // are cut from positions 4-5 and 7-10 of DD/MM/YYYY.
                                sql += " CVDate(MED_PAT_EXP.DATEDEB)-CVDate(NOSEJ_NOSEQ.DATENT) AS DELAI, MED_PAT_EXP.DATEDEB, MED_PAT_EXP.VALIDINIT";
                                sql += " FROM MED_PAT_EXP INNER JOIN NOSEJ_NOSEQ ON MED_PAT_EXP.ADMNOSEJ = NOSEJ_NOSEQ.NOSEJ";
                                acc.doREQ_ACT(sql);
								acc.doREQ_ACT("CREATE INDEX idx_med_3 ON EXP_MED(NOMBRE) WITH IGNORE NULL");
								acc.doREQ_ACT("CREATE INDEX idx_med_31 ON EXP_MED(MONTANT) WITH IGNORE NULL");
								acc.doREQ_ACT("CREATE INDEX idx_med_4 ON EXP_MED(DELAI) WITH IGNORE NULL");
								acc.doREQ_ACT("CREATE INDEX idx_med_5 ON EXP_MED(NOSEQ) WITH IGNORE NULL");
								// Caps NOMBRE and MONTANT at ten digits, the width of the fields
								// they fill in the export line.
								acc.doREQ_ACT("UPDATE EXP_MED SET NOMBRE=9999999999 WHERE NOMBRE>9999999999");
								acc.doREQ_ACT("UPDATE EXP_MED SET MONTANT=9999999999 WHERE MONTANT>9999999999");
								// A negative DELAI, meaning administration before stay entry,
								// blanks MOIS and ANNEE; the export loop then writes blank month,
								// year and duration for that row.
								acc.doREQ_ACT("UPDATE EXP_MED SET MOIS='  ' WHERE DELAI<0");
								acc.doREQ_ACT("UPDATE EXP_MED SET ANNEE='    ' WHERE DELAI<0");
								bOK = true;
							}else{
								return 5;
							}
						}else{
							return 4;
						}
					}else{
						return 3;
					}
				}else{
					return 2;
				}
			}else{
				return 1;
			}

			// bOK is set only at the end of the database branch; every failure above has already
			// returned.
			if (bOK)
			{
				// Export des médicaments sous forme de fichier
                OleDbCommand cmdMed = null;
                OleDbDataReader rstMed = null;
                OleDbConnection cnxMed = null;
                OleDbDataReader retour1 = null;
                OleDbConnection cnx1 = null;
                OleDbCommand cmd1 = null;
                StreamWriter fMed = null;
								
				int nbMed = 0;

                string duree = string.Empty;
                string mois = string.Empty;
                string anneeMed = string.Empty;
                string noSequence = string.Empty;
                string noSousSequence = string.Empty;
                string stMedEx;

                try
				{
					// Overwrites any previous export and writes it in the system ANSI code page
					// through Encoding.Default.
					fMed = new StreamWriter(repOut + "\\med_pat_exp.txt",false,System.Text.Encoding.Default);
					string reqMed = "SELECT * FROM EXP_MED ORDER BY NOSEQ";
                    cnxMed = new OleDbConnection(sCnx);
                    cnxMed.Open();

                    cmdMed = new OleDbCommand(reqMed, cnxMed);
                    rstMed = cmdMed.ExecuteReader();

                    cnx1 = new OleDbConnection(sCnx);
                    cnx1.Open();

                    while (rstMed.Read())
                    {
						nbMed++;
						noSequence = string.Empty;
						noSousSequence = string.Empty;
						// Math.Min does not change the sign, so this branch is DELAI >= 0; the
						// duration is capped at 9999 days and padded to four digits, so 37 becomes
						// 0037.
						if (Math.Min(9999,Convert.ToInt32(rstMed["DELAI"])) >= 0)
						{
							duree = Math.Min(9999,Convert.ToInt32(rstMed["DELAI"])).ToString().PadLeft(4,'0');
							mois = rstMed["MOIS"].ToString().PadLeft(2,'0');
							anneeMed = rstMed["ANNEE"].ToString().PadLeft(4,'0');
                            try
                            {
                                string noAdminSej = rstMed["ADMNOSEJ"].ToString();
                                string noSeq = rstMed["NOSEQ"].ToString();
                                string dateadm = rstMed["DATEDEB"].ToString();
                                Int64 iDateAdmin = Convert.ToInt32(dateadm.Substring(6, 4) + dateadm.Substring(3, 2) + dateadm.Substring(0, 2));
                                string reqRapssAdmin = "SELECT DISTINCT EXP_MED.ADMNOSEJ, ";
                                reqRapssAdmin += "RAPSS_ADM.NOSEQUENCE, RAPSS_ADM.NOSSEQ ";
                                reqRapssAdmin += "FROM EXP_MED INNER JOIN RAPSS_ADM on EXP_MED.ADMNOSEJ = RAPSS_ADM.NOSEJ ";
                                reqRapssAdmin += "WHERE ";
                                reqRapssAdmin += "EXP_MED.ADMNOSEJ = '" + noAdminSej.Replace("'", "''") + "' ";
                                // Unlike the filtering loop, this lookup also requires
                                // RAPSS_ADM.NOSEQ to equal the row's NOSEQ; with the DESC
                                // ordering, the first row read carries the highest sequence, then
                                // the highest sub-sequence.
                                reqRapssAdmin += "AND RAPSS_ADM.NOSEQ = '" + noSeq.Replace("'", "''") + "' ";
                                reqRapssAdmin += "AND (" + iDateAdmin + " >= CLNG(RIGHT(DATEDEBSSEQ,4) + MID(DATEDEBSSEQ,4,2) + LEFT(DATEDEBSSEQ,2)) ";
                                reqRapssAdmin += "AND " + iDateAdmin + " <= CLNG(RIGHT(DATEFINSSEQ,4) + MID(DATEFINSSEQ,4,2) + LEFT(DATEFINSSEQ,2))) ";
                                reqRapssAdmin += "ORDER BY RAPSS_ADM.NOSEQUENCE DESC, RAPSS_ADM.NOSSEQ DESC ";

                                cmd1 = new OleDbCommand(reqRapssAdmin, cnx1);
                                retour1 = cmd1.ExecuteReader();

                                // When nothing matches, noSequence and noSousSequence stay empty
                                // and are written as zeros.
                                if (retour1.Read())
                                {
                                    noSequence = retour1["NOSEQUENCE"].ToString().PadLeft(4, '0');
                                    noSousSequence = retour1["NOSSEQ"].ToString().PadLeft(4, '0');
                                }
                            }
                            catch (Exception e)
                            {
                                // A failed lookup is swallowed: the line is still written, with
                                // zero sequence numbers.
                                string msg = e.Message;
                            }
                            finally
                            {
                                if (retour1 != null) retour1.Close();
                                if (cmd1 != null) cmd1.Dispose();
                            }
						}
						else
						{
							// Negative delay: fields are blanked to keep the fixed width, and the
							// lookup matches on the stay alone, ignoring NOSEQ and the date,
							// taking its highest sequence and sub-sequence.
							duree = "    ";
                            mois = "  ";
							anneeMed = "    ";
                            try
                            {
                                if (cnx1.State != System.Data.ConnectionState.Open) cnx1.Open();

                                String noAdminSej = rstMed["ADMNOSEJ"].ToString();
                                string reqRapssAdmin = "SELECT DISTINCT EXP_MED.ADMNOSEJ, ";
                                reqRapssAdmin += "RAPSS_ADM.NOSEQUENCE, RAPSS_ADM.NOSSEQ ";
                                reqRapssAdmin += "FROM EXP_MED INNER JOIN RAPSS_ADM on EXP_MED.ADMNOSEJ = RAPSS_ADM.NOSEJ ";
                                reqRapssAdmin += "WHERE ";
                                reqRapssAdmin += "EXP_MED.ADMNOSEJ = '" + noAdminSej.Replace("'", "''") + "' ";
                                reqRapssAdmin += "ORDER BY RAPSS_ADM.NOSEQUENCE DESC, RAPSS_ADM.NOSSEQ DESC ";

                                cmd1 = new OleDbCommand(reqRapssAdmin, cnx1);
                                retour1 = cmd1.ExecuteReader();

                                if (retour1.Read())
                                {
                                    noSequence = retour1["NOSEQUENCE"].ToString().PadLeft(4, '0');
                                    noSousSequence = retour1["NOSSEQ"].ToString().PadLeft(4, '0');
                                }
                            }
                            catch (Exception e)
                            {
                                string msg = e.Message;
                            }
                            finally
                            {
                                if (retour1 != null) retour1.Close();
                                if (cmd1 != null) cmd1.Dispose();
                            }

                        }

						// Each line is finess, the literal 06, the year, the period (13 written as
						// 00), NOSEQ on 5, sequence and sub-sequence on 4 each, NBRSS on 6, the
						// UCD code space-padded to 9, NOMBRE and MONTANT on 10, month, year,
						// duration, this one-character flag and 30 spaces.
						stMedEx = rstMed["VALIDINIT"].ToString();
						// An empty VALIDINIT becomes one space so the line keeps its fixed width.
						if (stMedEx=="")
						{
							stMedEx = " ";
						}

						// ecriture de la ligne concernant le médicament délivré en ADD
						fMed.WriteLine("{0}06{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}",finess,
							annee.PadLeft(4,'0'),
							(per=="13"?"00":per).PadLeft(2,'0'),
							rstMed["NOSEQ"].ToString().PadLeft(5,'0'), // NO_SEQ
							noSequence.PadLeft(4, '0'),
							noSousSequence.PadLeft(4, '0'),
							rstMed["NBRSS"].ToString().PadLeft(6,'0'),
							rstMed["CODEUCD"].ToString().PadRight(9,' '),
							rstMed["NOMBRE"].ToString().PadLeft(10,'0'),
							rstMed["MONTANT"].ToString().PadLeft(10,'0'),
							mois,
							anneeMed,
							duree,
							stMedEx,
							"".PadLeft(30,' ')
							);
					}
				}
				catch
				{
					throw;
				}
				finally
				{
                    if (rstMed != null) rstMed.Close();
                    if (retour1 != null) retour1.Close();
                    if (cnx1 != null) cnx1.Close();
                    if (fMed != null) fMed.Close();
				}
				// An export with no rows leaves no empty file behind; the writer was already
				// closed in the finally above.
				if (nbMed==0) File.Delete(repOut + "\\med_pat_exp.txt");
				// Journal des enregistrements médicament non exportés
                StreamWriter fMedLog = new StreamWriter(repOut + "\\med_pat.log.txt", false, System.Text.Encoding.Default);
                AccesBD acc = new AccesBD(sCnx);

                try
                {
                    // Removes MED_PAT_EXP rows whose stay has no NOSEJ_NOSEQ match; they never
                    // reached EXP_MED, and deleting them here makes the query below list them.
                    acc.doREQ_ACT("DELETE * FROM MED_PAT_EXP WHERE CPTENR IN (SELECT MED_PAT_EXP.CPTENR\tFROM MED_PAT_EXP LEFT JOIN NOSEJ_NOSEQ ON MED_PAT_EXP.ADMNOSEJ = NOSEJ_NOSEQ.NOSEJ WHERE (((NOSEJ_NOSEQ.NOSEQ) Is Null)))");
                    fMedLog.WriteLine("--------------------------------------------------------------------");
                    fMedLog.WriteLine("Enregistrements médicament non exportés");
                    fMedLog.WriteLine("--------------------------------------------------------------------");
                    fMedLog.WriteLine("FINESS;Num sej HAD;Code UCD;Nb UCD administrées;Montant;Date");
                    // cmdMed and cnxMed are still open, because the finally above closes only
                    // rstMed, the lookup reader, cnx1 and the file. The query lists every MED_PAT
                    // row with no counterpart in MED_PAT_EXP, meaning every record dropped by a
                    // filter above.
                    cmdMed.CommandText = "SELECT * FROM \u0009MED_PAT WHERE MED_PAT.CPTENR IN (select MED_PAT.CPTENR from MED_PAT left join MED_PAT_EXP on MED_PAT.CPTENR = MED_PAT_EXP.CPTENR where MED_PAT_EXP.CPTENR is null)";
                    rstMed = cmdMed.ExecuteReader();

                    while (rstMed.Read())
                    {
                        fMedLog.WriteLine("{0};{1};{2};{3};{4};{5}",
                            rstMed["FINESS"].ToString(),
                            rstMed["ADMNOSEJ"].ToString(),
                            rstMed["CODEUCD"].ToString(),
                            rstMed["NOMBRE"].ToString(),
                            rstMed["MONTANT"].ToString(),
                            rstMed["DATEDEB"].ToString());
                    }

                    fMedLog.WriteLine("");
                    fMedLog.WriteLine("-----------------------------------------------------------------------------");
                    fMedLog.WriteLine("Enregistrements médicament sans date d'administration renseignée             ");
                    fMedLog.WriteLine("ATTENTION : A PARTIR DU M3 2009, LES DATES D'ADMINISTRATION SONT OBLIGATOIRES");
                    fMedLog.WriteLine("-----------------------------------------------------------------------------");
                    fMedLog.WriteLine("FINESS;Type prest;Num admin sej;Date;Code UCD;Nb UCD administrées;Montant");

                    // The first reader must be closed before cmdMed runs again on the same
                    // connection.
                    rstMed.Close();
                    string sqlsel = "SELECT * FROM MED_PAT WHERE CPTENR IN (SELECT med_PAT.CPTENR ";
                    sqlsel += "FROM med_PAT LEFT JOIN med_PAT_EXP ON med_PAT.CPTENR = med_PAT_EXP.CPTENR ";
                    // Selects records whose kept copy carries the 01/05/1968 placeholder, meaning
                    // DATEDEB was missing or invalid.
                    sqlsel += "WHERE med_PAT_EXP.DATEDEB='01/05/1968')";
                    cmdMed.CommandText = sqlsel;
                    rstMed = cmdMed.ExecuteReader();
                    while (rstMed.Read())
                    {
                        fMedLog.WriteLine("{0};{1};{2};{3};{4};{5}",
                            rstMed["FINESS"].ToString(),
                            rstMed["ADMNOSEJ"].ToString(),
                            rstMed["CODEUCD"].ToString(),
                            rstMed["NOMBRE"].ToString(),
                            rstMed["MONTANT"].ToString(),
                            rstMed["DATEDEB"].ToString());
                    }
				}
				catch
				{
                    // Any failure while writing the log returns 6; the export file is already
                    // complete at this point.
                    return 6;
				}
				finally
				{
					if (fMedLog != null) fMedLog.Close();
                    if (rstMed != null) rstMed.Close();
				}
			}
			return 0;
		}

		/// <summary>
		/// Loads the UCD list into LISTE_UCD at most once per process. It copies ficRefMon into rep
		/// and writes a schema.ini there describing a headerless, semicolon-delimited file with a
		/// 15-character code, a 100-character label and twelve integer columns. It then imports
		/// rep\ref_mon.txt, and every failure is rethrown wrapped in one exception.
		/// </summary>
		public void ImporterCodesUCD(string ficRefMon, string rep)
		{
			StreamWriter f = null;
			try
			{

				if (!UCDenBase)
				{
                    AccesBD oDBAccess = new AccesBD(sCnx);
                    FileInfo f1 = new FileInfo(ficRefMon);
                    // File.Copy without overwrite throws if the file already exists in rep. The
                    // import below reads rep\ref_mon.txt, so it uses this copy only when ficRefMon
                    // is named ref_mon.txt.
                    File.Copy(ficRefMon, rep + "\\" + f1.Name);
					f = new StreamWriter(rep + "\\schema.ini",false,Encoding.Default);
					// The section name ties these settings to ref_mon.txt in the same directory.
					f.WriteLine("[ref_mon.txt]");
					f.WriteLine("ColNameHeader=False");
					f.WriteLine("Format=Delimited(;)");
					f.WriteLine("MaxScanRows=10");
					f.WriteLine("CharacterSet=ANSI");
					f.WriteLine("col1=CODEUCD Char Width 15");
					f.WriteLine("col2=LIBELLE Char Width 100");
                    f.WriteLine("col3=M1AUTOR Integer");
                    f.WriteLine("col4=M2AUTOR Integer");
                    f.WriteLine("col5=M3AUTOR Integer");
                    f.WriteLine("col6=M4AUTOR Integer");
                    f.WriteLine("col7=M5AUTOR Integer");
                    f.WriteLine("col8=M6AUTOR Integer");
                    f.WriteLine("col9=M7AUTOR Integer");
                    f.WriteLine("col10=M8AUTOR Integer");
                    f.WriteLine("col11=M9AUTOR Integer");
                    f.WriteLine("col12=M10AUTOR Integer");
                    f.WriteLine("col13=M11AUTOR Integer");
                    f.WriteLine("col14=M12AUTOR Integer");
					// Closed before the import so the settings are on disk; the finally calls
					// Close again, which StreamWriter tolerates.
					f.Close();

                    if (!oDBAccess.ImporterFichier(rep + "\\ref_mon.txt", "LISTE_UCD",1))
					{
                        throw new Exception("Problème lors de l'importation dans la base du fichier " + rep + "\\ref_mon.txt.");
					}else{
						// Set only after a successful import, so a failed call leaves the flag
						// false and the next call retries.
						UCDenBase=true;
					}
				}
			}
			catch (Exception e1)
			{
				throw (new Exception("Problème lors de l'importation des codes UCD.",e1));
			}
			finally
			{
				if (f != null) f.Close();
			}
		}

		/// <summary>
		/// Static, so it is shared by all instances and never reset; once it is true, a later call
		/// with another file or connection string does nothing.
		/// </summary>
		private static bool UCDenBase = false;
	}
}
