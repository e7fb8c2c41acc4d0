/*
 * Builds the final RSF export file in stages, passing data between them through workspace files
 * under RepAppli and paths held in MoteurPrive. AppendRsfRecords matches rssExport rows against
 * the sorted RPSS file, writes one fixed-width REG record per match to RSV.TXT, and appends that
 * file to the RSF control file. RunSteps then key-prefixes and externally sorts an input file,
 * drops lines whose key the database returns, and removes duplicates into the final RSF file.
 * RunAllSteps chains these stages and stops at the first false. AppendRsfRecords sets
 * MoteurPrive.FicRSFFinal, which DeduplicateFinalFile later writes to, so it has to run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data.OleDb;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.BD;
using Quatevia.Pmsi.Paprica.Metier;
using ResourceStrings;
using MoteurPrive = Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive;
using Util = Quatevia.Pmsi.Paprica.Metier.Utilite.Util;

namespace Pmsi.RsfExport
{
    //Classe permettant la composition du Rsf Final*****************************************************
    internal class RsfFileProcessor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool RunAllSteps()
        {
            // Any exception that escapes a step, including from the methods that have no handler
            // of their own, is turned into false here with no message.
            try
            {
                // Remplissage Rsf Final
                if (!AppendRsfRecords()) return false;

                // Tri, filtrage et suppression des doublons
                if (!RunSteps()) return false;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region RSF Final

        //Obtenir les informations sur le RSF Final
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AppendRsfRecords()
        {
            OleDbConnection oledbConn = null;
            OleDbCommand oledbComd = null;
            OleDbDataReader dr = null;

            try
            {
                // This path is only assigned here, and DeduplicateFinalFile uses it as its output.
                MoteurPrive.FicRSFFinal = RepAppli.WksRsf + "RSF.TXT";

                string repNomFicRSV = RepAppli.WksRsf + "RSV.TXT";
                // Only the reader is closed in the finally block.
                oledbConn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                oledbConn.Open();

                // selectionne les RSS_AVAL traités
                string strComdRss =
                "SELECT rssExport.TACHE_S, rssExport.STA_S_1 " +
                "FROM rssExport " +
                "WHERE ((QUATEVIA, False) In (select QUATEVIA, situationRss from rssExport )) " +
                "ORDER BY TACHE_S, N_FINESS";

                // A row qualifies when some row with the same QUATEVIA value has situationRss
                // False. The ORDER BY has to match the order of the RPSS file for the forward-only
                // scan below to find its lines.
                oledbComd = new OleDbCommand(strComdRss, oledbConn);
                dr = oledbComd.ExecuteReader();

                string l;
                string noFiness;
                string no1;
                string noya;
                string nomFic = Moteur.FichierRPSSFiltreTrie;

                bool ok = false;
                using (var sr = new StreamReader(nomFic, Encoding.Default))
                using (var sw = new StreamWriter(repNomFicRSV, false, Encoding.Default))
                {
                    // The whole file is loaded into memory so that the scan can resume from an
                    // index instead of rereading the stream for each row.
                    var lignes = new List<string>();
                    while ((l = sr.ReadLine()) != null)
                        lignes.Add(l);
                    int pos = 0;

                    while (dr.Read())
                    {
                        // This is set only when the query returns at least one row. With no rows,
                        // RSV.TXT is still created empty, but nothing is appended to the control
                        // file.
                        ok = true;

                        for (int i = pos; i < lignes.Count; i++)
                        {
                            l = lignes[i];
                            // The database rows and the file are both sorted by the same key, so
                            // the position is kept: each row scans forward from where the
                            // previous match stopped, and lines skipped before a match are never
                            // revisited.
                            noFiness = l.Substring(41, 9).Trim().PadLeft(9, '0');
                            // Both fields are trimmed and left-padded with zeros, so "  12345  "
                            // becomes "000012345". Equality with the database values holds only
                            // when those values have the same 9-digit form.
                            no1 = l.Substring(50, 9).Trim().PadLeft(9, '0');

                            // If a row matches no line, pos stays where it was, so the next row
                            // scans again from the same place.
                            if (dr["TACHE_S"].ToString() != noFiness || dr["STA_S_1"].ToString() != no1) continue;

                            // The record is "REG", two 9-character fields from columns 3 and 12,
                            // one character from column 69, the padded key, "T+", the second
                            // padded key, 18 spaces, two 8-character fields from columns 85 and
                            // 95, 64 zeros and "+". That makes 141 characters in all. A line
                            // shorter than 103 characters throws here, and the catch returns
                            // false.
                            noya = "REG" + l.Substring(3, 9) + l.Substring(12, 9);
                            noya += l.Substring(69, 1);
                            noya += l.Substring(41, 9).Trim().PadLeft(9, '0');
                            noya += "T+";

                            noya += l.Substring(50, 9).Trim().PadLeft(9, '0');
                            noya += "".PadRight(18, ' ');
                            noya += l.Substring(85, 8);
                            noya += l.Substring(95, 8);
                            noya += "".PadRight(64, '0');
                            noya += "+";

                            sw.WriteLine(noya);
                            // Setting pos past the matched line means each file line produces at
                            // most one record.
                            pos = i + 1;
                            break;
                        }
                    }
                }
                // Ajouter le contenu de RSV.TXT à la fin du fichier RSF de contrôle
                if (ok)
                {
                    // The file is opened in append mode, so existing control-file content is kept
                    // and the RSV lines follow it.
                    using (var sw = new StreamWriter(MoteurPrive.FichierRSFCtrl, true, Encoding.Default))
                    {
                        Util.ConcatFic(repNomFicRSV, sw);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The message joins two resource strings with the exception text.
                var sError = StringDecoder.Decode(1252);
                sError += StringDecoder.Decode(1432);
                sError += Environment.NewLine + Environment.NewLine;
                sError += ex.Message;

                MessageBox.Show(sError,
                    @"Paprica - erreur #RsfF-X03203",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }

        //Enchaîner tri, filtrage et suppression des doublons
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool RunSteps()
        {
            // The return value of DeduplicateFinalFile is not checked; its failures surface only
            // as exceptions.
            if (!PrepareSortedInput()) return false;

            if (!FilterControlFile()) return false;

            DeduplicateFinalFile();
            return true;
        }

        //Préfixer chaque ligne par sa clé puis trier le fichier
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool PrepareSortedInput()
        {
            string l;
            string noFiness;
            string no1;
            string top;

            string repNomFicCle = RepAppli.WksRsf + StringDecoder.Decode(1642);
            string repNomFicTrie = RepAppli.WksRsf + StringDecoder.Decode(1686);
            string repNomFicParam = RepAppli.WksRsf + StringDecoder.Decode(1726);

            using (var sr = new StreamReader(RepAppli.Wks + StringDecoder.Decode(1758), Encoding.Default))
            using (var sw = new StreamWriter(repNomFicCle, false, Encoding.Default))
            {
                while ((l = sr.ReadLine()) != null)
                {
                    // The first character selects the record layout. On a match the two keys are
                    // read at columns 20 and 48, otherwise at columns 19 and 46.
                    top = l.Substring(0, 1).ToUpper();
                    if (top == StringDecoder.Decode(1778))
                    {
                        noFiness = l.Substring(20, 9).Trim().PadLeft(9, '0');
                        no1 = l.Substring(48, 9).Trim().PadLeft(9, '0');
                    }
                    else
                    {
                        noFiness = l.Substring(19, 9).Trim().PadLeft(9, '0');
                        no1 = l.Substring(46, 9).Trim().PadLeft(9, '0');
                    }
                    // Each line gets an 18-character prefix (9 + 9), which is the Substring(0, 18)
                    // key that the later filter and dedup steps read.
                    sw.WriteLine(noFiness + no1 + l);
                }
            }

            // The previous sorted output is removed before the external sort runs.
            if (File.Exists(repNomFicTrie))
                File.Delete(repNomFicTrie);

            // Fichier de paramètres du tri
            using (var sw = new StreamWriter(repNomFicParam, false, Encoding.Default))
            {
                // The parameter file names the keyed input and the sorted output, and it is passed
                // to goTrific.
                sw.WriteLine(StringDecoder.Decode(1784) + repNomFicCle + StringDecoder.Decode(1808));
                sw.WriteLine(StringDecoder.Decode(1814) + repNomFicTrie + StringDecoder.Decode(1840));
                sw.WriteLine(StringDecoder.Decode(1846) + '"' + StringDecoder.Decode(1888) + '"' + StringDecoder.Decode(1900) + '"' + StringDecoder.Decode(1908) + '"' + StringDecoder.Decode(1930));
                sw.WriteLine(StringDecoder.Decode(1936));
            }

            ulong bytes;
            ulong time;

            // Any non-zero return code counts as failure. The byte and time counts are not used.
            if (AppelDllExternes.goTrific(repNomFicParam, out bytes, out time) != 0) return false;

            return true;
        }

        //Retirer du fichier trié les RSS signalés en base
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool FilterControlFile()
        {
            OleDbConnection oledbConn = null;
            OleDbCommand oledbComd = null;
            OleDbDataReader dr = null;
            string l = string.Empty;
            string strComd = string.Empty;
            var accesBd = new AccesBD(Moteur.ChaineProviderBddPaprica);

            try
            {
                oledbConn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                oledbConn.Open();

                // Three action queries run through AccesBD before the count query. They use a
                // separate access object from the connection opened above.
                accesBd.doREQ_ACT(StringDecoder.Decode(1984));
                accesBd.doREQ_ACT(StringDecoder.Decode(2112));
                accesBd.doREQ_ACT(StringDecoder.Decode(2236));

                strComd = StringDecoder.Decode(2398);
                oledbComd = new OleDbCommand(strComd, oledbConn);
                int nb = Convert.ToInt32(oledbComd.ExecuteScalar());

                string repNomFicFiltre = RepAppli.WksRsf + StringDecoder.Decode(2462);
                // With a count of zero, the file is copied unchanged. File.Copy without overwrite
                // throws if the destination already exists, and the catch then returns false.
                if (nb == 0)
                {
                    File.Copy(MoteurPrive.FicRSFCtrlTrie, repNomFicFiltre);
                }
                else
                {
                    strComd = StringDecoder.Decode(2498);
                    oledbComd = new OleDbCommand(strComd, oledbConn);
                    dr = oledbComd.ExecuteReader();

                    // These keys are held in an ArrayList, so Contains does a linear scan for each
                    // line of the file.
                    var cles = new ArrayList();
                    while (dr.Read())
                        cles.Add(dr[StringDecoder.Decode(2678)]);

                    using (var sr = new StreamReader(MoteurPrive.FicRSFCtrlTrie, Encoding.Default))
                    using (var sw = new StreamWriter(repNomFicFiltre, false, Encoding.Default))
                    {
                        while ((l = sr.ReadLine()) != null)
                        {
                            // A line is dropped when its first 18 characters equal a returned key.
                            // All other lines are copied in their original order.
                            if (!cles.Contains(l.Substring(0, 18)))
                                sw.WriteLine(l);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                var sError = StringDecoder.Decode(2688);
                sError += Environment.NewLine + Environment.NewLine + ex.Message;

                // The error is shown with the Information icon and a decoded caption.
                MessageBox.Show(sError,
                    StringDecoder.Decode(2888),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }

        //Supprimer les doublons dans RSf Final
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool DeduplicateFinalFile()
        {
            string l;
            string repNomFic = RepAppli.WksRsf + StringDecoder.Decode(2970);
            string top;
            string cle = string.Empty;
            // The first line's key is compared against this initial value made from two decoded
            // strings.
            string cleCourante = StringDecoder.Decode(3006) + StringDecoder.Decode(3028);

            // Compare les RSS entre eux
            using (var sr = new StreamReader(repNomFic, Encoding.Default))
            using (var sw = new StreamWriter(MoteurPrive.FicRSFFinal, false, Encoding.Default))
            {
                while ((l = sr.ReadLine()) != null)
                {
                    cle = l.Substring(0, 18);
                    // The marker is the first character of the original line, because the first 18
                    // characters are the prefixed key.
                    top = l.Substring(18, 1).ToUpper();
                    // Only the current key is remembered, so duplicates are detected only when
                    // lines with equal keys are adjacent, as sorted input provides.
                    if (cle != cleCourante)
                    {
                        // A line with a new key is written only when its marker equals this value,
                        // and only then does it become the current key. Earlier lines of that key
                        // are discarded.
                        if (top == StringDecoder.Decode(3050))
                        {
                            // Substring(18) removes the key prefix, so the output holds the
                            // original line content.
                            sw.WriteLine(l.Substring(18));
                            cleCourante = cle;
                        }
                    }
                    else if (top != StringDecoder.Decode(3056))
                    {
                        // For a key already written, later lines are kept unless their marker
                        // equals this other value. For example, markers A, x, B under one key
                        // write the first two lines and drop the third.
                        sw.WriteLine(l.Substring(18));
                    }
                }
            }

            // supprimer le fichier inutile
            File.Delete(repNomFic);

            // Always returns true, and errors propagate as exceptions to the caller.
            return true;
        }

        #endregion
    }
}
