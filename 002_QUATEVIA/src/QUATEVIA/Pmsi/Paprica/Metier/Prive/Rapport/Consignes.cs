/*
 * Writes the production report file MoteurPrive.FicConsignes one section at a time. Each section
 * lists the record keys found in one control table. RenseignerRPSSDoublons creates or overwrites
 * the file with the report banner, and every other method opens it in append mode to add its own
 * section. RenseignerRPSSDoublons must therefore be called first; calling it later erases any
 * sections already written. Each method opens its own connection and queries its table with GROUP
 * BY and ORDER BY, so each key combination appears once and in sorted order. Rows are written as
 * semicolon-separated lines under a header naming the columns. On any exception the method shows a
 * message box and returns false, and whatever was already written stays in the file.
 */
using System;
using System.Text;
using QUATEVIA.API.PP.PROG; // CapPsyChir
using QUATEVIA.API.PP.UTILS.BD; // AccesBD
using System.Windows.Forms; // MessageBox
using System.Data.OleDb; // OleDbDataAdapter
using System.Data; // CommandType

namespace Quatevia.Pmsi.Paprica.Metier.Prive.Rapport
{
    internal class Consignes
    {
        #region RenseignerRPSSDoublons
        /// <summary>
        /// Starts the report: writes the banner and the RPSS rows rejected as duplicates, keyed on
        /// three columns.
        /// </summary>
        public static bool RenseignerRPSSDoublons()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader dtr = null;
            System.IO.StreamWriter strW = null;

            try
            {
                // The false append argument truncates any existing report, which makes this the
                // method that starts a fresh file.
                strW = new System.IO.StreamWriter(MoteurPrive.FicConsignes, false, System.Text.Encoding.Default);

                strW.WriteLine("/***********************************************************************/");
                strW.WriteLine("/            RAPPORT DES CONSIGNES DE PRODUCTION DES RPSS/RSF           /");
                strW.WriteLine("/***********************************************************************/");
                strW.WriteLine();
                strW.WriteLine();

                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // Déterminer les RPSS rejetés car en doublons
                string requete = "SELECT NUMENT,NUMFACT,NOSEQ FROM RPSS_DOUBLONS GROUP BY NUMENT,NUMFACT,NOSEQ ORDER BY NUMENT,NUMFACT,NOSEQ";
                cmd = new OleDbCommand(requete, cnn);
                dtr = cmd.ExecuteReader();

                strW.WriteLine("----------------------------------------------------------------------------------");
                strW.WriteLine(" RPSS rejetés car en doublons sur le N° d'entrée - N° de facture - N° de séquence ");
                strW.WriteLine("----------------------------------------------------------------------------------");
                strW.WriteLine("NUMENT;NUMFACT;NOSEQ");
                // An empty table still leaves the section header and the column line in the file,
                // followed only by a blank line.
                while (dtr.Read())
                {
                    // Concatenating a DBNull value with a string yields an empty field. A row with
                    // a null NOSEQ would therefore be written as, for example, "123;456;".
                    strW.WriteLine(dtr["NUMENT"] + ";" + dtr["NUMFACT"] + ";" + dtr["NOSEQ"]);
                }

                // Saut de ligne
                strW.WriteLine();

                // Returning from inside the try still runs the finally block, which closes and
                // flushes the writer.
                return true;
            }catch(Exception e)
            {
                // The error text includes the exception message after two blank lines and is shown
                // with an Information icon; the caller only sees the false result.
                string texte = "Un problème s'est produit lors du renseignement du fichier de rapport, pour les RPSS en doublons. L'erreur est la suivante : ";
                texte += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                System.Windows.Forms.MessageBox.Show(texte, "PAPRICA - Consignes de production des RPSS et RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                // Closing the writer flushes any buffered lines. After a failure the report keeps
                // the section header and any rows written before the error.
                if (strW != null) strW.Close();
                if (dtr != null) dtr.Close();
                if (cnn != null) cnn.Close();
            }
        }
        #endregion

