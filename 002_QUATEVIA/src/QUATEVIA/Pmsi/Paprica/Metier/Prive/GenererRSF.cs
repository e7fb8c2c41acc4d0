/*
 * Builds the final RSF file from the working file rsfa.$$$, in the fixed chain started by
 * LancerRSF. GenererRSFNulles appends to rsfa.$$$ one zero-amount A record for each invoice in the
 * RSF_NULL table, copied from matching lines of the sorted RPSS file. TrierFichierRSF puts an
 * 18-character key in front of every line of rsfa.$$$ and sorts the result with an external
 * routine. EcrireFicRSFFinal copies the file named by MoteurPrive.FicRSFCtrlTrie, leaving out
 * lines whose key is listed in RSF_SUPPR. CreerFicRSFOK removes the keys, keeps one A record per
 * key with the lines that follow it, and writes to the path GenererRSFNulles stored in
 * MoteurPrive.FicRSFFinal.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
    internal class GenererRSF
    {
        /// <summary>
        /// Returns true only when both stages succeed. An exception from below, including those
        /// from TrierFichierRSF and CreerFicRSFOK, which have no handler of their own, becomes
        /// false here without any message.
        /// </summary>
        public static Boolean LancerRSF()
        {
            try
            {
                if (!GenererRSFNulles())
                {
                    return false;
                }

                if (!RegenererFicRSF())
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Regénérer un fichier RSF-A à montant nuls
        /// </summary>
        public static Boolean GenererRSFNulles()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader rdr = null;
            StreamReader ficRSFFiltreTrie = null;
            StreamWriter ficRSFNulles = null;
            String ligne = null, chaine = null;
            Boolean existe = false;
            String esslet = String.Empty;
            String essmes = String.Empty;

            // The final path is stored in MoteurPrive.FicRSFFinal here, and CreerFicRSFOK writes
            // to it later, so this method has to run before RegenererFicRSF.
            try
            {
                //## Déclarations générales

                MoteurPrive.FicRSFFinal = RepAppli.WksRsf + "FichierRSFFinal.txt";
                String FicOut = RepAppli.WksRsf + "FicFactNulles.txt"; //## fichier de sortie

                //## On crée les factures RSF nulles

                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // The ordering by NUMENT then NUMFACT is what the forward scan below relies on.
                String requete = "SELECT NUMENT, NUMFACT, DATEENT, DATESOR ";
                requete += "FROM RSF_NULL ";
                requete += "GROUP BY NUMENT, NUMFACT, DATEENT, DATESOR ";
                requete += "ORDER BY NUMENT, NUMFACT";

                cmd = new OleDbCommand(requete, cnn);
                rdr = cmd.ExecuteReader();

                // Each RSF_NULL row is looked for in the sorted file by reading forward from where
                // the previous match stopped. The match only works if both are in the same
                // (NUMENT, NUMFACT) order; a row with no match leaves the position unchanged.
                using (ficRSFFiltreTrie = new StreamReader(Moteur.FichierRPSSFiltreTrie, System.Text.Encoding.Default))
                {
                    using (ficRSFNulles = new StreamWriter(FicOut, false, System.Text.Encoding.Default))
                    {
                        //## Parcours le fichier RSF filtré et TRIE
                        var lignes = new System.Collections.Generic.List<string>();
                        while ((ligne = ficRSFFiltreTrie.ReadLine()) != null)
                            lignes.Add(ligne);
                        int pos = 0;
                        while (rdr.Read())
                        {
                            // existe becomes true as soon as RSF_NULL returns a row, even when no
                            // line matches, so the concatenation below can then append an empty
                            // FicOut.
                            existe = true;
                            for (int i = pos; i < lignes.Count; i++)
                            {
                                ligne = lignes[i];
                                // Offsets 41 and 50 of the source line hold two 9-character
                                // numbers. Trimming and then zero-padding turns a field of spaces
                                // followed by 12345 into 000012345, so the database values must
                                // carry the same padding to compare equal.
                                essmes = ligne.Substring(41, 9).Trim().PadLeft(9, '0');
                                esslet = ligne.Substring(50, 9).Trim().PadLeft(9, '0');
                                if (rdr["NUMENT"].ToString() == essmes && rdr["NUMFACT"].ToString() == esslet)
                                {
                                    // The record is 166 characters: A, the fields at source
                                    // offsets 3 and 12, one character from offset 69, NUMENT at
                                    // offset 20, a 19-character filler, NUMFACT at offset 48, 18
                                    // spaces, the 8-character fields from source offsets 85 and 95
                                    // at offsets 75 and 83, 64 zeros, a 9 and 10 spaces.
                                    // TrierFichierRSF and RecupDonneesRSF read type A lines at
                                    // offsets 20, 48, 75 and 83. A source line shorter than 103
                                    // characters makes Substring throw, and the method returns
                                    // false.
                                    chaine = "A" + ligne.Substring(3, 9) + ligne.Substring(12, 9);
                                    chaine += ligne.Substring(69, 1);
                                    chaine += ligne.Substring(41, 9).Trim().PadLeft(9, '0');
                                    chaine += " XXXXXXXXXXXXXXX   ";
                                    chaine += ligne.Substring(50, 9).Trim().PadLeft(9, '0'); 
                                    chaine += "".PadRight(18, ' '); 
                                    chaine += ligne.Substring(85, 8); 
                                    chaine += ligne.Substring(95, 8);
                                    chaine += "".PadRight(64, '0'); 
                                    chaine += "9";
                                    chaine += "".PadLeft(10, ' ');

                                    ficRSFNulles.WriteLine(chaine);

                                    // Resuming after the match means each source line can serve at
                                    // most one RSF_NULL row.
                                    pos = i + 1;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (existe)
                {
                    // Append mode adds the zero-amount records after the lines already in
                    // rsfa.$$$. Their final position comes from the later sort.
                    using (StreamWriter Fic2 = new StreamWriter(RepAppli.Wks + "rsfa.$$$", true, Encoding.Default))
                    {
                        Util.ConcatFic(FicOut, Fic2);
                    }
                }
                return true;
            }
            catch(Exception e)
            {
                String message = "Une erreur s'est produite lors de la création des factures RSF A avec les montants à 0. ";
                message += "Le traitement ne peut pas continuer. L'erreur est la suivante : ";
                message += Environment.NewLine + Environment.NewLine;
                message += e.Message;
                MessageBox.Show(message, "PAPRICA - Génération des RSF-A nulles", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close(); 
            }
        }


        /// <summary>
        /// Tri et réécriture du fichier RSF final
        /// </summary>
        public static Boolean RegenererFicRSF()
        {

            // Each step reads files that the previous one wrote, so the first false skips the
            // rest. CreerFicRSFOK's result is not checked because it only returns true.
            if (!TrierFichierRSF())
            {
                return false;

            }

            if (!EcrireFicRSFFinal())
            {
                return false;
            }

            CreerFicRSFOK();
            return true;
        }


        //Tri du fichier RSF
        public static Boolean TrierFichierRSF()
        {
            String Lu = null;
         
            //#DECLARATION#
            String CptRecu = "";
            String NumFact = "";
            String Tamp = "";
            String Type = "";

            String FicTest = RepAppli.WksRsf + "ficRSFCtrlAtrier.txt";
            String FicTest2 = RepAppli.WksRsf + "ficRSFCtrltrie.txt";

            String Params = RepAppli.WksRsf + "TriRSFCtrl.ssp";


            using (StreamReader Fic = new StreamReader((RepAppli.Wks + "rsfa.$$$"), Encoding.Default))
            {
                using (StreamWriter Fic2 = new StreamWriter(FicTest, false, Encoding.Default))
                {
                    while ((Lu = Fic.ReadLine()) != null)
                    {
                        // Type A lines carry the two numbers at offsets 20 and 48, and every other
                        // type carries them at 19 and 46. Each number is zero-padded to 9
                        // characters and the pair is placed in front of the line, so 12345 and 42
                        // give the prefix 000012345000000042.
                        Type = Lu.Substring(0, 1).ToUpper();
                        if (Type == "A")
                        {
                            CptRecu = Lu.Substring(20, 9).Trim().PadLeft(9, '0');
                            NumFact = Lu.Substring(48, 9).Trim().PadLeft(9, '0');
                        }
                        else
                        {
                            CptRecu = Lu.Substring(19, 9).Trim().PadLeft(9, '0');
                            NumFact = Lu.Substring(46, 9).Trim().PadLeft(9, '0');
                        }

                        Tamp = CptRecu + NumFact + Lu;
                        Fic2.WriteLine(Tamp);
                    }
                }
            }

            //Suppression du fichier temporaire s'il est resté en place
            if (File.Exists(FicTest2))
            {
                File.Delete(FicTest2);
            }
            // This is the parameter file for the external sort: input and output files, CR LF line
            // ends and a string key. CreerFicRSFOK keeps non-A lines only after an A line with the
            // same key, so the sort must place each key's A line before the others.
            using (StreamWriter Fic2 = new StreamWriter(Params, false, Encoding.Default))
            {
                Fic2.WriteLine("INPUTFILE(" + FicTest + ")");
                Fic2.WriteLine("OUTPUTFILE(" + FicTest2 + ")");
                Fic2.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                Fic2.WriteLine("KEY(String,ASC,0,0,19)");
            }

            ulong nrec, nunsup;
            // A nonzero code from goTrific means failure. The two counts it returns are not used.
            if (AppelDllExternes.goTrific(Params, out nrec, out nunsup) != 0)
            {
                return false;
            }

            return true;
        }

        public static Boolean EcrireFicRSFFinal()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader rdr = null;
            String requete = string.Empty;
            String ligne = string.Empty;

            QUATEVIA.API.PP.UTILS.BD.AccesBD accesBd= new QUATEVIA.API.PP.UTILS.BD.AccesBD(Moteur.ChaineProviderBddPaprica);

            try
            {
                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // RSF_SUPPR gathers the invoices to remove: the duplicates, those in RPSS_SUPPR,
                // and those whose RSF_CTL control has NOTEST 3 or 4. Rows are added rather than
                // replaced, so rows already present are removed as well.
                accesBd.doREQ_ACT("INSERT INTO RSF_SUPPR SELECT NUMENT, NUMFACT FROM RSF_DOUBLONS");
                accesBd.doREQ_ACT("INSERT INTO RSF_SUPPR SELECT NUMENT, NUMFACT FROM RPSS_SUPPR");
                accesBd.doREQ_ACT("INSERT INTO RSF_SUPPR SELECT NUMENT, NUMFACT FROM RSF_CTL WHERE NOTEST IN (3,4)");

                requete = "SELECT count(*) from RSF_SUPPR";

                cmd = new OleDbCommand(requete, cnn);

                int NbFacteSuppr = Convert.ToInt32(cmd.ExecuteScalar());

                String FichierOutInter = RepAppli.WksRsf + "ficRSFTampon.txt";

                // With nothing to remove, the file is copied as is. File.Copy without overwrite
                // throws if ficRSFTampon.txt exists; CreerFicRSFOK deletes that file at the end.
                if (NbFacteSuppr == 0)
                {
                    File.Copy(MoteurPrive.FicRSFCtrlTrie, FichierOutInter);

                }
                else
                {
                    // NUMENT and NUMFACT are joined into one key per invoice. The key matches the
                    // 18-character line prefix only when both columns hold the same zero-padded
                    // 9-character strings that TrierFichierRSF builds.
                    requete = "SELECT DISTINCT (CLE) FROM (SELECT (NUMENT+ NUMFACT) AS CLE FROM RSF_SUPPR) ORDER BY CLE";

                    cmd = new OleDbCommand(requete, cnn);
                    rdr = cmd.ExecuteReader();
                    ArrayList tab = new ArrayList();
                    while (rdr.Read())
                    {
                        tab.Add(rdr["cle"]);
                    }

                    using (StreamReader ficIn = new StreamReader(MoteurPrive.FicRSFCtrlTrie, System.Text.Encoding.Default))
                    {
                        using (StreamWriter ficOut = new StreamWriter(FichierOutInter, false, System.Text.Encoding.Default))
                        {
                            while ((ligne = ficIn.ReadLine()) != null)
                            {
                                // ArrayList.Contains compares with Equals, so a key read from the
                                // database must be a string to match the prefix.
                                if (!tab.Contains(ligne.Substring(0, 18)))
                                {
                                    ficOut.WriteLine(ligne);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                String message = "Problème lors de l'écriture du fichier RSF Final, avant anonymisation. L'erreur est la suivante : ";
                message = message + Environment.NewLine + Environment.NewLine + e.Message;
                MessageBox.Show(message, "PAPRICA - Ecriture du fichier RSF Final", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
                
            }
            finally
            {
                if (rdr != null)
                    rdr.Close(); //important de fermer le reader
            }
            return true;
        }


        /// <summary>
        /// Création d'un nouveau RSF avec seulement les facture RSF OK
        /// </summary>
        /// <returns></returns>
        public static Boolean CreerFicRSFOK()
        {
            String lu = null;
            String FicTempo = RepAppli.WksRsf + "ficRSFTampon.txt";

            //Les controles
            String esscleA = null;
            String esscleB = null;
            String esschainetype = null;

            // The starting key is a sentinel, so the first line opens a new group unless its key
            // is exactly that text.
            esscleA = "$$$$$$$$$";
            esscleB = "#########";
            String clemem = string.Empty;
            String cle = esscleA + esscleB;

            using (StreamReader Fic = new StreamReader(FicTempo, System.Text.Encoding.Default))
            {
                using (StreamWriter Fic2 = new StreamWriter(MoteurPrive.FicRSFFinal, false, System.Text.Encoding.Default))
                {
                    while ((lu = Fic.ReadLine()) != null)
                    {
                        // Each line is compared with the key of the last A line written. New key
                        // and type A: the line is written and its key becomes current. New key and
                        // another type: the line is dropped. Same key and type A: the line is
                        // dropped. Same key and another type: the line is written. For example,
                        // K1:A, K1:B, K1:A, K2:C gives A, B. Substring(18) removes the key prefix.
                        clemem = lu.Substring(0, 18);
                        esschainetype = lu.Substring(18, 1).ToUpper();
                        if (clemem != cle)
                        {
                            if (esschainetype == "A")
                            {
                                Fic2.WriteLine(lu.Substring(18));
                                cle = lu.Substring(0, 18);
                            }
                        }
                        else
                        {
                            if (esschainetype != "A")
                            {
                                Fic2.WriteLine(lu.Substring(18));
                            }
                        }
                    }
                }
            }

            // Deleting the file lets the next EcrireFicRSFFinal copy to that name again.
            File.Delete(FicTempo);

            return true;
        }


    }
}
