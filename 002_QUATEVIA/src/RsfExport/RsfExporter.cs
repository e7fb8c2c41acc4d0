/*
 * Builds an anonymised export file from the RSF file through a fixed chain of steps. ExportRsf
 * mounts the FOIN disk, loads the TRA file, then runs CheckPrerequisites. That step copies the
 * type-A lines to a work file, writes a script for goTrific and runs it, which sets the
 * sorted-file path that ExportRsf reads next. For each new key in the sorted file, a fixed-width
 * record is run through Magic, whose AnoHosp output lands in the shared static Template. Template
 * is then spliced with two database lookups and a derived date code into one line of FichierAno.
 * Every error is shown in a message box and ExportRsf returns false.
 */
namespace RsfExport
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Quatevia.Pmsi.Commun;
    using Quatevia.Pmsi.Paprica.Metier;
    using QUATEVIA.API.PP.COMMUN.MAGIC;
    using QUATEVIA.API.PP.UTILS.BD;

    /// <summary>
    /// Static pipeline plus thin typed wrappers around string, stream, dialog and engine-state
    /// calls; the wrappers cast their object arguments, so a wrongly typed value fails with
    /// InvalidCastException.
    /// </summary>
    internal class RsfExporter
    {
        /// <summary>
        /// Result of the most recent Magic run, shared between AnonymizeWithMagic (which writes it)
        /// and ExportRsf (which reads it right after each RunMagic); reset to an empty string when
        /// a run fails.
        /// </summary>
        public static object Template = string.Empty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RsfExporter()
        {
        }

        /// <summary>
        /// Returns true only when the output file has been written through to the end of the sorted
        /// input; any exception inside the outer try, including a short line that makes Substring
        /// throw, ends in the catch with a message box and false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExportRsf()
        {
            string erreur = string.Empty;
            try
            {
                Quatevia.Pmsi.Commun.VirtualFoin.MonteDisquetteFOIN();
                // A false result from loading the TRA file stops here quietly, with no message of
                // its own.
                if (!Quatevia.Pmsi.Paprica.Metier.Prive.TraiterRPSS.ChargerFicTra())
                {
                    return false;
                }
                // Must precede the reader below, because BuildImportScript is what sets
                // FicRSFFinalEnrATrie and produces that file.
                if (!CheckPrerequisites())
                {
                    string message = StringDecoder.ac("VQBuAGUAIABlAHIAcgBlAHUAcgAgAHMAJwBlAHMAdAAgAHAAcgBvAGQAdQBpAHQAZQAgAGwAbwByAHMAIABkAGUAIABsAGEAIAByAOkAYwB1AHAA6QByAGEAdABpAG8AbgAgAGQAZQBzACAAZQBuAHIAZQBnAGkAcwB0AHIAZQBtAGUAbgB0AHMAIABkAGUAIAB0AHkAcABlACAAQQAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABSAFMARgAuACAA");
                    message = message + StringDecoder.ac("TABlACAAdAByAGEAaQB0AGUAbQBlAG4AdAAgAG4AZQAgAHAAZQB1AHQAIABwAGEAcwAgAGMAbwBuAHQAaQBuAHUAZQByAC4A");
                    MessageBox.Show(message, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABSAOkAYwB1AHAA6QByAGEAdABpAG8AbgAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABBAE4ATwA="), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Quatevia.Pmsi.Paprica.Metier.Suivi.Renseigne(StringDecoder.ac("UAByAG8AYgBsAOgAbQBlACAAbABvAHIAcwAgAGQAZQAgAGwAYQAgAGMAcgDpAGEAdABpAG8AbgAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABBAE4ATwA="), Cursors.Default);
                    return false;
                }
                AccesBD accesBd = new AccesBD(Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineProviderBddPaprica);
                // Seeded with a fixed literal so that the first line's key is compared against
                // something other than null.
                string numEntreePrecedent = StringDecoder.ac("JAAkACQAJAAkACQAJAAkACQA");
                string dates = "";
                // Encoding.Default reads and writes with the system ANSI code page, so input and
                // output keep the same byte encoding.
                StreamReader sr = new StreamReader(Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrATrie, System.Text.Encoding.Default);
                try
                {
                    // append is false, so each run truncates FichierAno and writes it anew.
                    StreamWriter hFile = new StreamWriter(Quatevia.Pmsi.Paprica.Metier.Moteur.FichierAno, false, System.Text.Encoding.Default);
                    try
                    {
                        string ligne;
                        while ((ligne = (string) ReadLine3(sr)) != null)
                        {
                            // Only type-A lines whose 9-character key at offset 20 differs from
                            // the line just before are exported; a duplicate key is skipped only
                            // when it sits next to its twin, so the input is expected to be
                            // grouped by key.
                            if (AreEqual(ToUpperText(SubstringOf(ligne, 0, 1)), StringDecoder.ac("QQA=")) && AreNotEqual(numEntreePrecedent, SubstringOf(ligne, 20, 9)))
                            {
                                // The Magic input is assembled from slices at offsets 30 (13
                                // chars), 43 (2), 64 (2), 66 (8) and 19 (1), then twenty '0'
                                // characters, a literal and 103 spaces; the input line must
                                // therefore be at least 74 characters long.
                                string entree = (string) SubstringOf(ligne, 30, 13);
                                entree = (string) ConcatObjects(entree, SubstringOf(ligne, 43, 2));
                                entree = (string) ConcatObjects(entree, SubstringOf(ligne, 64, 2));
                                entree = (string) ConcatObjects(entree, SubstringOf(ligne, 66, 8));
                                entree = (string) ConcatObjects(entree, SubstringOf(ligne, 19, 1));
                                entree = (string) ConcatObjects(entree, PadLeftText("", 20, '0'));
                                entree = (string) ConcatObjects(entree, StringDecoder.ac("VgAwADAAOAA="));
                                entree = (string) ConcatObjects(entree, PadLeftText("", 103, ' '));
                                // Sets Template; if Magic throws, the exception propagates to the
                                // outer catch and the whole export stops.
                                RunMagic(entree);
                                // An empty Template produces no output line, yet the key is still
                                // recorded at the end of the loop, so later lines with the same
                                // key stay skipped.
                                if (!IsNullOrEmptyText(Template))
                                {
                                    // A Template carrying one specific 3-character code at offset
                                    // 16 must carry one specific 17-character value at offset 20;
                                    // any other value aborts the export with the message in
                                    // erreur, which the catch below puts into its dialog.
                                    if (AreEqual(SubstringOf(Template, 16, 3), StringDecoder.ac("MgAyADIA")) && AreNotEqual(SubstringOf(Template, 20, 17), StringDecoder.ac("VABQAFcAQgA5AFIARwBZAE4AWQBBAFoARwBZAFkAUQBDAA==")))
                                    {
                                        erreur = StringDecoder.ac("SQBtAHAAbwBzAHMAaQBiAGwAZQAgAGQAZQAgAGMAYQBsAGMAdQBsAGUAcgAgAGwAZQAgAG4AdQBtAOkAcgBvACAAYQBuAG8AbgB5AG0AZQAuAA==");
                                        throw new Exception(erreur);
                                    }
                                    // Doubling single quotes is the SQL escape for a quote inside
                                    // a quoted literal, and the key is embedded in both queries
                                    // below.
                                    string numEntree = ((string) SubstringOf(ligne, 20, 9)).Replace("'", "''");
                                    // Output line starts with the two 9-character fields at
                                    // offsets 1 and 10 of the input line, followed by a literal.
                                    string sortie = (string) SubstringOf(ligne, 1, 9);
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(ligne, 10, 9));
                                    sortie = (string) ConcatObjects(sortie, StringDecoder.ac("MAAwADMAIAAgACAA"));
                                    // The first query result is kept as text; it must be at least
                                    // 8 characters long, since characters 2–7 are copied next and
                                    // characters 0–7 feed the date code.
                                    dates = ExecuteSelect(accesBd, FormatText(StringDecoder.ac("cwBlAGwAZQBjAHQAIABEAEEAVABFAEUATgBUACsAIABpAGkAZgAoAGQAYQB0AGUAcwBvAHIAIABpAHMAIABuAHUAbABsACwAJwAgACAAIAAgACAAIAAgACAAJwAsAGQAYQB0AGUAcwBvAHIAKQAgAGYAcgBvAG0AIAB0AHIAYQAgAHcAaABlAHIAZQAgAG4AdQBtAGUAbgB0ACAAPQAgACcAewAwAH0AJwAgAGEAbgBkACAAKABjAGQAYgBsACgAbgB1AG0AcwBlAHEAZgBhAGMAdAApACAAPQAgACgAUwBFAEwARQBDAFQAIAAgAE0AQQBYACgAQwBEAEIATAAoAE4AVQBNAFMARQBRAEYAQQBDAFQAKQApACAARgBSAE8ATQAgAFQAUgBBACAAVwBIAEUAUgBFACAATgBVAE0ARQBOAFQAIAA9ACcAewAwAH0AJwApACkA"), numEntree)).ToString();
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(dates, 2, 6));
                                    // Characters 19 to 22 of Template are copied one by one;
                                    // Template must be at least 40 characters long because of the
                                    // 17-character key read at offset 23.
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(Template, 19, 1));
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(Template, 20, 1));
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(Template, 21, 1));
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(Template, 22, 1));
                                    sortie = (string) ConcatObjects(sortie, StringDecoder.ac("MAAwAA=="));
                                    // The date code is six characters in the normal case: its last
                                    // character is placed before the 17-character key and its
                                    // first five after it, e.g. "037120" puts the final character
                                    // before the key and "03712" after it.
                                    string codeDate = (string) ComputeDateCodeOf(SubstringOf(Template, 23, 17), SubstringOf(dates, 0, 8));
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(codeDate, 5, 1));
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(Template, 23, 17));
                                    sortie = (string) ConcatObjects(sortie, SubstringOf(codeDate, 0, 5));
                                    // The second query uses the same escaped key, built by
                                    // concatenation rather than string.Format.
                                    sortie = (string) ConcatObjects(sortie, ExecuteSelect(accesBd, ConcatThree(StringDecoder.ac("UwBFAEwARQBDAFQAIABGAEkAUgBTAFQAKABOAFUATQBTAEUAUQBFAE4AVAApACAARgBSAE8ATQAgAFQAUgBBACAAVwBIAEUAUgBFACAATgBVAE0ARQBOAFQAIAA9ACcA"), numEntree, StringDecoder.ac("JwA="))).ToString());
                                    // The full query text of the first lookup is appended again
                                    // after the date-derived fields, then 138 spaces pad the
                                    // record.
                                    sortie = (string) ConcatObjects(sortie, dates);
                                    sortie = (string) ConcatObjects(sortie, PadLeftText("", 138, ' '));
                                    WriteLine4(hFile, sortie);
                                }
                            }
                            // Updated for every line read, kept or skipped, so the comparison
                            // above always refers to the line just before.
                            numEntreePrecedent = (string) SubstringOf(ligne, 20, 9);
                        }
                    }
                    finally
                    {
                        if (hFile != null)
                        {
                            hFile.Dispose();
                        }
                    }
                    return true;
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                // erreur is non-empty only when the Template check above threw; for every other
                // failure it adds nothing and the exception message alone explains the cause.
                string message = (string) ConcatObjects(StringDecoder.ac("UAByAG8AYgBsAOgAbQBlACAAbABvAHIAcwAgAGQAZQAgAGwAYQAgAGMAcgDpAGEAdABpAG8AbgAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABBAE4ATwAgAA=="), erreur);
                message = (string) ConcatObjects(message, StringDecoder.ac("TABlACAAdAByAGEAaQB0AGUAbQBlAG4AdAAgAG4AZQAgAHAAZQB1AHQAIABwAGEAcwAgAGMAbwBuAHQAaQBuAHUAZQByAC4AIABMACcAZQByAHIAZQB1AHIAIABlAHMAdAAgAGwAYQAgAHMAdQBpAHYAYQBuAHQAZQAgADoAIAA="));
                message = (string) ConcatFour(message, GetNewLine(), GetNewLine(), GetExceptionMessage(exception));
                ShowMessage(message, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABDAHIA6QBhAHQAaQBvAG4AIABkAHUAIABmAGkAYwBoAGkAZQByACAAQQBOAE8A"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Short-circuits: BuildImportScript runs only after ExtractTypeARecords returns true,
        /// because the script names the file that step writes. ExtractTypeARecords returns true or
        /// throws, so a false result here always comes from BuildImportScript.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckPrerequisites()
        {
            return (RunRsfConversion() && RunImportScript());
        }

        /// <summary>
        /// Copies every line of FicRSFFinal whose upper-cased first character matches the type
        /// literal into RsfTypeA.txt under the Wks folder, and stores that path in FicRSFFinalEnrA.
        /// It has no catch, so I/O errors and empty lines (Substring(0, 1) throws) propagate to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ExtractTypeARecords()
        {
            string ligne;
            string typeEnregistrement;
            Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrA = (string) ConcatObjects(Quatevia.Pmsi.Paprica.Metier.RepAppli.Wks, StringDecoder.ac("UgBzAGYAVAB5AHAAZQBBAC4AdAB4AHQA"));
            StreamReader sr = new StreamReader(Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinal, System.Text.Encoding.Default);
            try
            {
                StreamWriter hFile = new StreamWriter(Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrA, false, System.Text.Encoding.Default);
                try
                {
                    while ((ligne = (string) ReadLine3(sr)) != null)
                    {
                        typeEnregistrement = (string) ToUpperText(SubstringOf(ligne, 0, 1));
                        if (AreEqual(typeEnregistrement, StringDecoder.ac("QQA=")))
                        {
                            WriteLine4(hFile, ligne);
                        }
                    }
                }
                finally
                {
                    if (hFile != null)
                    {
                        hFile.Dispose();
                    }
                }
            }
            finally
            {
                if (sr != null)
                {
                    sr.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes a five-line script next to the type-A file and hands its path to goTrific;
        /// success means goTrific returned 0. Any exception is shown in a warning dialog and yields
        /// false instead of propagating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool BuildImportScript()
        {
            FileStream stream = null;
            StreamWriter writer = null;
            bool resultat;
            try
            {
                // The sorted-output path is set here even if a later step fails, so ExportRsf
                // reads from this fixed location.
                Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrATrie = (string) ConcatObjects(Quatevia.Pmsi.Paprica.Metier.RepAppli.Wks, StringDecoder.ac("RgBpAGMAaABpAGUAcgBUAHkAcABlAEEAVAByAGkAZQAuAHQAeAB0AA=="));
                string path = (string) ConcatObjects(Quatevia.Pmsi.Paprica.Metier.RepAppli.Wks, StringDecoder.ac("dAByAGkAVAB5AHAAZQBBAC4AcwBzAHAA"));
                // FileMode.Create truncates an existing script, so no lines from an earlier run
                // remain.
                stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                writer = new StreamWriter(stream, System.Text.Encoding.Default);
                // Deleting the previous sorted output means a stale file cannot be read if
                // goTrific produces nothing.
                if (File.Exists(Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrATrie))
                {
                    File.Delete(Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrATrie);
                }
                writer.WriteLine(StringDecoder.ac("SQBOAFAAVQBUAEYASQBMAEUAKAA=") + Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrA + StringDecoder.ac("KQA="));
                writer.WriteLine(StringDecoder.ac("TwBVAFQAUABVAFQARgBJAEwARQAoAA==") + Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrATrie + StringDecoder.ac("KQA="));
                writer.WriteLine((string) ConcatObjectArray(new object[] { StringDecoder.ac("RgBJAEwARQBUAFkAUABFACgARABFAEwASQBNAEkAVABFAEQALAA="), '"', StringDecoder.ac("MAB4ADAAMAA="), '"', StringDecoder.ac("IAAsAA=="), '"', StringDecoder.ac("MAB4ADAARAAsADAAeAAwAEEA"), '"', StringDecoder.ac("KQA=") }));
                // string.Concat(object, object, object) formats the int arguments as decimal text,
                // so these two lines differ only in "20" and "48".
                writer.WriteLine((string) BuildSqlClause(StringDecoder.ac("SwBFAFkAKABTAHQAcgBpAG4AZwAsAEEAUwBDACwAMAAsAA=="), 20, StringDecoder.ac("LAA5ACkA")));
                writer.WriteLine((string) BuildSqlClause(StringDecoder.ac("SwBFAFkAKABTAHQAcgBpAG4AZwAsAEEAUwBDACwAMAAsAA=="), 0x30, StringDecoder.ac("LAA5ACkA")));
                // The script must be flushed and closed before goTrific opens it; the second Close
                // in finally is harmless because closing a StreamWriter again has no effect.
                writer.Close();
                ulong compteurEntree;
                ulong compteurSortie;
                // The two counters goTrific returns are not used.
                resultat = Quatevia.Pmsi.Paprica.Metier.AppelDllExternes.goTrific(path, out compteurEntree, out compteurSortie) == 0;
            }
            catch (Exception exception)
            {
                string message = StringDecoder.ac("RQByAHIAZQB1AHIAIABsAG8AcgBzACAAZABlACAAbABhACAAYwByAOkAYQB0AGkAbwBuACAAZAB1ACAAZgBpAGMAaABpAGUAcgAgAHQAZQBtAHAAbwByAGEAaQByAGUAIABkAGUAIAB0AHIAaQAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABSAFMARgAgAHQAeQBwAGUAIABBACAAZgBpAG4AYQBsAC4AIAA=");
                message = (string) ConcatObjects(message, StringDecoder.ac("TAAnAGUAcgByAGUAdQByACAAZQBzAHQAIABsAGEAIABzAHUAaQB2AGEAbgB0AGUAIAA6ACAA"));
                message = (string) ConcatFour(message, GetNewLine(), GetNewLine(), GetExceptionMessage(exception));
                MessageBox.Show(message, StringDecoder.ac("UABBAFAAUgBJAEMAQQAgAC0AIABUAHIAaQAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABSAEEAUABTAFMAIABtAG8AZABpAGYAaQDpAA=="), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                resultat = false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return resultat;
        }

        /// <summary>
        /// Runs one Magic pass for the given input and stores AnoHosp in Template. On any failure
        /// it shows an information dialog, clears Template and rethrows, so the caller both sees a
        /// message and stops.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AnonymizeWithMagic(string vidHosp)
        {
            Magic magic = new Magic();
            try
            {
                magic.VidHosp = vidHosp;
                magic.Init();
                magic.Process();
                Template = magic.AnoHosp;
            }
            catch
            {
                string message = StringDecoder.ac("UAByAG8AYgBsAOgAbQBlACAAZABlACAAbABlAGMAdAB1AHIAZQAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABpAG0AYQBnAGUAIAAoAGYAaQBjAGgAaQBlAHIAIABuAG8AbgAgAHQAcgBvAHUAdgDpACAAbwB1ACAAZADpAHQA6QByAGkAbwByAOkAKQA=");
                MessageBox.Show(message, StringDecoder.ac("QQBuAG8AbgB5AG0AaQBzAGEAdABpAG8AbgAgAGQAdQAgAGYAaQBjAGgAaQBlAHIAIABSAFMARgA="), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Template = "";
                throw;
            }
        }

        /// <summary>
        /// Derives a date code from a 17-character key and an 8-character date laid out as two
        /// digits, two digits, then four digits. The pieces are joined with a separator literal and
        /// parsed with DateTime.Parse, so the order the current culture expects decides how they
        /// are read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ComputeDateCode(string cle, string date)
        {
            string resultat;
            try
            {
                string[] morceaux = new string[5];
                morceaux[0] = (string) SubstringOf(date, 0, 2);
                morceaux[1] = StringDecoder.ac("LwA=");
                morceaux[2] = (string) SubstringOf(date, 2, 2);
                morceaux[3] = StringDecoder.ac("LwA=");
                morceaux[4] = (string) SubstringOf(date, 4, 4);
                System.DateTime dateReference = ParseDate(ConcatStrings(morceaux));
                // Dates before 1940 get a fixed literal; parse failures and short arguments end in
                // the catch with a different fixed literal.
                if (dateReference.Year < 1940)
                {
                    resultat = StringDecoder.ac("WABYAFgAWABYADIA");
                }
                else
                {
                    int somme = 0;
                    // Sums the UTF-16 code units of the first 17 characters of cle; a shorter key
                    // throws and falls into the catch.
                    for (int i = 0; i < 17; i++)
                    {
                        somme += GetCharAt(cle, i);
                    }
                    // Day 1–27, month 1–11 and year 1940–1950 all come from the same sum, so every
                    // generated date is valid; e.g. a sum of 1000 gives day 2, month 11, year
                    // 1950.
                    int jour = somme % 27 + 1;
                    int mois = somme % 11 + 1;
                    int annee = 1940 + somme % 11;
                    string[] morceauxOrigine = new string[5];
                    morceauxOrigine[0] = (string) PadLeftText(jour.ToString(), 2, '0');
                    morceauxOrigine[1] = StringDecoder.ac("LwA=");
                    morceauxOrigine[2] = (string) PadLeftText(mois.ToString(), 2, '0');
                    morceauxOrigine[3] = StringDecoder.ac("LwA=");
                    morceauxOrigine[4] = (string) PadLeftText(annee.ToString(), 4, '0');
                    System.DateTime dateOrigine = ParseDate(ConcatStrings(morceauxOrigine));
                    // Duration makes the gap positive whichever date is earlier; both dates are
                    // parsed at midnight, so TotalDays is a whole number, e.g. 3712 gives "03712"
                    // followed by the literal.
                    System.TimeSpan ecart = dateReference.Subtract(dateOrigine).Duration();
                    double jours = ecart.TotalDays;
                    // PadLeft never truncates, so a gap of 100000 days or more yields more than
                    // five digits before the literal.
                    resultat = (string) ConcatObjects(PadLeftText(jours.ToString(), 5, '0'), StringDecoder.ac("MAA="));
                }
            }
            catch
            {
                resultat = StringDecoder.ac("WABYAFgAWABYADEA");
            }
            return resultat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MountDiskette()
        {
            Quatevia.Pmsi.Commun.VirtualFoin.MonteDisquetteFOIN();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LoadTraFile()
        {
            return Quatevia.Pmsi.Paprica.Metier.Prive.TraiterRPSS.ChargerFicTra();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateSetup()
        {
            return CheckPrerequisites();
        }

        /// <summary>
        /// Casting to string makes a non-string argument throw; string.Concat treats null parts as
        /// empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object a, object b)
        {
            return string.Concat((string) a, (string) b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object texte, object titre, MessageBoxButtons boutons, MessageBoxIcon icone)
        {
            return MessageBox.Show((string) texte, (string) titre, boutons, icone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultCursor()
        {
            return Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStatus(object texte, object curseur)
        {
            Quatevia.Pmsi.Paprica.Metier.Suivi.Renseigne((string) texte, (Cursor) curseur);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDbConnectionString()
        {
            return Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineProviderBddPaprica;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSortedPath()
        {
            return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrATrie;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultEncoding()
        {
            return System.Text.Encoding.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOutputFilePath()
        {
            return Quatevia.Pmsi.Paprica.Metier.Moteur.FichierAno;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when debut plus longueur runs past the end; callers
        /// rely on the surrounding catch for short lines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringOf(object texte, int debut, int longueur)
        {
            return ((string) texte).Substring(debut, longueur);
        }

        /// <summary>
        /// ToUpper uses the current culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToUpperText(object texte)
        {
            return ((string) texte).ToUpper();
        }

        /// <summary>
        /// String == compares by value and ordinally, not by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreEqual(object a, object b)
        {
            return ((string) a == (string) b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreNotEqual(object a, object b)
        {
            return ((string) a != (string) b);
        }

        /// <summary>
        /// Called with an empty string, it yields longueur copies of caractere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PadLeftText(object texte, int longueur, char caractere)
        {
            return ((string) texte).PadLeft(longueur, caractere);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunMagic(object vidHosp)
        {
            AnonymizeWithMagic((string) vidHosp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyText(object texte)
        {
            return string.IsNullOrEmpty((string) texte);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText(object format, object argument)
        {
            return string.Format((string) format, argument);
        }

        /// <summary>
        /// The result of doREQ_SEL is returned as is; callers convert it with ToString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExecuteSelect(object acces, object requete)
        {
            return ((AccesBD) acces).doREQ_SEL((string) requete);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDateCodeOf(object cle, object date)
        {
            return ComputeDateCode((string) cle, (string) date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object a, object b, object c)
        {
            return string.Concat((string) a, (string) b, (string) c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLine4(object writer, object texte)
        {
            ((TextWriter) writer).WriteLine((string) texte);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine3(object reader)
        {
            return ((TextReader) reader).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object objet)
        {
            ((IDisposable) objet).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception) exception).Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFour(object a, object b, object c, object d)
        {
            return string.Concat((string) a, (string) b, (string) c, (string) d);
        }

        /// <summary>
        /// Returns true or throws, because ExtractTypeARecords has no other outcome.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunRsfConversion()
        {
            return ExtractTypeARecords();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunImportScript()
        {
            return BuildImportScript();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConvertedPath(object chemin)
        {
            Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrA = (string) chemin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRsfFinalPath()
        {
            return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConvertedPath()
        {
            return Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrA;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSortedPath(object chemin)
        {
            Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFFinalEnrATrie = (string) chemin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object chemin)
        {
            return File.Exists((string) chemin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object chemin)
        {
            File.Delete((string) chemin);
        }

        /// <summary>
        /// string.Concat(object[]) renders the char elements as single characters, which adds the
        /// quote marks around the script arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjectArray(object morceaux)
        {
            return string.Concat((object[]) morceaux);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BuildSqlClause(object a, object b, object c)
        {
            return string.Concat(a, b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((TextWriter) writer).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream)
        {
            ((Stream) stream).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMagicInput(object magic, object vidHosp)
        {
            ((Magic) magic).VidHosp = (string) vidHosp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitMagic(object magic)
        {
            ((Magic) magic).Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessMagic(object magic)
        {
            ((Magic) magic).Process();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMagicOutput(object magic)
        {
            return ((Magic) magic).AnoHosp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object morceaux)
        {
            return string.Concat((string[]) morceaux);
        }

        /// <summary>
        /// Parses with the current culture, so the meaning of the separated pieces depends on the
        /// machine's date settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ParseDate(object texte)
        {
            return DateTime.Parse((string) texte);
        }

        /// <summary>
        /// Returns a UTF-16 code unit; in ComputeDateCode it is added to an int as its numeric
        /// code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object texte, int index)
        {
            return ((string) texte)[index];
        }
    }
}