        #region RenseignerRSFDoublons
        /// <summary>
        /// Appends the RSF rows rejected as duplicates, keyed on entry number and invoice number.
        /// </summary>
        public static bool RenseignerRSFDoublons()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader dtr = null;
            System.IO.StreamWriter strW = null;

            try
            {
                // Append mode relies on the file created by RenseignerRPSSDoublons; if the file
                // does not exist, the StreamWriter creates it without the banner.
                strW = new System.IO.StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
                
                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // Déterminer les RSF rejetés car en doublons
                string requete = "SELECT NUMENT, NUMFACT FROM RSF_DOUBLONS GROUP BY NUMENT, NUMFACT ORDER BY NUMENT, NUMFACT";
                // Each key pair appears once, sorted by NUMENT and then NUMFACT.
                cmd = new OleDbCommand(requete, cnn);
                dtr = cmd.ExecuteReader();
                
                // Renseigner le rapport des RSF rejetés car en doublons
                strW.WriteLine("--------------------------------------------------------------------");
                strW.WriteLine(" RSF rejetés car en doublons sur le N° d'entrée - N° de facture                 ");
                strW.WriteLine("--------------------------------------------------------------------");
                strW.WriteLine("NUMENT;NUMFACT");
                while (dtr.Read())
                {
                    strW.WriteLine(dtr["NUMENT"] + ";" + dtr["NUMFACT"]);
                }

                // Saut de ligne
                strW.WriteLine();

                return true;
            }
            catch (Exception e)
            {
                string texte = "Un problème s'est produit lors du renseignement du fichier de rapport, pour les RSF en doublons. L'erreur est la suivante : ";
                texte += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                System.Windows.Forms.MessageBox.Show(texte, "PAPRICA - Consignes de production des RPSS et RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                if (strW != null) strW.Close();
                if (dtr != null) dtr.Close();
                if (cnn != null) cnn.Close();
            }
        }
        #endregion

        #region RenseignerRPSSSansFact
        /// <summary>
        /// Appends the RPSS rows listed in RPSS_SANSFACT, one line per distinct entry and invoice
        /// pair.
        /// </summary>
        public static bool RenseignerRPSSSansFact()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader dtr = null;
            System.IO.StreamWriter strW = null;

            try
            {
                strW = new System.IO.StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
                
                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // Déterminer les RPSS rejetés car sans RSF associé (et séjour facturable)
                string requete = "SELECT NUMENT, NUMFACT FROM RPSS_SANSFACT GROUP BY NUMENT, NUMFACT ORDER BY NUMENT, NUMFACT";
                // Same grouping and ordering as the other sections, so duplicate pairs in the
                // source table collapse to a single line.
                cmd = new OleDbCommand(requete, cnn);
                dtr = cmd.ExecuteReader();

                // Renseigner le rapport des RPSS rejetés car sans RSF associé (et séjour facturable)
                strW.WriteLine("--------------------------------------------------------------------");
                strW.WriteLine(" RPSS rejetés car sans RSF associé (et séjour facturable)                       ");
                strW.WriteLine("--------------------------------------------------------------------");
                strW.WriteLine("NUMENT;NUMFACT");
                while (dtr.Read())
                {
                    strW.WriteLine(dtr["NUMENT"] + ";" + dtr["NUMFACT"]);
                }

                // Saut de ligne
                strW.WriteLine();

                return true;
            }
            catch (Exception e)
            {
                string texte = "Un problème s'est produit lors du renseignement du fichier de rapport, pour les RPSS sans RSF. L'erreur est la suivante : ";
                texte += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                System.Windows.Forms.MessageBox.Show(texte, "PAPRICA - Consignes de production des RPSS et RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                if (strW != null) strW.Close();
                if (dtr != null) dtr.Close();
                if (cnn != null) cnn.Close();
            }
        }
        #endregion

