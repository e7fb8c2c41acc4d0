// Stand-in pour la classe tierce Ini.IniFile, qui passe sous Windows par kernel32
// (GetPrivateProfileString / WritePrivateProfileString). Celle-ci lit et écrit
// elle-même le fichier INI, avec les mêmes règles pour ce que le code en attend :
// sections et clés sans distinction de casse, valeur absente lue comme "",
// écriture qui remplace la clé en place, l'ajoute à sa section ou crée la section.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ini
{
    /// <summary>
    /// Lecture et écriture d'un fichier INI.
    /// </summary>
    public class IniFile
    {
        /// <summary>
        /// Chemin du fichier INI, tel que transmis au constructeur.
        /// </summary>
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Ecrit la valeur de la clé dans la section (crée le fichier ou la section au besoin).
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lignes = new List<string>();
            string finLigne = Environment.NewLine;
            string contenu = LireFichier();
            if (contenu != null)
            {
                if (contenu.Contains("\r\n"))
                {
                    finLigne = "\r\n";
                }
                lignes.AddRange(contenu.Replace("\r\n", "\n").Split('\n'));
                // La dernière fin de ligne ne donne pas de ligne
                if (lignes.Count > 0 && lignes[lignes.Count - 1] == "")
                {
                    lignes.RemoveAt(lignes.Count - 1);
                }
            }

            string nouvelleLigne = Key + "=" + (Value ?? "");
            bool dansSection = false;
            int derniereLigneSection = -1;
            bool ecrit = false;
            for (int i = 0; i < lignes.Count; i++)
            {
                string nomSection;
                if (EstSection(lignes[i], out nomSection))
                {
                    if (dansSection)
                    {
                        break;
                    }
                    dansSection = string.Equals(nomSection, Section, StringComparison.OrdinalIgnoreCase);
                    if (dansSection)
                    {
                        derniereLigneSection = i;
                    }
                    continue;
                }
                if (!dansSection)
                {
                    continue;
                }
                if (lignes[i].Trim() != "")
                {
                    derniereLigneSection = i;
                }
                string cle, valeur;
                if (EstCle(lignes[i], out cle, out valeur) && string.Equals(cle, Key, StringComparison.OrdinalIgnoreCase))
                {
                    lignes[i] = nouvelleLigne;
                    ecrit = true;
                    break;
                }
            }
            if (!ecrit)
            {
                if (derniereLigneSection >= 0)
                {
                    // Ajout en fin de section
                    lignes.Insert(derniereLigneSection + 1, nouvelleLigne);
                }
                else
                {
                    // Nouvelle section en fin de fichier
                    lignes.Add("[" + Section + "]");
                    lignes.Add(nouvelleLigne);
                }
            }

            StringBuilder sb = new StringBuilder();
            foreach (string ligne in lignes)
            {
                sb.Append(ligne);
                sb.Append(finLigne);
            }
            File.WriteAllText(path, sb.ToString(), Encoding.Default);
        }

        /// <summary>
        /// Lit la valeur de la clé dans la section : "" si le fichier, la section ou la clé manque.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            string contenu = LireFichier();
            if (contenu == null)
            {
                return "";
            }
            bool dansSection = false;
            foreach (string ligne in contenu.Replace("\r\n", "\n").Split('\n'))
            {
                string nomSection;
                if (EstSection(ligne, out nomSection))
                {
                    dansSection = string.Equals(nomSection, Section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                string cle, valeur;
                if (dansSection && EstCle(ligne, out cle, out valeur) && string.Equals(cle, Key, StringComparison.OrdinalIgnoreCase))
                {
                    // Comme kernel32 : les guillemets qui entourent la valeur sont ôtés
                    if (valeur.Length >= 2 && ((valeur[0] == '"' && valeur[valeur.Length - 1] == '"') || (valeur[0] == '\'' && valeur[valeur.Length - 1] == '\'')))
                    {
                        valeur = valeur.Substring(1, valeur.Length - 2);
                    }
                    return valeur;
                }
            }
            return "";
        }

        /// <summary>
        /// Contenu du fichier, null s'il n'existe pas. (Pas de File.Exists : sous Mono avec
        /// MONO_IOMAP, il ne suit pas la casse comme l'ouverture.)
        /// </summary>
        private string LireFichier()
        {
            try
            {
                return File.ReadAllText(path, Encoding.Default);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
        }

        private static bool EstSection(string ligne, out string nomSection)
        {
            string l = ligne.Trim();
            nomSection = null;
            if (l.StartsWith("[") && l.IndexOf(']') > 0)
            {
                nomSection = l.Substring(1, l.IndexOf(']') - 1).Trim();
                return true;
            }
            return false;
        }

        private static bool EstCle(string ligne, out string cle, out string valeur)
        {
            cle = null;
            valeur = null;
            string l = ligne.Trim();
            if (l.StartsWith(";") || l.StartsWith("#"))
            {
                return false;
            }
            int egal = l.IndexOf('=');
            if (egal <= 0)
            {
                return false;
            }
            cle = l.Substring(0, egal).Trim();
            valeur = l.Substring(egal + 1).Trim();
            return true;
        }
    }
}
