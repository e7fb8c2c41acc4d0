using System;
using System.IO;
using System.IO.Compression;

namespace QUATEVIA.API.PP.Commun.Utils
{
    /// <summary>
    /// Compression d'un dossier dans un fichier zip (sur System.IO.Compression).
    /// </summary>
    public class QuateviaZipNetLib
    {
        private string _folderToZip = string.Empty;
        private string _zipFileName = string.Empty;

        public QuateviaZipNetLib()
        {
        }

        /// <summary>
        /// Dossier dont le contenu est compressé.
        /// </summary>
        public string FolderToZip
        {
            get { return _folderToZip; }
            set { _folderToZip = value; }
        }

        /// <summary>
        /// Chemin du fichier zip créé (remplacé s'il existe).
        /// </summary>
        public string ZipFileName
        {
            get { return _zipFileName; }
            set { _zipFileName = value; }
        }

        /// <summary>
        /// Compresse les fichiers et sous-dossiers de FolderToZip dans ZipFileName, les noms
        /// des entrées étant relatifs au dossier. Lève une exception en cas d'échec.
        /// </summary>
        public void ZipFolder()
        {
            DirectoryInfo diDossier = new DirectoryInfo(_folderToZip);
            // Le dossier est lu avant de créer le zip : un dossier absent lève une exception
            diDossier.GetFiles();
            File.Delete(_zipFileName);

            using (ZipArchive zip = ZipFile.Open(_zipFileName, ZipArchiveMode.Create))
            {
                AjouteDossier(zip, diDossier, "");
            }
        }

        /// <summary>
        /// Ajoute au zip les fichiers du dossier puis ceux de ses sous-dossiers ; les noms des
        /// entrées sont construits à partir des noms des fichiers et dossiers (séparateur /).
        /// </summary>
        private static void AjouteDossier(ZipArchive zip, DirectoryInfo diDossier, string sPrefixe)
        {
            FileInfo[] fichiers = diDossier.GetFiles();
            Array.Sort(fichiers, delegate (FileInfo a, FileInfo b) { return string.CompareOrdinal(a.Name, b.Name); });
            foreach (FileInfo fi in fichiers)
            {
                zip.CreateEntryFromFile(fi.FullName, sPrefixe + fi.Name, CompressionLevel.Optimal);
            }
            DirectoryInfo[] dossiers = diDossier.GetDirectories();
            Array.Sort(dossiers, delegate (DirectoryInfo a, DirectoryInfo b) { return string.CompareOrdinal(a.Name, b.Name); });
            foreach (DirectoryInfo di in dossiers)
            {
                AjouteDossier(zip, di, sPrefixe + di.Name + "/");
            }
        }
    }
}