        #region RenseignerRSFNULL
        /// <summary>
        /// Appends the list of RSF records that were generated as null, taken from RSF_NULL, one
        /// line per distinct key pair.
        /// </summary>
        public static bool RenseignerRSFNULL()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader dtr = null;
            System.IO.StreamWriter strW = null;

            try
            {
                strW = new System.IO.StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);

                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // Déterminer les RSF nulles produites automatiquement
                string requete = "SELECT NUMENT, NUMFACT FROM RSF_NULL GROUP BY NUMENT, NUMFACT ORDER BY NUMENT, NUMFACT";
                // The query shape is identical to the preceding sections; only the source table
                // and the section title differ.
                cmd = new OleDbCommand(requete, cnn);
                dtr = cmd.ExecuteReader();

                // Renseigner le rapport des RSF nulles produites automatiquement
                strW.WriteLine("-------------------------------------------------------------------------------");
                strW.WriteLine("RSF nulles produites automatiquement (séjour non facturable et RSF non présent)");
                strW.WriteLine("-------------------------------------------------------------------------------");
                strW.WriteLine("NUMENT;NUMFACT");
                while (dtr.Read())
                {
                    strW.WriteLine(dtr["NUMENT"] + ";" + dtr["NUMFACT"]);
                }

                // Saut de ligne
                strW.WriteLine();

                return true;
            }
            catch (Exception e)
            {
                string texte = "Un problème s'est produit lors du renseignement du fichier de rapport, pour les RPSS sans RSF. L'erreur est la suivante : ";
                texte += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                System.Windows.Forms.MessageBox.Show(texte, "PAPRICA - Consignes de production des RPSS et RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                if (strW != null) strW.Close();
                if (dtr != null) dtr.Close();
                if (cnn != null) cnn.Close();
            }
        }
        #endregion

        #region RenseignerRSFRejetes
        /// <summary>
        /// Appends a section built from RSF_CTL rows whose NOTEST is 3 or 4, merged into one list.
        /// </summary>
        public static bool RenseignerRSFRejetes()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader dtr = null;
            System.IO.StreamWriter strW = null;

            try
            {
                strW = new System.IO.StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
                
                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // Déterminer les RSF rejetés car sans RPSS associé (pour les RSF 3-non facturable où le n° d'entrée n'a pas été trouvé - position 1)
                // Déterminer les RSF rejetés car sans RPSS associé (pour les RSF 4-facturable)
                string requete = "SELECT NUMENT, NUMFACT FROM RSF_CTL WHERE NOTEST IN (3,4) GROUP BY NUMENT, NUMFACT ORDER BY NUMENT, NUMFACT";
                cmd = new OleDbCommand(requete, cnn);
                dtr = cmd.ExecuteReader();

                // The leading blank line and the doubled dashed lines set this group apart
                // visually from the preceding sections.
                strW.WriteLine();
                strW.WriteLine("---------------------------------------------------------------------------------------------");
                strW.WriteLine("---------------------------------------------------------------------------------------------");
                strW.WriteLine("RSF rejetés car sans RPSS associé                                                            ");
                strW.WriteLine("---------------------------------------------------------------------------------------------");
                strW.WriteLine("---------------------------------------------------------------------------------------------");
                strW.WriteLine("NUMENT;NUMFACT");
                while (dtr.Read())
                {
                    strW.WriteLine(dtr["NUMENT"] + ";" + dtr["NUMFACT"]);
                }

                // Saut de ligne
                strW.WriteLine();

                return true;
            }
            catch (Exception e)
            {
                string texte = "Un problème s'est produit lors du renseignement du fichier de rapport, pour les RPSS sans RSF. L'erreur est la suivante : ";
                texte += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                System.Windows.Forms.MessageBox.Show(texte, "PAPRICA - Consignes de production des RPSS et RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                if (strW != null) strW.Close();
                if (dtr != null) dtr.Close();
                if (cnn != null) cnn.Close();
            }
        }
        #endregion

