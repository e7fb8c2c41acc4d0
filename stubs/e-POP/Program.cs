// Stand-in pour e-POP, le programme séparé qui dépose les archives dans son panier avant
// leur envoi. Il ne fait que la prise en charge : au démarrage, il lit le chemin de l'archive
// dans [export] nomfic de son epop.ini (écrit par paprica, frTraitement « Ajout panier e-POP »)
// et copie cette archive dans son dossier panier\, à côté de lui. Il n'envoie rien.
using System;
using System.IO;
using System.Text;
using Ini;

namespace EPop
{
    internal static class Program
    {
        /// <summary>
        /// Retourne 0 si l'archive est dans le panier, 1 sinon (le motif est écrit dans e-POP.log).
        /// </summary>
        private static int Main(string[] args)
        {
            // Lancé par paprica avec un chemin à la manière de Windows : le dossier se lit une fois
            // les \ remis en séparateurs du système
            string sRepEpop = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
            string sLog = Path.Combine(sRepEpop, "e-POP.log");
            try
            {
                IniFile config = new IniFile(Path.Combine(sRepEpop, "epop.ini"));
                string sNomFic = config.IniReadValue("export", "nomfic");
                if (sNomFic.Length == 0)
                {
                    Trace(sLog, "Aucune archive indiquée dans epop.ini ([export] nomfic).");
                    return 1;
                }

                // Chemin écrit à la manière de Windows : tel quel (MONO_IOMAP), sinon avec le
                // séparateur du système
                string sArchive = sNomFic;
                if (!File.Exists(sArchive) && Path.DirectorySeparatorChar != '\\')
                {
                    sArchive = sNomFic.Replace('\\', Path.DirectorySeparatorChar);
                }
                if (!File.Exists(sArchive))
                {
                    Trace(sLog, "Archive introuvable : " + sNomFic);
                    return 1;
                }

                string sPanier = Path.Combine(sRepEpop, "panier");
                Directory.CreateDirectory(sPanier);
                string sNom = sArchive.Substring(Math.Max(sArchive.LastIndexOf('\\'), sArchive.LastIndexOf('/')) + 1);
                string sCible = Path.Combine(sPanier, sNom);
                File.Copy(sArchive, sCible, true);
                Trace(sLog, "Archive ajoutée au panier : " + sCible);
                return 0;
            }
            catch (Exception ex)
            {
                Trace(sLog, "Erreur : " + ex.Message);
                return 1;
            }
        }

        private static void Trace(string sLog, string sMessage)
        {
            Console.WriteLine(sMessage);
            try
            {
                File.AppendAllText(sLog, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + sMessage + Environment.NewLine, new UTF8Encoding(false));
            }
            catch (Exception)
            {
            }
        }
    }
}
