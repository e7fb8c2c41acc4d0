/*
 * Reads the engine's RPSS file line by line and writes a final RPSS file plus an error file,
 * sorting each line by its first three characters. ConvertFile drives the loop. A 57-character
 * first line is copied as a header, lines whose prefix is in identsAvecRelation are copied
 * unchanged, lines whose prefix is in identsSansRelation are rebuilt by
 * TransfoLigneEnLigneRpssFinal, and any other line goes to the error file. The rebuild relies on
 * FinalPourAcc and NbDpMalByRpss, which read fixed column positions of the same input line. The
 * static constructor fills the two prefix arrays once, before any call.
 */
namespace RpssConversion
{
    using Quatevia.Pmsi.Paprica.Metier;
    using Utilite;
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Classe permettant de transformer un fichier RPSS en fichier RPSS final
    /// </summary>
    internal partial class RpssConverter
    {
        #region Champs Privées

        /// <summary>
        /// Identifiants de lignes recopiées telles quelles
        /// </summary>
        private static string[] identsAvecRelation;

        /// <summary>
        /// Identifiants de lignes à transformer
        /// </summary>
        private static string[] identsSansRelation;

        #endregion

        /// <summary>
        /// Constructeur statique.
        /// </summary>
        static RpssConverter()
        {
            // These prefixes are compared with ligne.Substring(0, 3) in ConvertFile, so an entry
            // of any other length could never match.
            identsAvecRelation = new string[] { moMth4IVflwS6IeqER.g.CMHU869m3(37922), moMth4IVflwS6IeqER.g.CMHU869m3(37932), moMth4IVflwS6IeqER.g.CMHU869m3(37942) };
            // Lines with these prefixes are rebuilt field by field by TransfoLigneEnLigneRpssFinal
            // rather than copied.
            identsSansRelation = new string[] { moMth4IVflwS6IeqER.g.CMHU869m3(37952), moMth4IVflwS6IeqER.g.CMHU869m3(37962), moMth4IVflwS6IeqER.g.CMHU869m3(37972), moMth4IVflwS6IeqER.g.CMHU869m3(37982) };
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        public RpssConverter()
        {
        }

        #region Méthodes Privées


        /// <summary>
        /// Transforme le fichier RPSS du moteur en un fichier RPSS_Final
        /// Les lignes non traitées sont écrites dans le fichier d'erreurs
        /// </summary>
        /// <param name="aFichierRpssFinal">fichier RPSS final</param>
        /// <param name="aFichierErreurs">fichier des erreurs</param>
        /// <returns>bool</returns>
        public static bool ConvertFile(string aFichierRpssFinal, string aFichierErreurs, out int lignesLus, out int siTraitees, out int siNonTraitees, out int siVides)
        {
            // Initialisation des variables
            lignesLus = 0;
            // The out counters are set first so they hold defined values even when opening a
            // stream fails and the catch block runs.
            siTraitees = 0;
            siNonTraitees = 0;
            siVides = 0;

            int i = 1;
            string ligne = string.Empty;
            string ligneFinal = string.Empty;
            StreamReader streamReaderFichierRpss = null;
            StreamWriter streamWriterFichierRpssFinal = null;
            StreamWriter streamWriterErreursFinal = null;
            // These ArrayList copies of the static arrays serve only for Contains lookups, each a
            // linear scan of three or four items.
            ArrayList alListeIdentAvecRelat = new ArrayList(identsAvecRelation);
            ArrayList alListeIdentSansRelat = new ArrayList(identsSansRelation);

            
              try
              {
                  // The input path comes from Moteur.FichierRPSS. Encoding.Default is the system
                  // code page, and both writers use it too, so characters are written back in the
                  // same encoding. Passing false to the writers truncates any existing output and
                  // error file.
                  streamReaderFichierRpss = new StreamReader(Moteur.FichierRPSS, System.Text.Encoding.Default);
                  streamWriterFichierRpssFinal = new StreamWriter(aFichierRpssFinal, false, System.Text.Encoding.Default);
                  streamWriterErreursFinal = new StreamWriter(aFichierErreurs, false, System.Text.Encoding.Default);

                  
                while ((ligne = streamReaderFichierRpss.ReadLine()) != null)
                {
                    // The counter rises before the empty-line test, so lignesLus is the physical
                    // line number used in error messages and in the header test.
                    lignesLus++;

                    if (ligne.Length == 0)
                    {
                        siVides++;
                        continue;
                    }

                    // Traitement de la ligne d'entête "ACT'
                    if (lignesLus==1 && ligne.Length == 57)
                    {
                        // Only the very first physical line is taken as the header, and only when
                        // it is exactly 57 characters long. A 57-character line further down falls
                        // through to the prefix tests.
                        streamWriterFichierRpssFinal.WriteLine(ligne);
                        siTraitees++;
                    }
                    else if (alListeIdentAvecRelat.Contains(ligne.Substring(0, 3)))
                    {
                        // A prefix found in identsAvecRelation sends the line to the final file
                        // untouched.
                        streamWriterFichierRpssFinal.WriteLine(ligne);
                        i = 1;
                        siVides++;
                    }
                    else if (alListeIdentSansRelat.Contains(ligne.Substring(0, 3)))
                    {
                         // Traitement de la ligne d'accouchement
                        if (TransfoLigneEnLigneRpssFinal(ligne, out ligneFinal) == ResultatTransformationRPSSEnRpssFinalPourUneLigne.Ok)
                        {
                            // TransfoLigneEnLigneRpssFinal returns Ok only when every column
                            // extraction succeeded. Any other result leaves ligneFinal empty and
                            // sends the raw line to the error file instead.
                            streamWriterFichierRpssFinal.WriteLine(ligneFinal);
                            siTraitees++;
                        }
                        else
                        {
                            streamWriterErreursFinal.WriteLine("ERREUR de transformation en ligne en accouchement: " + lignesLus.ToString() + " : " + ligne + moMth4IVflwS6IeqER.g.CMHU869m3(37680));
                            siNonTraitees++;
                        }
                        i++;
                    }
                    else
                    {
                        // A line of one or two characters never reaches here: Substring(0, 3)
                        // throws first, and the catch below ends the whole loop.
                        streamWriterErreursFinal.WriteLine("Code non géré dans le fichier RPSS (fichier temporaire Final): " + lignesLus.ToString() + " : " + ligne + moMth4IVflwS6IeqER.g.CMHU869m3(37752));
                        siNonTraitees++;
                    }
                }
            }
            catch (System.Exception)
            {
                // Any exception stops reading at the current line, so the remaining lines are
                // neither converted nor logged. The last line read is recorded, with one extra
                // non-treated count.
                if (streamWriterErreursFinal != null) streamWriterErreursFinal.WriteLine("ERREUR (fichier temporaire Final): " + lignesLus.ToString() + " : ligne avant: " + ligne + moMth4IVflwS6IeqER.g.CMHU869m3(37824));
                siNonTraitees++;
            }
            finally
            {
                // Fermeture des streams
                if (streamReaderFichierRpss != null) streamReaderFichierRpss.Close();
                // Closing the writers flushes their buffers, so the output files are complete only
                // after this block.
                if (streamWriterFichierRpssFinal != null) streamWriterFichierRpssFinal.Close();
                if (streamWriterErreursFinal != null) streamWriterErreursFinal.Close();
            }
            // The method returns true whether or not lines failed, so callers must read the out
            // counters to detect problems.
            return true;
        }

        /// <summary>
        /// Transforme une des lignes d'un fichier RPSS en une ligne d'un fichier RPSSFinal
        /// </summary>
        /// <param name="aLigneRpss">ligne actuelle</param>
        /// <param name="aLigneFinal">ligne finale</param>
        /// <returns>résultat de la transformation</returns>
        private static ResultatTransformationRPSSEnRpssFinalPourUneLigne TransfoLigneEnLigneRpssFinal(string aLigneRpss, out string aLigneFinal)
        {
            // This stays empty unless the whole line is rebuilt, because the assignment happens
            // only after the last append.
            aLigneFinal = string.Empty;

            try
            {
                // Output layout: prefix, columns 3-104, columns 105-106 as a four-digit
                // zero-padded number, columns 107-147, a two-digit count of the codes in columns
                // 148-203, columns 204-209, columns 210-212 padded to four digits, columns
                // 213-228, the FinalPourAcc marker, four spaces, the kept codes, then any text
                // past column 228.
                StringBuilder sbl = new StringBuilder("");

                // Chaine Ident
                if (aLigneRpss.Length > 229)
                {
                    // The prefix written depends only on whether the input is longer than 229
                    // characters; that same tail is appended at the end.
                    sbl.Append(moMth4IVflwS6IeqER.g.CMHU869m3(37830));
                }
                else
                {
                    sbl.Append(moMth4IVflwS6IeqER.g.CMHU869m3(37840));
                }

                // Chaine NIP
                sbl.Append(aLigneRpss.Substring(3, 102));
                // The field is trimmed and then left-padded, so '7 ' becomes '0007' and an
                // all-space field becomes '0000'.
                sbl.Append(aLigneRpss.Substring(105, 2).Trim().PadLeft(4, '0'));
                sbl.Append(aLigneRpss.Substring(107, 41));
                
                // Recup nombre de DP Mal
                int nbDpMal;
                string codesDpMal = string.Empty;
                // The seven code slots of columns 148-203 are not copied in place. They are
                // replaced by the count here and by the kept codes after the marker.
                NbDpMalByRpss(aLigneRpss, out nbDpMal, out codesDpMal);
                // Three codes give '03'. The count is at most 7, so two digits always suffice.
                sbl.Append(nbDpMal.ToString().PadLeft(2, '0'));
                sbl.Append(aLigneRpss.Substring(204, 6));

                sbl.Append(aLigneRpss.Substring(210, 3).Trim().PadLeft(4, '0'));
                // Columns 213-228 need an input of at least 229 characters; a shorter line throws
                // here or earlier and yields GestionErreurs.
                sbl.Append(aLigneRpss.Substring(213, 16));
             


                // This adds '*' or nothing, so the output length varies by one character and every
                // later field shifts with it.
                sbl.Append(FinalPourAcc(aLigneRpss));
                sbl.Append("    ");
                sbl.Append(codesDpMal);

                if (aLigneRpss.Length > 229) sbl.Append(aLigneRpss.Substring(229));

                aLigneFinal = sbl.ToString();
            }
            catch (System.Exception)
            {
                // Any out-of-range Substring lands here, and aLigneFinal then remains empty.
                return ResultatTransformationRPSSEnRpssFinalPourUneLigne.GestionErreurs;
            }

            return ResultatTransformationRPSSEnRpssFinalPourUneLigne.Ok;
        }

        /// <summary>
        /// Retourne l'indicateur d'accouchement d'une ligne RPSS
        /// (date de naissance, début et fin de séjour identiques)
        /// </summary>
        /// <param name="aLigneRpss">ligne actuelle</param>
        /// <returns>indicateur</returns>
        private static string FinalPourAcc(string aLigneRpss)
        {
            string dateNaissance = string.Empty;
            string debutSej = string.Empty;
            string finSej = string.Empty;

            // si accouchement, la chaine est vide sinon '*'
            string var3AccFinal = "*";
            try
            {
                // Three trimmed eight-character fields are read at columns 95, 115 and 221. The
                // marker is cleared only when all three are non-empty and equal under the
                // culture-sensitive string.Compare.
                dateNaissance = aLigneRpss.Substring(95, 8).Trim();
                debutSej = aLigneRpss.Substring(115, 8).Trim();
                finSej = aLigneRpss.Substring(221, 8).Trim();

                if (dateNaissance != string.Empty && debutSej != string.Empty && finSej != string.Empty &&
                    string.Compare(dateNaissance, debutSej) == 0 && string.Compare(debutSej, finSej) == 0)
                {
                    var3AccFinal = "";
                }
            }
            catch
            {
            }
            finally
            {
                dateNaissance = null;
                debutSej = null;
                finSej = null;
            }

            // A line too short for column 221 throws inside the try; the exception is swallowed
            // and the default '*' is kept.
            return var3AccFinal;
        }

        /// <summary>
        /// Retourne le nb de DP Mal et le code concaténé eles codes DPMAL
        /// </summary>
        /// <param name="aLigneRpss"></param>
        /// <param name="nbDpMal">Parametre de sortie: Nb de codes DPMAL valides</param>
        /// <param name="pListeCodesDpMal">Parametre de sortie: Liste des codes DPMAL valides</param>
        private static void NbDpMalByRpss(string aLigneRpss, out int nbDpMal, out string pListeCodesDpMal)
        {
            nbDpMal = 0;
            pListeCodesDpMal = "";

            try
            {
                // Columns 148-203 hold seven eight-character slots. A line shorter than 204
                // characters throws here, and the empty catch leaves the count at 0 and the list
                // empty.
                string dpMal = aLigneRpss.Substring(148, 56);
                // Cette variable contient 7 codes de 8 caractères

                for (int pCount = 56, i = 0; i < pCount; i += 8)
                {
                    string tmp8Chars = dpMal.Substring(i, 8);
                    // Slots equal to the fixed comparison string count as empty; every other slot
                    // is kept, in order. With slots 0 and 3 filled, nbDpMal is 2 and
                    // pListeCodesDpMal holds their 16 characters joined.
                    if (tmp8Chars != moMth4IVflwS6IeqER.g.CMHU869m3(37872))
                    {
                        nbDpMal = nbDpMal + 1;
                        pListeCodesDpMal += tmp8Chars;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