        #region RenseignerRPSSAuto
        /// <summary>
        /// Appends a section with two subsections, both read from RSF_CTL on the same connection:
        /// pairs with NOTEST 1 first, then pairs with NOTEST 2.
        /// </summary>
        public static bool RenseignerRPSSAuto()
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader dtr = null;
            System.IO.StreamWriter strW = null;

            try
            {
                strW = new System.IO.StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
                
                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();
                
                // Renseigner le rapport des RSF dont les RPSS sont générés automatiquement 
                strW.WriteLine();
                strW.WriteLine("--------------------------------------------------------------------------------");
                strW.WriteLine("--------------------------------------------------------------------------------");
                strW.WriteLine("RSF dont les RPSS sont générés automatiquement                                  ");
                strW.WriteLine("--------------------------------------------------------------------------------");
                strW.WriteLine("--------------------------------------------------------------------------------");
                strW.WriteLine();

                // Renseigner le rapport des RSF dont les RPSS sont générés automatiquement et pour lesquels le n° d'entrée n'existe pas 
                strW.WriteLine("---------------------------------------------------------------------");
                strW.WriteLine("RSF pour lesquels le n° d'entrée n'existe pas                        ");
                strW.WriteLine("---------------------------------------------------------------------");
                strW.WriteLine("NUMENT;NUMFACT");

                // First subsection: distinct key pairs whose NOTEST is 1, sorted by NUMENT and
                // NUMFACT.
                string requete = "SELECT NUMENT, NUMFACT FROM RSF_CTL WHERE NOTEST=1 GROUP BY NUMENT, NUMFACT ORDER BY NUMENT, NUMFACT";
                cmd = new OleDbCommand(requete, cnn);
                dtr = cmd.ExecuteReader();
                while (dtr.Read())
                {
                    strW.WriteLine(dtr["NUMENT"] + ";" + dtr["NUMFACT"]);
                }

                // Saut de ligne
                strW.WriteLine();
                // The first reader must be closed before the second command runs on the same
                // connection, because an OleDb connection allows only one open data reader at a
                // time.
                dtr.Close();

                // Renseigner le rapport des RSF dont les RPSS sont générés automatiquement (séjour facturable) 
                strW.WriteLine("---------------------------------------------------------------------");
                strW.WriteLine("SIGNALEMENT : RSF pour lesquels le n° d'entrée existe                ");
                strW.WriteLine("---------------------------------------------------------------------");
                strW.WriteLine("NUMENT;NUMFACT");

                // The second query reuses the same connection and replaces both the command and
                // the reader variables.
                requete = "SELECT NUMENT, NUMFACT FROM RSF_CTL WHERE NOTEST=2 GROUP BY NUMENT, NUMFACT ORDER BY NUMENT, NUMFACT";
                cmd = new OleDbCommand(requete, cnn);
                // dtr now points to the second reader, so the finally block closes this one. If
                // the failure happens between the two queries, it closes the first reader again,
                // which has no effect.
                dtr = cmd.ExecuteReader();
                while (dtr.Read())
                {
                    strW.WriteLine(dtr["NUMENT"] + ";" + dtr["NUMFACT"]);
                }

                // Saut de ligne
                strW.WriteLine();

                // Both subsections are written before returning; an error in the second one still
                // leaves the first in the file.
                return true;
            }
            catch (Exception e)
            {
                // The message names this section so that the user can tell which step of the
                // report failed.
                string texte = "Un problème s'est produit lors du renseignement du fichier de rapport, pour les RSF dont les RPSS sont générés automatiquement . L'erreur est la suivante : ";
                texte += System.Environment.NewLine + System.Environment.NewLine + e.Message;
                System.Windows.Forms.MessageBox.Show(texte, "PAPRICA - Consignes de production des RPSS et RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            finally
            {
                // Same cleanup order as the other methods: the writer is flushed and closed first,
                // then the reader and the connection.
                if (strW != null) strW.Close();
                if (dtr != null) dtr.Close();
                if (cnn != null) cnn.Close();
            }
        }
        #endregion
    }
}
