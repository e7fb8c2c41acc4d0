/*
 * Builds a text file at MoteurPrive.FicConsignes from queries on the database reached through
 * Moteur.ChaineProviderBddPaprica, with one section per method. ExportRecords overwrites the file
 * and the five other methods append to it, so ExportRecords has to run first or it erases their
 * sections. Each method opens the writer, opens a connection, runs a command whose text comes from
 * StringResources.StringTable.STjqu4mCA, writes fixed lines, then one line per row joining named
 * columns with separator strings, and ends with a blank line. A failure shows a message box and
 * returns false; finally closes the reader and connection, and using disposes the writer.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Text;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;

namespace ConsigneExport
{
   //---------------------------------------------------------------------------
   internal class RecordExporter
   {
      //------------------------------------------------------------------------
      public static bool ExportRecords()
      {
         // Append is false, so any earlier content of the file is discarded. The constructor runs
         // outside the try, so a failure to open the file is not caught here and goes to the
         // caller instead of the message box.
         using (
            StreamWriter FicGenerationCest   =
                                          new StreamWriter
                                          (
                                             MoteurPrive.FicConsignes,
                                             false, //- écrasement du fichier si existant
                                             Encoding.Default
                                          )
         ) {
            // Both start as null so that finally can tell which of them were actually created and
            // close only those.
            OleDbDataReader requete          = null;
            OleDbConnection maConnexion      = null;

            try {
               // These three lines are written before any database work. If the connection or
               // query then fails, they stay in the file, because using disposes and flushes the
               // writer after finally has run.
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(26462));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(26612));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(26762));

               FicGenerationCest.WriteLine();
               FicGenerationCest.WriteLine();

               // Open throws on a bad connection string or an unreachable source, and the catch
               // below handles that.
               maConnexion                      = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
               maConnexion.Open();

               // The command text is whatever STjqu4mCA returns for this number. The query has to
               // produce the columns that the loop below reads by name.
               string          requeteSql       = StringResources.StringTable.STjqu4mCA(26912);
               OleDbCommand    maRequete        = new OleDbCommand(requeteSql, maConnexion);

               // The connection stays tied to this reader until finally closes it.
               requete                          = maRequete.ExecuteReader();

               // These four lines are written only once the query has run, unlike the three above.
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(27128));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(27296));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(27464));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(27632));

               // Each row gives one line: three columns looked up by name, joined by two separator
               // strings. The indexer returns object and concatenation calls ToString, so a DBNull
               // column adds nothing. For example, values 7, null and X give 7, the first
               // separator, nothing, the second separator, then X. An unknown column name throws
               // and goes to the catch. With zero rows, only the heading lines and the blank line
               // below are written.
               while (requete.Read()) {
                  FicGenerationCest.WriteLine
                  (
                     requete[StringResources.StringTable.STjqu4mCA(27664)]
                     + StringResources.StringTable.STjqu4mCA(27680)
                     + requete[StringResources.StringTable.STjqu4mCA(27686)]
                     + StringResources.StringTable.STjqu4mCA(27704)
                     + requete[StringResources.StringTable.STjqu4mCA(27710)]
                  );
               }

               // A blank line closes the section, so the next appending method starts on a fresh
               // line.
               FicGenerationCest.WriteLine();

               // The result is fixed here, but finally still closes the reader and connection
               // before the method returns.
               return true;
            }
            //- fin try
            catch (Exception exception) {
               // The message is the fixed text, two line breaks, then the exception's own message.
               string msgErreur     =
                                 StringResources.StringTable.STjqu4mCA(27724)
                                 + Environment.NewLine
                                 + Environment.NewLine
                                 + exception.Message;

               // The box is modal and blocks until dismissed. Callers learn of the failure only
               // through the false result, and rows written before the error remain in the file.
               MessageBox.Show
               (
                  msgErreur,
                  StringResources.StringTable.STjqu4mCA(27978),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information
               );

               return false;
            }
            finally {
               // The reader is closed before its connection, the reverse of the order they were
               // opened.
               if (requete != null) {
                  requete.Close();
               }
               if (maConnexion != null) {
                  maConnexion.Close();
               }
            }
         } //- fin using
      } //- fin ExportRecords()

      //------------------------------------------------------------------------
      public static bool AppendRecords()
      {
         // Append is true, so this section follows what is already in the file. StreamWriter
         // creates the file if it does not exist yet.
         using (
            StreamWriter FicGenerationCest =
                                       new StreamWriter
                                       (
                                          MoteurPrive.FicConsignes,
                                          true,
                                          Encoding.Default
                                       )
         ) {
            OleDbDataReader requete          = null;
            OleDbConnection maConnexion      = null;

            try {
               // The connection is opened separately for each method and closed at its end; no
               // connection is shared between calls.
               maConnexion                      = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
               maConnexion.Open();

               string          requeteSql       = StringResources.StringTable.STjqu4mCA(28080);
               OleDbCommand    maRequete        = new OleDbCommand(requeteSql, maConnexion);

               requete                          = maRequete.ExecuteReader();

               // The headings come after ExecuteReader, so a failed connection or query adds
               // nothing for this section.
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(28264));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(28404));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(28568));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(28708));

               // There are two columns per row, joined by one separator. For example, values A and
               // B give A, the separator, then B.
               while (requete.Read()) {
                  FicGenerationCest.WriteLine
                  (
                     requete[StringResources.StringTable.STjqu4mCA(28740)]
                     + StringResources.StringTable.STjqu4mCA(28756)
                     + requete[StringResources.StringTable.STjqu4mCA(28762)]
                  );
               }

               FicGenerationCest.WriteLine();

               return true;
            }
            //- fin try
            catch (Exception exception) {
               // This path is the same as ExportRecords, with its own message and caption numbers.
               string msgErreur     =
                                 StringResources.StringTable.STjqu4mCA(28780)
                                 + Environment.NewLine
                                 + Environment.NewLine
                                 + exception.Message;

               MessageBox.Show
               (
                  msgErreur,
                  StringResources.StringTable.STjqu4mCA(29032),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information
               );

               return false;
            }
            finally {
               if (requete != null) {
                  requete.Close();
               }
               if (maConnexion != null) {
                  maConnexion.Close();
               }
            }
         } //- fin using
      } //- fin AppendRecords()

      //------------------------------------------------------------------------
      public static bool AppendRecordsChecked()
      {
         // This follows the same steps as AppendRecords. Only the numbers passed to STjqu4mCA
         // differ, so the command, headings, column names and messages are its own.
         using (
            StreamWriter FicGenerationCest   =
                                          new StreamWriter
                                          (
                                             MoteurPrive.FicConsignes,
                                             true,
                                             Encoding.Default
                                          )
         ) {
            OleDbDataReader requete          = null;
            OleDbConnection maConnexion      = null;

            try {
               maConnexion                      = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
               maConnexion.Open();

               // The column names read in the loop below must exist in this command's result.
               string          requeteSql       = StringResources.StringTable.STjqu4mCA(29134);
               OleDbCommand    maRequete        = new OleDbCommand(requeteSql, maConnexion);

               requete                          = maRequete.ExecuteReader();

               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(29320));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(29460));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(29624));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(29764));

               // Each row produces two columns and one separator, with DBNull values contributing
               // nothing.
               while (requete.Read()) {
                  FicGenerationCest.WriteLine
                  (
                     requete[StringResources.StringTable.STjqu4mCA(29796)]
                     + StringResources.StringTable.STjqu4mCA(29812)
                     + requete[StringResources.StringTable.STjqu4mCA(29818)]
                  );
               }

               FicGenerationCest.WriteLine();

               return true;
            }
            //- fin try
            catch (Exception exception) {
               string msgErreur     =
                                 StringResources.StringTable.STjqu4mCA(29836)
                                 + Environment.NewLine
                                 + Environment.NewLine
                                 + exception.Message;

               MessageBox.Show
               (
                  msgErreur,
                  StringResources.StringTable.STjqu4mCA(30084),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information
               );

               // Any rows written before the exception are kept, since the writer is still flushed
               // on dispose.
               return false;
            }
            finally {
               if (requete != null) {
                  requete.Close();
               }
               if (maConnexion != null) {
                  maConnexion.Close();
               }
            }
         } //- fin using
      } //- fin AppendRecordsChecked()

      //------------------------------------------------------------------------
      public static bool AppendRecordsPlain()
      {
         // This again follows AppendRecords step for step, with a different set of numbers for
         // STjqu4mCA.
         using (
            StreamWriter FicGenerationCest   =
                                          new StreamWriter
                                          (
                                             MoteurPrive.FicConsignes,
                                             true,
                                             Encoding.Default
                                          )
         ) {
            OleDbDataReader requete          = null;
            OleDbConnection maConnexion      = null;

            try {
               maConnexion                      = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
               maConnexion.Open();

               string          requeteSql       = StringResources.StringTable.STjqu4mCA(30186);
               OleDbCommand    maRequete        = new OleDbCommand(requeteSql, maConnexion);

               // Opening the reader comes before any write, so a failure here leaves the file as
               // it was.
               requete                          = maRequete.ExecuteReader();

               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(30362));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(30524));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(30686));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(30848));

               // This is the same two-column row format as the methods above.
               while (requete.Read()) {
                  FicGenerationCest.WriteLine
                  (
                     requete[StringResources.StringTable.STjqu4mCA(30880)]
                     + StringResources.StringTable.STjqu4mCA(30896)
                     + requete[StringResources.StringTable.STjqu4mCA(30902)]
                  );
               }

               FicGenerationCest.WriteLine();

               return true;
            }
            //- fin try
            catch (Exception exception) {
               string msgErreur     =
                                 StringResources.StringTable.STjqu4mCA(30920)
                                 + Environment.NewLine
                                 + Environment.NewLine
                                 + exception.Message;

               MessageBox.Show
               (
                  msgErreur,
                  StringResources.StringTable.STjqu4mCA(31168),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information
               );

               // False tells the caller that this section may be missing or incomplete.
               return false;
            }
            finally {
               if (requete != null) {
                  requete.Close();
               }
               if (maConnexion != null) {
                  maConnexion.Close();
               }
            }
         } //- fin using
      } //- fin AppendRecordsPlain()

      //------------------------------------------------------------------------
      public static bool AppendRecordsWithHeader()
      {
         // This appends like the others, but its section starts with a blank line and has six
         // heading lines.
         using (
            StreamWriter FicGenerationCest   =
                                          new StreamWriter
                                          (
                                             MoteurPrive.FicConsignes,
                                             true,
                                             Encoding.Default
                                          )
         ) {
            OleDbDataReader requete          = null;
            OleDbConnection maConnexion      = null;

            try {
               maConnexion                      = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
               maConnexion.Open();

               string          requeteSql       = StringResources.StringTable.STjqu4mCA(31270);
               OleDbCommand    maRequete        = new OleDbCommand(requeteSql, maConnexion);

               requete                          = maRequete.ExecuteReader();

               // The blank line and six headings are all written after the query has run, so a
               // failure before this point writes nothing.
               FicGenerationCest.WriteLine();
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(31488));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(31678));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(31868));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(32058));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(32248));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(32438));

               // This uses the two-column row format, with its own column and separator numbers.
               while (requete.Read()) {
                  FicGenerationCest.WriteLine
                  (
                     requete[StringResources.StringTable.STjqu4mCA(32470)]
                     + StringResources.StringTable.STjqu4mCA(32486)
                     + requete[StringResources.StringTable.STjqu4mCA(32492)]
                  );
               }

               FicGenerationCest.WriteLine();

               return true;
            }
            //- fin try
            catch (Exception exception) {
               string msgErreur     =
                                 StringResources.StringTable.STjqu4mCA(32510)
                                 + Environment.NewLine
                                 + Environment.NewLine
                                 + exception.Message;

               MessageBox.Show
               (
                  msgErreur,
                  StringResources.StringTable.STjqu4mCA(32758),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information
               );

               // The caller sees only false; the details went to the message box.
               return false;
            }
            finally {
               if (requete != null) {
                  requete.Close();
               }
               if (maConnexion != null) {
                  maConnexion.Close();
               }
            }
         } //- fin using
      } //- fin AppendRecordsWithHeader()

      //------------------------------------------------------------------------
      public static bool ExportTwoQueryReport()
      {
         // Unlike the other methods, this one runs two queries on a single connection and writes a
         // section for each.
         using (
            StreamWriter FicGenerationCest   =
                                          new StreamWriter
                                          (
                                             MoteurPrive.FicConsignes,
                                             true,
                                             Encoding.Default
                                          )
         ) {
            OleDbDataReader requete          = null;
            OleDbConnection maConnexion      = null;

            try {
               maConnexion                      = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
               maConnexion.Open();

               // The headings for the whole report are written before any query. If either query
               // fails, these lines and the rows of the first section stay in the file.
               FicGenerationCest.WriteLine();
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(32860));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(33024));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(33188));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(33352));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(33516));
               FicGenerationCest.WriteLine();
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(33680));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(33822));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(33964));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(34106));

               // The first query uses its own command text and the column names read in the loop
               // that follows.
               string requeteSql = StringResources.StringTable.STjqu4mCA(34138);
               OleDbCommand maRequete = new OleDbCommand(requeteSql, maConnexion);

               requete = maRequete.ExecuteReader();

               // Each row produces two columns and one separator, the same format as above.
               while (requete.Read()) {
                  FicGenerationCest.WriteLine
                  (
                     requete[StringResources.StringTable.STjqu4mCA(34342)]
                     + StringResources.StringTable.STjqu4mCA(34358)
                     + requete[StringResources.StringTable.STjqu4mCA(34364)]
                  );
               }

               FicGenerationCest.WriteLine();

               // The first reader is closed before the connection is reused. An OleDb connection
               // that has an open reader cannot run another command, so the second ExecuteReader
               // would throw without this.
               requete.Close();

               // These four headings for the second section are written before the second query
               // runs, so they remain even if it fails.
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(34382));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(34524));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(34666));
               FicGenerationCest.WriteLine(StringResources.StringTable.STjqu4mCA(34808));

               // requeteSql and maRequete are reused, and requete is reassigned, so finally closes
               // the second reader. If the second ExecuteReader throws, requete still points to
               // the already closed first reader, and closing it again does nothing.
               requeteSql     = StringResources.StringTable.STjqu4mCA(34840);
               maRequete      = new OleDbCommand(requeteSql, maConnexion);

               requete        = maRequete.ExecuteReader();

               // Each row of the second result produces one line of two columns joined by a
               // separator.
               while (requete.Read()) {
                  FicGenerationCest.WriteLine
                  (
                     requete[StringResources.StringTable.STjqu4mCA(35044)]
                     + StringResources.StringTable.STjqu4mCA(35060)
                     + requete[StringResources.StringTable.STjqu4mCA(35066)]
                  );
               }

               // A blank line ends the second section and the report.
               FicGenerationCest.WriteLine();

               return true;
            }
            //- fin try
            catch (Exception exception) {
               // The failure message can come from either query, from opening the connection, or
               // from a column lookup; the text does not say which.
               string msgErreur     =
                                 StringResources.StringTable.STjqu4mCA(35084)
                                 + Environment.NewLine
                                 + Environment.NewLine
                                 + exception.Message;

               MessageBox.Show
               (
                  msgErreur,
                  StringResources.StringTable.STjqu4mCA(35400),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information
               );

               return false;
            }
            finally {
               // Only the reader last assigned to requete is closed here; the first one was closed
               // above.
               if (requete != null) {
                  requete.Close();
               }
               if (maConnexion != null) {
                  maConnexion.Close();
               }
            }
         } //- fin using
      } //- fin ExportTwoQueryReport()
   } //- fin class RecordExporter
} //- fin namespace ConsigneExport
