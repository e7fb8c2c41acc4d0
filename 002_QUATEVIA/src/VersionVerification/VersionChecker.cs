/*
 * Two static checks guard the reference tables, each reporting problems in a Windows Forms message
 * box rather than by throwing. VerifyXmlVersion reads an XML file in the executable's folder,
 * compares a version attribute found in it with the expected value, and returns false on a
 * mismatch or on any exception. ComputeVersion builds a fixed list of 41 file paths under a given
 * folder and checks that each one exists. Only then does it hand the whole list to
 * UtilPOP.ControlIntegrite.CalculVersion; a missing file or an exception yields an empty string.
 */
using System;
using Quatevia.Pmsi.Paprica.Metier.Utilite;
using System.Windows.Forms;
using System.Xml;

namespace VersionVerification
{
    class VersionChecker
    {
        /// <summary>
        /// Vérification de l'intégrité des tables de Paprica Métier
        /// </summary>
        /// <param name="numVersion">Version de l'intégrité.</param>
        /// <returns>True si les tables sont OK, False si les tables sont NOK ou si une exception est détectée.</returns>
        public static bool VerifyXmlVersion(string numVersion)
        {
            // This stays empty when no matching element is found, so the check then passes only if
            // numVersion is empty too.
            string versionTables = string.Empty; // Numéro de version des tables
            string nomEltLigne = string.Empty;
            XmlTextReader xmlDoc = null;
            try
            {

                // Ouverture du fichier de configuration de l'intégrité
                 nomEltLigne = Application.StartupPath + moMth4IVflwS6IeqER.g.CMHU869m3(26940);
                // The path joins the executable's folder and a fixed name by plain concatenation,
                // so it does not depend on the current directory.
                xmlDoc = new XmlTextReader(nomEltLigne);
                // A null resolver stops the reader from fetching external DTDs or entities that
                // the file references.
                xmlDoc.XmlResolver = null;

                // Récupération de la version des tables
                while (xmlDoc.Read())
                {
                    // The whole document is scanned, so if the element appears more than once, the
                    // attribute of the last one wins. GetAttribute returns null when the attribute
                    // is absent, which then fails the comparison against a non-null numVersion.
                    if (xmlDoc.Name == moMth4IVflwS6IeqER.g.CMHU869m3(26976) && xmlDoc.NodeType == XmlNodeType.Element)
                    {
                        versionTables = xmlDoc.GetAttribute(moMth4IVflwS6IeqER.g.CMHU869m3(26994));
                    }
                }

                // Vérification du numéro de version des tables
               if (versionTables != numVersion)
                {
                    // The comparison is ordinal string inequality, so '1.0' and '1.00' count as
                    // different versions.
                    MessageBox.Show(moMth4IVflwS6IeqER.g.CMHU869m3(27016) + numVersion, moMth4IVflwS6IeqER.g.CMHU869m3(27220), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // This covers a missing or malformed file: the user sees the exception message and
                // the method returns false.
                MessageBox.Show(moMth4IVflwS6IeqER.g.CMHU869m3(27302) + e.Message, moMth4IVflwS6IeqER.g.CMHU869m3(27604), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (xmlDoc != null)
                {
                    // Closing in finally releases the file handle on every path, including the
                    // early return of false.
                    xmlDoc.Close();
                }
            }
        }

        /// <summary>
        /// Calcul du numéro d'intégrité 
        /// </summary>
        /// <param name="repertoire">répertoire contenant les fichiers référencés</param>
        /// <returns> Numéro d'intégrité calculé </returns>
        public static string ComputeVersion(string repertoire)
        {
            bool tousPresents = true;
            string fichiersManquants = string.Empty;
            // The array is sized to exactly the 41 assignments below. Adding a path without
            // enlarging it throws IndexOutOfRangeException, which is outside the try and so
            // reaches the caller.
            string[] fichiers = new string[41];
            int index = 0;
            
            // Each path is repertoire plus a fixed suffix, with no separator inserted, so
            // repertoire must already end in whatever the suffixes expect.
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(27686);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(27714);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(27794);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(27828);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(27896);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(27934);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(27996);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28030);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28080);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28112);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28152);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28198);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28228);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28262);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28292);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28318);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28366);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28400);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28430);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28466);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28500);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28530);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28558);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28586);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28612);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28650);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28684);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28732);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28780);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28824);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28876);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28938);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(28986);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29030);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29064);

            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29108);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29152);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29196);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29240);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29284);
            fichiers[index++] = repertoire + moMth4IVflwS6IeqER.g.CMHU869m3(29328);


            try
            {
                // Vérification de l'existence des fichiers référencés
                foreach (string file in fichiers)
                {
                    // Every file is checked before deciding, so the warning lists all missing
                    // files at once rather than only the first.
                    if (!Util.ExisteFichier(file))
                    {
                        fichiersManquants = fichiersManquants + moMth4IVflwS6IeqER.g.CMHU869m3(29372) + file;
                        tousPresents = false;
                    }
                }

                // Calcul du numéro d'intégrité
                if (tousPresents == true)
                {
                    // CalculVersion is reached only when all 41 paths exist, and it receives them
                    // in the order built above.
                    return UtilPOP.ControlIntegrite.CalculVersion(fichiers);
                }
                else
                {
                    MessageBox.Show(moMth4IVflwS6IeqER.g.CMHU869m3(29378) + fichiersManquants, moMth4IVflwS6IeqER.g.CMHU869m3(29474), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // An empty string signals failure both here and in the catch, so callers
                    // cannot tell a missing file from an exception.
                    return string.Empty;
                }
            }
            catch
            {
                // Exceptions from the existence checks or from CalculVersion end up here, and the
                // user sees only a fixed message.
                MessageBox.Show(moMth4IVflwS6IeqER.g.CMHU869m3(29504), moMth4IVflwS6IeqER.g.CMHU869m3(29716), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
        }
    }
}
