using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UtilPOP
{
    /// <summary>
    /// Contrôle d'intégrité : signature des fichiers d'une installation ou d'un traitement.
    /// </summary>
    public class ControlIntegrite
    {
        public ControlIntegrite()
        {
        }

        /// <summary>
        /// Calcule une signature unique du contenu des fichiers, dans l'ordre de la liste.
        /// Règle : MD5 de la concaténation des octets des fichiers dans l'ordre de la liste,
        /// écrit en 32 chiffres hexadécimaux majuscules. La construction calcule la même
        /// valeur avec coreutils : cat f1 f2 ... | md5sum, passé en majuscules.
        /// Un fichier absent lève une exception (les appelants la traitent).
        /// </summary>
        public static string CalculVersion(string[] sFichiers)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] tampon = new byte[65536];
                foreach (string sFichier in sFichiers)
                {
                    using (FileStream fs = new FileStream(sFichier, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        int lus;
                        while ((lus = fs.Read(tampon, 0, tampon.Length)) > 0)
                        {
                            md5.TransformBlock(tampon, 0, lus, null, 0);
                        }
                    }
                }
                md5.TransformFinalBlock(tampon, 0, 0);

                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.Hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}

namespace UtilPOP.Utilite
{
    /// <summary>
    /// Utilitaires de la bibliothèque (appelés par Versionnalisation.SignatureApplication).
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Vrai si le fichier existe.
        /// </summary>
        public static bool ExisteFichier(string sPathFic)
        {
            return File.Exists(sPathFic);
        }
    }
}
