/*
 * Produces fixed-width RPSS and RSF text files from rows staged in an OLE DB database and from a
 * filtered RSF file. Generer runs three steps in order and stops at the first one that reports
 * false, showing a warning. The steps are: load the input files through TraiterRPSS, rebuild work
 * tables with SQL that uses CSTR, FORMAT and memo columns, then write the RPSS file. GenererRSF is
 * a separate entry point that merges the RAPSS file with the filtered RSF file into RPSSRSF.RSF
 * under the Wks directory. All steps take their connection string and file paths from Moteur and
 * MoteurPrive, and they report failures through message boxes and a false result.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	/// <summary>
	/// All members are static, so the class keeps no per-instance state; the only state it holds is
	/// oAccesBD, besides the values it reads from Moteur and MoteurPrive.
	/// </summary>
	public class ProductionRPSSRSF
	{
        /// <summary>
        /// Database helper built from Moteur.ChaineProviderBddPaprica; only AppliquerConsignes
        /// assigns and uses it here, and each call replaces the previous instance.
        /// </summary>
        private static QUATEVIA.API.PP.UTILS.BD.AccesBD oAccesBD;

        #region "Fonctions Publiques"

        /// <summary>
        /// Production des fichiers RPSS et RSF
        /// </summary>		
        public static bool Generer()
        {
            string sMess;
            
            // The catch also receives exceptions from AppliquerConsignes, which has no handler of
            // its own, for instance a FormatException when Moteur.ChaineAnnee is not numeric.
            try
            {

                // Chargement des données
                if (!ChargerDonnees())
                {
                    sMess = "Une erreur est survenue lors du chargement des données";
                    MessageBox.Show(sMess, "Chargement données", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Clears the progress text and restores the default cursor before returning,
                    // so a failed step leaves an empty status and the normal cursor.
                    Suivi.Renseigne("", Cursors.Default);
                    return false;
                }
                
                // Consignes
                if (!AppliquerConsignes())
                {
                    sMess = "Une erreur est survenue lors de l'application des consignes";
                    MessageBox.Show(sMess, "Application consignes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Suivi.Renseigne("", Cursors.Default);
                    return false;
                }

                // Génération du fichier RPSS
                if (!GenererRPSS())
                {
                    sMess = "Une erreur est survenue lors de la génération du fichier RPSS";
                    MessageBox.Show(sMess, "Génération RPSS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Suivi.Renseigne("", Cursors.Default);
                    return false;
                }

                // Reached only when loading, the table rebuild and the RPSS file all reported
                // success.
                return true;

            }
            catch (Exception ex)
            {
                // Unlike the step failures above, this path leaves Suivi untouched and appends the
                // exception text after a blank line.
                sMess = "Erreur lors de la production RPSS/RSF";
                sMess += " - Fonction Générer : ";
                sMess += System.Environment.NewLine + System.Environment.NewLine + ex.Message;
                MessageBox.Show(sMess, "PROD. RPSS/RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Chargement des données
        /// </summary>
        /// <returns>Booléen selon si le chargement a réussi</returns>
        public static bool ChargerDonnees()
        {
            // Chargement des données provenant du RPSS
            if (! TraiterRPSS.ChargerFicRPSS()) return false;

            // Chargement du fichier zippé des données anapath
            if (!TraiterRPSS.ChargerFicZipAnatPath()) return false;

            // Both loads must succeed, and the zip load is not attempted when the RPSS load fails.
            return true;
        }

        /// <summary>
        /// Application des consignes
        /// </summary>
        /// <returns></returns>
        public static bool AppliquerConsignes()
        {
            // SUPPRESSION DES DOUBLONS
            oAccesBD = new QUATEVIA.API.PP.UTILS.BD.AccesBD(Moteur.ChaineProviderBddPaprica);

            // C1
            oAccesBD.doREQ_ACT("DROP table TB_RAPSSTRIETEMP1");
            // The staging table is dropped first so each run starts from an empty copy that
            // receives one row per TB_RAPSS row.
            oAccesBD.doREQ_ACT("CREATE TABLE TB_RAPSSTRIETEMP1 (CLE char(39), FICH_RPSS memo)");
            string oReq = "INSERT INTO TB_RAPSSTRIETEMP1 ";
            oReq += "(CLE, FICH_RPSS) ";
            // CLE is built from N_ORDRE, N_SEQ and ENR_TYPE, so rows that share all three values
            // get the same key and are counted together next.
            oReq += "SELECT CSTR(TB_RAPSS.N_ORDRE+CSTR(TB_RAPSS.N_SEQ)+TB_RAPSS.ENR_TYPE) AS CLE, ";
            oReq += " TB_RAPSS.FICH_RPSS FROM TB_RAPSS ORDER BY TB_RAPSS.FICH_RPSS";
            oAccesBD.doREQ_ACT(oReq);
            oReq = "DROP table TB_RAPSSTRIEFINAL";
            oAccesBD.doREQ_ACT(oReq);
            // DOUBLON holds how many staged rows share a key: a key found on three TB_RAPSS rows
            // gets DOUBLON = 3, and a unique key gets 1.
            oAccesBD.doREQ_ACT("CREATE TABLE TB_RAPSSTRIEFINAL (CLE char(39), DOUBLON long)");
            // The index on CLE serves the join on CLE that fills TB_RAPSSFILTRE below.
            oAccesBD.doREQ_ACT("CREATE INDEX IND_CLEF ON TB_RAPSSTRIEFINAL(CLE)");
            oReq = "INSERT INTO TB_RAPSSTRIEFINAL ";
            oReq += "(CLE, DOUBLON) ";
            oReq += "SELECT TB_RAPSSTRIETEMP1.CLE, COUNT(*) AS DOUBLON FROM TB_RAPSSTRIETEMP1 ";
            oReq += " GROUP BY TB_RAPSSTRIETEMP1.CLE";
            oAccesBD.doREQ_ACT(oReq);
            oReq = "CREATE TABLE TB_RAPSSFILTRE(CLE char(39), FICH_RPSS memo, DOUBLON long)";
            oAccesBD.doREQ_ACT(oReq);

            // Every staged row is copied with its key's count, so repeated keys are kept here
            // rather than removed, and they are inserted with the most repeated keys first.
            oReq = "INSERT INTO TB_RAPSSFILTRE(CLE, FICH_RPSS, DOUBLON) ";
            oReq += "SELECT TB_RAPSSTRIETEMP1.CLE, TB_RAPSSTRIETEMP1.FICH_RPSS, TB_RAPSSTRIEFINAL.DOUBLON FROM TB_RAPSSTRIETEMP1 INNER JOIN TB_RAPSSTRIEFINAL ON TB_RAPSSTRIETEMP1.CLE = TB_RAPSSTRIEFINAL.CLE ORDER BY TB_RAPSSTRIEFINAL.DOUBLON DESC";
            oAccesBD.doREQ_ACT(oReq);

            // Copies each record's DATE_SORTIE from TB_RUM, matched on COMPTE; the year filters
            // further down select on this date.
            oReq = "UPDATE TB_RAPSSFILTRE INNER JOIN TB_RUM ON TB_RAPSSFILTRE.COMPTE = TB_RUM.COMPTE";
            oReq += " SET TB_RAPSSFILTRE.DATE_SORTIE = TB_RUM.DATE_SORTIE";
            oAccesBD.doREQ_ACT(oReq);

            // Only type "3" records take N_SEQ_RSS, matched through NO_SERIE_ODBC; GenererRSF
            // later writes this value, or "0" when it is empty.
            oReq = "UPDATE TB_RAPSSFILTRE INNER JOIN TB_RUM_S ON TB_RAPSSFILTRE.NO_SERIE_ODBC = TB_RUM_S.NO_SERIE_ODBC";
            oReq += " SET TB_RAPSSFILTRE.N_SEQ_RSS = TB_RUM_S.N_SEQ_RSS WHERE TB_RAPSSFILTRE.ENR_TYPE = \"3\"";
            oAccesBD.doREQ_ACT(oReq);

            // Appends every filtered row to TB_RAPSS_1; this method does not clear TB_RAPSS_1
            // before appending.
            oReq = "INSERT INTO TB_RAPSS_1(CLE, FICH_RPSS, COMPTE, ENR_TYPE, NO_SERIE_ODBC) ";
            oReq += "SELECT TB_RAPSSFILTRE.CLE, TB_RAPSSFILTRE.FICH_RPSS, TB_RAPSSFILTRE.COMPTE, TB_RAPSSFILTRE.ENR_TYPE, TB_RAPSSFILTRE.NO_SERIE_ODBC FROM TB_RAPSSFILTRE";
            oAccesBD.doREQ_ACT(oReq);

            // sAnn is the year before the working year: with Moteur.ChaineAnnee = "2024", lAnn =
            // 2023 and the filters below keep records whose DATE_SORTIE falls in 2023.
            int lAnn = Convert.ToInt32(Moteur.ChaineAnnee) - 1;
            string sAnn = lAnn.ToString();

            // TB_RAPSS_2 is dropped and recreated on each call; its FICH_RPSS column is char(200),
            // while the staging tables store it as memo.
            oAccesBD.doREQ_ACT("DROP TABLE TB_RAPSS_2");
            oAccesBD.doREQ_ACT("CREATE TABLE TB_RAPSS_2 (ENR_TYPE char(1), N_ORDRE long, N_SEQ long, CENTRALISATION char(4), COMPTE char(17), COD_RSS_ORIG long, NO_SERIE_ODBC char(10), DATE_SORTIE date, TEST char(1), N_SEQ_RSS long, FICH_RPSS char(200), DOUBLON long)");

            oReq = "INSERT INTO TB_RAPSS_2 (ENR_TYPE, N_ORDRE, N_SEQ, CENTRALISATION, COMPTE, COD_RSS_ORIG, NO_SERIE_ODBC, DATE_SORTIE, TEST, N_SEQ_RSS, FICH_RPSS, DOUBLON) ";
            oReq += "SELECT TB_RAPSSFILTRE.ENR_TYPE, TB_RAPSSFILTRE.N_ORDRE, TB_RAPSSFILTRE.N_SEQ, TB_RAPSSFILTRE.CENTRALISATION, TB_RAPSSFILTRE.COMPTE, TB_RAPSSFILTRE.COD_RSS_ORIG, TB_RAPSSFILTRE.NO_SERIE_ODBC, TB_RAPSSFILTRE.DATE_SORTIE, TB_RAPSSFILTRE.TEST, TB_RAPSSFILTRE.N_SEQ_RSS, TB_RAPSSFILTRE.FICH_RPSS, TB_RAPSSFILTRE.DOUBLON ";
            oReq += "FROM TB_RAPSSFILTRE ";
            // First pass: type "3" records whose DATE_SORTIE year equals sAnn.
            oReq = oReq + "WHERE TB_RAPSSFILTRE.ENR_TYPE=\"3\" AND (YEAR(TB_RAPSSFILTRE.DATE_SORTIE) = " + sAnn + ")";
            oAccesBD.doREQ_ACT(oReq);

            oReq = "INSERT INTO TB_RAPSS_2 (ENR_TYPE, N_ORDRE, N_SEQ, CENTRALISATION, COMPTE, COD_RSS_ORIG, NO_SERIE_ODBC, DATE_SORTIE, TEST, N_SEQ_RSS, FICH_RPSS, DOUBLON) ";
            oReq += "SELECT TB_RAPSSFILTRE.ENR_TYPE, TB_RAPSSFILTRE.N_ORDRE, TB_RAPSSFILTRE.N_SEQ, TB_RAPSSFILTRE.CENTRALISATION, TB_RAPSSFILTRE.COMPTE, TB_RAPSSFILTRE.COD_RSS_ORIG, TB_RAPSSFILTRE.NO_SERIE_ODBC, TB_RAPSSFILTRE.DATE_SORTIE, TB_RAPSSFILTRE.TEST, TB_RAPSSFILTRE.N_SEQ_RSS, TB_RAPSSFILTRE.FICH_RPSS, TB_RAPSSFILTRE.DOUBLON ";
            oReq += "FROM TB_RAPSSFILTRE ";
            // Second pass: records of any other type are kept when their COMPTE also appears on a
            // record whose DATE_SORTIE falls in sAnn, so they follow the records selected in the
            // first pass.
            oReq = oReq + "WHERE TB_RAPSSFILTRE.ENR_TYPE<>\"3\" AND TB_RAPSSFILTRE.COMPTE IN (SELECT TB_RAPSSFILTRE.COMPTE FROM TB_RAPSSFILTRE WHERE (YEAR(TB_RAPSSFILTRE.DATE_SORTIE) = " + sAnn + "))";
            oAccesBD.doREQ_ACT(oReq);

            // The first staging table is no longer read once TB_RAPSSFILTRE holds its rows;
            // TB_RAPSSTRIEFINAL is dropped further down.
            oReq = "DROP TABLE TB_RAPSSTRIETEMP1";
            oAccesBD.doREQ_ACT(oReq);

            // Round-tripping through int normalises the year text, for example "02024" becomes
            // "2024".
            string sAnnee = Convert.ToInt32(Moteur.ChaineAnnee).ToString();
            string sPeriode = LibellePeriode(Moteur.ChainePeriode, sAnnee);
            oReq = "INSERT INTO TB_RAPSS_2 (ENR_TYPE, N_ORDRE, N_SEQ, CENTRALISATION, COMPTE, COD_RSS_ORIG, NO_SERIE_ODBC, DATE_SORTIE, TEST, N_SEQ_RSS, FICH_RPSS, DOUBLON) ";
            oReq += "SELECT TB_RAPSSFILTRE.ENR_TYPE, TB_RAPSSFILTRE.N_ORDRE, TB_RAPSSFILTRE.N_SEQ, TB_RAPSSFILTRE.CENTRALISATION, TB_RAPSSFILTRE.COMPTE, TB_RAPSSFILTRE.COD_RSS_ORIG, TB_RAPSSFILTRE.NO_SERIE_ODBC, TB_RAPSSFILTRE.DATE_SORTIE, TB_RAPSSFILTRE.TEST, TB_RAPSSFILTRE.N_SEQ_RSS, TB_RAPSSFILTRE.FICH_RPSS, TB_RAPSSFILTRE.DOUBLON ";
            oReq += "FROM TB_RAPSSFILTRE ";
            oReq += "WHERE TB_RAPSSFILTRE.ENR_TYPE=\"3\"";
            string sColonneDate = "FORMAT(TB_RAPSSFILTRE.DATE_SORTIE, \"yyyy\")";
            string[] oReqPeriode = new string[10];
            oReqPeriode[0] = oReq;
            oReqPeriode[1] = " AND (";
            oReqPeriode[2] = sColonneDate;
            oReqPeriode[3] = "=\"";
            oReqPeriode[4] = sAnnee;
            oReqPeriode[5] = "\" OR ";
            oReqPeriode[6] = sColonneDate;
            oReqPeriode[7] = "=\"";
            oReqPeriode[8] = sPeriode;
            oReqPeriode[9] = "\")";
            // The ten pieces form the filter; with sAnnee "2024" and period "3" it reads AND
            // (FORMAT(TB_RAPSSFILTRE.DATE_SORTIE, "yyyy")="2024" OR
            // FORMAT(TB_RAPSSFILTRE.DATE_SORTIE, "yyyy")="2024Mars").
            oReq = string.Concat(oReqPeriode);
            oAccesBD.doREQ_ACT(oReq);

            oReq = "DROP table TB_RAPSSTRIEFINAL";
            oAccesBD.doREQ_ACT(oReq);

            // Type "3" records of year sAnn are appended to TB_RAPSS_1 again, after the earlier
            // insert that copied every filtered row.
            oReq = "INSERT INTO TB_RAPSS_1(CLE, FICH_RPSS, COMPTE, ENR_TYPE, NO_SERIE_ODBC) ";
            oReq += "SELECT TB_RAPSSFILTRE.CLE, TB_RAPSSFILTRE.FICH_RPSS, TB_RAPSSFILTRE.COMPTE, TB_RAPSSFILTRE.ENR_TYPE, TB_RAPSSFILTRE.NO_SERIE_ODBC ";
            oReq += "FROM TB_RAPSSFILTRE WHERE TB_RAPSSFILTRE.ENR_TYPE=\"3\" ";
            oReq = oReq + "AND (YEAR(TB_RAPSSFILTRE.DATE_SORTIE) = " + sAnn + ")";
            oAccesBD.doREQ_ACT(oReq);

            // Returns true once every statement has been sent; the results of doREQ_ACT are not
            // inspected.
            return true;
        }

        /// <summary>
        /// Libellé de la période : année suivie du nom du mois
        /// </summary>
        /// <param name="sPeriode">numéro du mois (0 pour décembre)</param>
        /// <param name="sAnnee">année</param>
        /// <returns></returns>
        private static string LibellePeriode(string sPeriode, string sAnnee)
        {
            string[] tMois;
            int iMois;
            string[] tLibelles = new string[12];
            tLibelles[0] = "Janvier";
            tLibelles[1] = "Février";
            tLibelles[2] = "Mars";
            tLibelles[3] = "Avril";
            tLibelles[4] = "Mai";
            tLibelles[5] = "Juin";
            tLibelles[6] = "Juillet";
            tLibelles[7] = "Août";
            tLibelles[8] = "Septembre";
            tLibelles[9] = "Octobre";
            tLibelles[10] = "Novembre";
            tLibelles[11] = "Décembre";
            tMois = tLibelles;
            // Month numbers run from 1 to 12: ("3", "2024") gives "2024Mars", ("0", "2024") gives
            // "2024Décembre", and any value outside 0..12 throws IndexOutOfRangeException.
            iMois = Convert.ToInt32(sPeriode);
            if (iMois == 0)
            {
                iMois = 12;
            }
            return sAnnee + tMois[iMois - 1];
        }
        #endregion

        #region "Fonctions Privées"
        
        /// <summary>
        /// Génération du fichier RPSSFiltreTrie
        /// </summary>
        /// <returns></returns>
        public static bool GenererRPSS()
        {
            OleDbConnection oCnx = null;
            OleDbCommand oCmd = null;
            OleDbDataReader oReader = null;
            
            StreamReader oSrFichierRSS = null;
            StreamWriter oSwFichierRSS = null;
            
            string sLigne = null;
            string sTexte = null;
            double lignes = 0;

            try
            {
                oCnx = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                oCnx.Open();
                // Rows are read ordered by N_ORDRE, N_SEQ and CENTRALISATION, and this order sets
                // the order of the lines written to the output file.
                string oReq = "SELECT TB_RAPSS_TRIE.N_ORDRE, TB_RAPSS_TRIE.N_SEQ, TB_RAPSS_TRIE.CENTRALISATION FROM TB_RAPSS_TRIE ORDER BY N_ORDRE, N_SEQ, CENTRALISATION";
                
                oCmd = new OleDbCommand(oReq, oCnx);
                oReader = oCmd.ExecuteReader();

                using (oSrFichierRSS = new StreamReader(MoteurPrive.FichierRSFFiltre, System.Text.Encoding.Default))
                {
                    // The writer opens FichierRPSSFiltreTrie in append mode, so new records follow
                    // whatever the file already holds.
                    using (oSwFichierRSS = new StreamWriter(Moteur.FichierRPSSFiltreTrie, true, System.Text.Encoding.Default))
                    {
                        // The file reader and the line counter are reset for each database row, so
                        // every row scans the whole file.
                        while (oReader.Read())
                        {
                            // Seek alone is not enough: DiscardBufferedData drops the text the
                            // StreamReader has already buffered; without it, ReadLine would
                            // continue from the old position.
                            oSrFichierRSS.BaseStream.Seek(0, SeekOrigin.Begin);
                            oSrFichierRSS.DiscardBufferedData();
                            lignes = 0;
                            while ((sLigne = oSrFichierRSS.ReadLine()) != null)
                            {
                                lignes = lignes + 1;
                                if (Convert.ToDouble(oReader["N_SEQ"].ToString()) == lignes)
                                {
                                    // Record layout: "2", source columns 1-18, 20 spaces, columns
                                    // 20-28, columns 48-56, two spaces, columns 66-73, column 19,
                                    // a space, columns 75-82, "1", columns 83-90, then 79 spaces,
                                    // 165 characters in total. A source line shorter than 91
                                    // characters makes Substring throw.
                                    sTexte = "2" + sLigne.Substring(1, 18) + "".PadRight(20, ' ');
                                    sTexte += sLigne.Substring(20, 9) + sLigne.Substring(48, 9);
                                    sTexte += "  ";
                                    sTexte += sLigne.Substring(66, 8) + sLigne.Substring(19, 1) + " ";
                                    sTexte += sLigne.Substring(75, 8);
                                    sTexte += "1";
                                    sTexte += sLigne.Substring(83, 8);
                                    sTexte += "".PadRight(79, ' ');
                                    oSwFichierRSS.WriteLine(sTexte);
                                }
                            }
                        }
                    }
                }

                return true;

            }
            catch (Exception ex)
            {
                string sMess;
                sMess = "Une erreur est survenue lors de la création du fichier RPSSFiltreTrie";
                sMess += System.Environment.NewLine + System.Environment.NewLine;
                sMess += ex.Message;
                MessageBox.Show(sMess, "GenererRPSS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // The reader is closed on every path, including after an exception.
                if (oReader != null) oReader.Close();
            }
        }

        /// <summary>
        /// Génération du fichier RSF à partir du fichier RPSSFiltreTrie et du fichier rsf de référence
        /// </summary>
        /// <returns></returns>
        public static bool GenererRSF()
        {
            OleDbConnection oCnx = null;
            OleDbCommand oCmd = null;
            OleDbDataReader oReader = null;
            
            StreamReader oSrFichierRAPSS = null;
            StreamReader oSrFichierRSF = null;
            StreamWriter oSwFichierRSF = null;
            
            string sLigne = null;
            string oLigneRSF = null;
            string sTexte = null;
            double lignes = 0;
            bool bFichierVide = false;

            string oTest = string.Empty;

            try
            {
                // Stored in MoteurPrive, so any code that reads MoteurPrive.FichierRSFFinal
                // afterwards gets this path.
                MoteurPrive.FichierRSFFinal = RepAppli.Wks + @"\RPSSRSF.RSF";

                oCnx = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                oCnx.Open();
                // NO_SERIE_ODBC gives the RAPSS line number each row is matched against; the other
                // three columns fill the generated record.
                string oReq = "SELECT TB_RAPSS_TRIE.NO_SERIE_ODBC, TB_RAPSS_TRIE.DATE_SORTIE, TB_RAPSS_TRIE.N_SEQ_RSS, TB_RAPSS_TRIE.COMPTE FROM TB_RAPSS_TRIE ORDER BY N_ORDRE";
                
                oCmd = new OleDbCommand(oReq, oCnx);
                oReader = oCmd.ExecuteReader();

                using (oSrFichierRAPSS = new StreamReader(Moteur.FichierRAPSS, System.Text.Encoding.Default))
                {
                    using (oSrFichierRSF = new StreamReader(MoteurPrive.FichierRSFFiltre, System.Text.Encoding.Default))
                    {
                        using (oSwFichierRSF = new StreamWriter(MoteurPrive.FichierRSFFinal, true, System.Text.Encoding.Default))
                        {
                            while (oReader.Read())
                            {
                                // bFichierVide becomes true as soon as the query returns a row, so
                                // it stays false only when TB_RAPSS_TRIE is empty.
                                bFichierVide = true;
                                // Unlike GenererRPSS, neither this reader nor lignes is reset
                                // between database rows; lignes counts RAPSS lines from the start
                                // of the file across the whole loop.
                                while ((sLigne = oSrFichierRAPSS.ReadLine()) != null)
                                {
                                    lignes = lignes + 1 ;
                                    if (Convert.ToDouble(oReader["NO_SERIE_ODBC"].ToString()) == lignes)
                                    {
                                        // Type "3" record: RAPSS columns 0-8 and 12-20, column 39,
                                        // COMPTE, a space, DATE_SORTIE as text (its format follows
                                        // the current culture), 18 spaces, N_SEQ_RSS or "0", 64
                                        // zeros and a space. The RAPSS line needs at least 40
                                        // characters.
                                        sTexte = "3" + sLigne.Substring(0, 9) + sLigne.Substring(12, 9);
                                        sTexte += sLigne.Substring(39, 1);
                                        sTexte += oReader["COMPTE"].ToString();
                                        sTexte += " ";
                                        sTexte += oReader["DATE_SORTIE"].ToString();
                                        sTexte += "".PadRight(18, ' ');

                                        if (oReader["N_SEQ_RSS"].ToString() != string.Empty)
                                        {
                                            sTexte += oReader["N_SEQ_RSS"].ToString();
                                        }
                                        else
                                        {
                                            sTexte += "0";
                                        }

                                        sTexte += "".PadRight(64, '0');
                                        sTexte += " ";
                                        oSwFichierRSF.WriteLine(sTexte);
                                    }
                                    else
                                    {
                                        // For a non-matching RAPSS line, one RSF line is copied
                                        // unchanged, then lines are copied up to and including the
                                        // next one that starts with "Z"; the first copied line is
                                        // not tested for "Z".
                                        oLigneRSF = oSrFichierRSF.ReadLine();
                                        oSwFichierRSF.WriteLine(oLigneRSF);
                                        while (oTest != "Z")
                                        {
                                           oLigneRSF = oSrFichierRSF.ReadLine();
                                           // A null line at end of file or an empty line makes
                                           // Substring throw, which ends the method through the
                                           // catch.
                                           oTest = oLigneRSF.Substring(0, 1);
                                           oSwFichierRSF.WriteLine(oLigneRSF);
                                        }
                                    }
                                    // Resetting oTest lets the next non-matching RAPSS line copy
                                    // another block up to the next "Z" line.
                                    oTest = "";
                                }
                            }
                        }
                    }
                }

                // When the query returned no row, the filtered RSF file is copied to the final
                // path.
                if (!bFichierVide)
                {
                    File.Copy(MoteurPrive.FichierRSFFiltre, MoteurPrive.FichierRSFFinal);
                }

                return true;

            }
            catch (Exception ex)
            {
                string sMess;
                sMess = "Une erreur est survenue lors de la création du fichier RSFFinal";
                sMess += System.Environment.NewLine + System.Environment.NewLine;
                sMess += ex.Message;
                MessageBox.Show(sMess, "ERREUR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // The reader is closed on every path, including after an exception.
                if (oReader != null) oReader.Close();
            }
        }
        #endregion
    }
}
