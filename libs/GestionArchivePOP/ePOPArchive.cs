using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace GestionArchivePop
{
    /// <summary>
    /// Archive à transmettre par e-POP. Le fichier ArchiveFilePath contient :
    /// - DatafileName : un zip des fichiers ajoutés par ajoutFichier (à plat, sous leur nom) ;
    /// - meta.xml : la description de l'archive, &lt;META&gt;&lt;DOCUMENT&gt; avec un élément
    ///   par propriété (FINESS, ANNEE, PERIODE, STATUT, ...) et la liste des fichiers de données.
    /// RepertoireTemporaire sert à construire le zip des données.
    /// </summary>
    public class ePOPArchive
    {
        /// <summary>
        /// Nom de l'entrée qui décrit l'archive.
        /// </summary>
        public const string NomDescription = "meta.xml";

        private List<string> _fichiers = new List<string>();

        public ePOPArchive()
        {
        }

        #region Propriétés de l'archive
        public string Finess { get; set; } = string.Empty;
        public string Annee { get; set; } = string.Empty;
        public string Periode { get; set; } = string.Empty;
        public string ArchiveFilePath { get; set; } = string.Empty;
        public string ApplicationCible { get; set; } = string.Empty;
        public string ChampPMSI { get; set; } = string.Empty;
        public string Statut { get; set; } = string.Empty;
        public string TypeArchive { get; set; } = string.Empty;
        public string ApplicationGeneratrice { get; set; } = string.Empty;
        public string SignatureApplicationGeneratrice { get; set; } = string.Empty;
        public string NbPartiesArchive { get; set; } = string.Empty;
        public string NumeroArchive { get; set; } = string.Empty;
        public string DatafileName { get; set; } = "data.zip";
        public string RepertoireTemporaire { get; set; } = string.Empty;
        public string ArchiveID { get; set; } = string.Empty;
        #endregion

        /// <summary>
        /// Ajoute un fichier aux données de l'archive.
        /// </summary>
        public void ajoutFichier(string sFichier)
        {
            _fichiers.Add(sFichier);
        }

        /// <summary>
        /// Construit l'archive à ArchiveFilePath (remplacée si elle existe).
        /// Faux si un fichier ajouté manque (l'ouverture échoue) ou si l'écriture échoue.
        /// </summary>
        public bool construitArchive()
        {
            string sDataZip = null;
            try
            {
                if (string.IsNullOrEmpty(ArchiveFilePath) || string.IsNullOrEmpty(DatafileName))
                {
                    return false;
                }
                // Zip des données dans le répertoire temporaire
                string sRepTemp = RepertoireTemporaire;
                if (string.IsNullOrEmpty(sRepTemp))
                {
                    sRepTemp = Path.GetTempPath();
                }
                Directory.CreateDirectory(sRepTemp);
                if (!sRepTemp.EndsWith("\\") && !sRepTemp.EndsWith("/"))
                {
                    sRepTemp += Path.DirectorySeparatorChar;
                }
                sDataZip = sRepTemp + DatafileName;
                File.Delete(sDataZip);
                List<string> noms = new List<string>();
                using (ZipArchive zipData = ZipFile.Open(sDataZip, ZipArchiveMode.Create))
                {
                    foreach (string sFichier in _fichiers)
                    {
                        string sNom = NomFichier(sFichier);
                        // Un même nom n'est pris qu'une fois
                        if (noms.Contains(sNom))
                        {
                            continue;
                        }
                        noms.Add(sNom);
                        zipData.CreateEntryFromFile(sFichier, sNom, CompressionLevel.Optimal);
                    }
                }

                // Archive finale : le zip des données et sa description
                File.Delete(ArchiveFilePath);
                using (ZipArchive zip = ZipFile.Open(ArchiveFilePath, ZipArchiveMode.Create))
                {
                    zip.CreateEntryFromFile(sDataZip, DatafileName, CompressionLevel.NoCompression);
                    ZipArchiveEntry entree = zip.CreateEntry(NomDescription);
                    using (Stream s = entree.Open())
                    {
                        EcritDescription(s, noms);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                try
                {
                    if (sDataZip != null)
                    {
                        File.Delete(sDataZip);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Ecrit la description XML de l'archive.
        /// </summary>
        private void EcritDescription(Stream s, List<string> noms)
        {
            XmlWriterSettings reglages = new XmlWriterSettings();
            reglages.Indent = true;
            reglages.Encoding = new UTF8Encoding(false);
            using (XmlWriter xw = XmlWriter.Create(s, reglages))
            {
                xw.WriteStartDocument();
                xw.WriteStartElement("META");
                xw.WriteStartElement("DOCUMENT");
                xw.WriteElementString("ARCHIVEID", ArchiveID);
                xw.WriteElementString("TYPEARCHIVE", TypeArchive);
                xw.WriteElementString("APPLICATIONCIBLE", ApplicationCible);
                xw.WriteElementString("CHAMPPMSI", ChampPMSI);
                xw.WriteElementString("STATUT", Statut);
                xw.WriteElementString("FINESS", Finess);
                xw.WriteElementString("ANNEE", Annee);
                xw.WriteElementString("PERIODE", Periode);
                xw.WriteElementString("APPLICATIONGENERATRICE", ApplicationGeneratrice);
                xw.WriteElementString("SIGNATUREAPPLICATIONGENERATRICE", SignatureApplicationGeneratrice);
                xw.WriteElementString("NBPARTIESARCHIVE", NbPartiesArchive);
                xw.WriteElementString("NUMEROARCHIVE", NumeroArchive);
                xw.WriteElementString("DATAFILENAME", DatafileName);
                xw.WriteStartElement("FICHIERS");
                foreach (string sNom in noms)
                {
                    xw.WriteElementString("FICHIER", sNom);
                }
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }
        }

        /// <summary>
        /// Nom du fichier sans son chemin, que le chemin soit écrit avec \ ou /.
        /// </summary>
        private static string NomFichier(string sChemin)
        {
            int i = Math.Max(sChemin.LastIndexOf('\\'), sChemin.LastIndexOf('/'));
            return (i >= 0) ? sChemin.Substring(i + 1) : sChemin;
        }
    }
}
