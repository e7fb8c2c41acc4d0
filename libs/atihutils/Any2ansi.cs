using System;
using System.IO;
using System.Text;

namespace QUATEVIA.API.PP.UTILS
{
    /// <summary>
    /// Conversion d'un fichier texte de n'importe quel codage (UTF-8 avec ou sans BOM, UTF-16
    /// avec BOM, ANSI) et de n'importe quelle fin de ligne (CR/LF, LF, CR) en lignes ANSI, c'est-à-dire
    /// dans Encoding.Default, le codage avec lequel le programme relit ses fichiers.
    /// Les lignes vides sont ignorées (ni lues, ni rejetées).
    /// </summary>
    public class Any2ansi
    {
        /// <summary>
        /// Code retour : traitement effectué.
        /// </summary>
        public const int NI_OK = 0;

        /// <summary>
        /// Code retour : fichier d'entrée absent.
        /// </summary>
        public const int NI_FICABSENT = 1;

        /// <summary>
        /// Code retour : erreur de lecture ou d'écriture.
        /// </summary>
        public const int NI_ERREURES = 2;

        public Any2ansi()
        {
        }

        /// <summary>
        /// Convertit sFicIn en ANSI dans sFicOut, toutes les lignes non vides sont gardées.
        /// </summary>
        public int any2ansi(string sFicIn, string sFicOut)
        {
            long nbLu = 0, nbCourt = 0, nbLong = 0;
            return any2ansi(sFicIn, sFicOut, null, false, 0, int.MaxValue, ref nbLu, ref nbCourt, ref nbLong);
        }

        /// <summary>
        /// Convertit sFicIn en ANSI dans sFicOut en ne gardant que les lignes dont la longueur
        /// (en caractères, fin de ligne exclue) est comprise entre iLgMin et iLgMax.
        /// Les lignes rejetées sont écrites dans sFicLog quand bLog est vrai.
        /// </summary>
        /// <param name="nbLgLues">nombre de lignes lues (non vides)</param>
        /// <param name="nbLgCourtes">nombre de lignes rejetées car plus courtes que iLgMin</param>
        /// <param name="nbLgLongues">nombre de lignes rejetées car plus longues que iLgMax</param>
        /// <returns>0 si OK, 1 si le fichier d'entrée est absent, 2 sur erreur d'entrée/sortie</returns>
        public int any2ansi(string sFicIn, string sFicOut, string sFicLog, bool bLog, int iLgMin, int iLgMax,
                            ref long nbLgLues, ref long nbLgCourtes, ref long nbLgLongues)
        {
            nbLgLues = 0;
            nbLgCourtes = 0;
            nbLgLongues = 0;

            StreamWriter swOut = null;
            StreamWriter swLog = null;
            try
            {
                byte[] octets;
                try
                {
                    // Pas de File.Exists : sous Mono (MONO_IOMAP) il ne suit pas la casse comme l'ouverture
                    octets = File.ReadAllBytes(sFicIn);
                }
                catch (FileNotFoundException)
                {
                    return NI_FICABSENT;
                }
                catch (DirectoryNotFoundException)
                {
                    return NI_FICABSENT;
                }
                string sContenu = LireTexte(octets);
                swOut = new StreamWriter(sFicOut, false, Encoding.Default);
                if (bLog && !string.IsNullOrEmpty(sFicLog))
                {
                    swLog = new StreamWriter(sFicLog, false, Encoding.Default);
                }

                long iNumLigne = 0;
                using (StringReader sr = new StringReader(sContenu))
                {
                    string sLigne;
                    // StringReader coupe sur CR/LF, LF et CR seul
                    while ((sLigne = sr.ReadLine()) != null)
                    {
                        iNumLigne++;
                        if (sLigne.Trim().Length == 0)
                        {
                            continue;
                        }
                        nbLgLues++;
                        if (sLigne.Length < iLgMin)
                        {
                            nbLgCourtes++;
                            EcritRejet(swLog, iNumLigne, sLigne, "trop courte", iLgMin, iLgMax);
                        }
                        else if (sLigne.Length > iLgMax)
                        {
                            nbLgLongues++;
                            EcritRejet(swLog, iNumLigne, sLigne, "trop longue", iLgMin, iLgMax);
                        }
                        else
                        {
                            swOut.WriteLine(sLigne);
                        }
                    }
                }
                return NI_OK;
            }
            catch (Exception)
            {
                return NI_ERREURES;
            }
            finally
            {
                if (swOut != null)
                {
                    swOut.Close();
                }
                if (swLog != null)
                {
                    swLog.Close();
                }
            }
        }

        /// <summary>
        /// Ligne du fichier de log pour une ligne rejetée : son numéro, le motif, puis la ligne.
        /// </summary>
        private static void EcritRejet(StreamWriter swLog, long iNumLigne, string sLigne, string sMotif, int iLgMin, int iLgMax)
        {
            if (swLog == null)
            {
                return;
            }
            string sAttendue = (iLgMin == iLgMax) ? iLgMin.ToString() : ("entre " + iLgMin + " et " + iLgMax);
            swLog.WriteLine("Ligne " + iNumLigne + " " + sMotif + " (" + sLigne.Length + " caractères, longueur attendue " + sAttendue + ") : " + sLigne);
        }

        /// <summary>
        /// Décode le contenu : BOM UTF-8 / UTF-16 s'il y en a un, sinon UTF-8 s'il est valide,
        /// sinon ANSI occidental (Windows-1252, ou Latin-1 si ce codage manque).
        /// </summary>
        private static string LireTexte(byte[] octets)
        {
            if (octets.Length >= 3 && octets[0] == 0xEF && octets[1] == 0xBB && octets[2] == 0xBF)
            {
                return new UTF8Encoding(false).GetString(octets, 3, octets.Length - 3);
            }
            if (octets.Length >= 2 && octets[0] == 0xFF && octets[1] == 0xFE)
            {
                return Encoding.Unicode.GetString(octets, 2, octets.Length - 2);
            }
            if (octets.Length >= 2 && octets[0] == 0xFE && octets[1] == 0xFF)
            {
                return Encoding.BigEndianUnicode.GetString(octets, 2, octets.Length - 2);
            }
            try
            {
                return new UTF8Encoding(false, true).GetString(octets);
            }
            catch (DecoderFallbackException)
            {
            }
            try
            {
                return Encoding.GetEncoding(1252).GetString(octets);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding(28591).GetString(octets);
            }
        }
    }
}
