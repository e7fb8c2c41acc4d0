using System.Data.OleDb;
using System.Windows.Forms;

using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace Etapes
{
    // ---------------------------- Classe Traitement ---------------------------
    public class Traitement
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public Traitement() { }

        /// <summary>
        /// Vérification de la présence du fichier d'export pour un fichier donné
        /// </summary>
        /// <param name="repertoireExport">repertoire ou se trouve le fichier</param>
        /// <param name="nomfic">nom du fichier</param>
        public bool VerificationPresenceFichierExport(string repertoireExport, string nomfic)
        {
            // The name is joined to the directory with "/" and given the ".mco" extension, so only
            // that file is looked for. For example, "C:\exp" and "DOS1" check "C:\exp/DOS1.mco".
            return Util.ExisteFichier(repertoireExport + "/" + nomfic + ".mco");
        }
    }
}
