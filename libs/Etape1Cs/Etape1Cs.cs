using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GenrsaAndPaprica
{
    /// <summary>
    /// Etape 1 du chaînage : association entre patients et séjours.
    /// Fusionne l'ANO-HOSP trié (anohosp1.srt) et le HOSP-PMSI trié (hospmsi1.srt) dans
    /// OutputDir\ANO-PMSI.$$$.
    ///
    /// Dispositions (positions à partir de 0), telles que les appelants les lisent :
    /// - ANO-HOSP : n° administratif de séjour en 37, longueur 20 (clé du tri CreaSspAno1/2,
    ///   Cst.Positions.AnoHosp.numIdentAdmSejour) ; 118 caractères au format 3.
    /// - HOSP-PMSI : n° de séjour PMSI (celui du RPSS, colonne 41) en 0, longueur 20, puis
    ///   n° administratif de séjour en 20, longueur 20 (clé du tri CreaSspHosp). Sans HOSP-PMSI,
    ///   Traitement.CreaFicModInter écrit hospmsi.$$$ avec deux fois le n° de séjour.
    /// - ANO-PMSI : la ligne ANO-HOSP dont le n° administratif (37, 20) est ôté et où le
    ///   n° de séjour PMSI est inséré en 22 (clé du tri Traitement.TriAnoPmsi, 22, 20) :
    ///   ANO-HOSP[0..22[ + n° séjour PMSI + ANO-HOSP[22..37[ + ANO-HOSP[57..[.
    ///   La ligne garde la longueur de l'ANO-HOSP (118 au format 3, comme l'attend
    ///   Traitement.TraitementFormatFmt3EnFmt4) et les caractères à partir de 57 gardent leur
    ///   position (dont l'indicateur en 64).
    /// Un n° administratif associé à plusieurs n° PMSI donne une ligne par n° PMSI. Les lignes
    /// ANO-HOSP sans correspondance, ou trop courtes, sont écrites dans OutputDir\etape1.err,
    /// et le décompte dans OutputDir\etape1.log (fichiers complétés s'ils existent).
    /// </summary>
    public class Etape1Cs
    {
        private const int POS_NOADM_ANO = 37;
        private const int POS_NOADM_HOSP = 20;
        private const int POS_NOPMSI_HOSP = 0;
        private const int POS_CLE_ANOPMSI = 22;
        private const int LNG_NO = 20;

        private string _anoHospFile = string.Empty;
        private string _hospPmsiFile = string.Empty;
        private string _outputDir = string.Empty;

        public Etape1Cs()
        {
        }

        /// <summary>
        /// Fichier ANO-HOSP trié sur le n° administratif de séjour.
        /// </summary>
        public string AnoHospFile
        {
            get { return _anoHospFile; }
            set { _anoHospFile = value; }
        }

        /// <summary>
        /// Fichier HOSP-PMSI trié sur le n° administratif de séjour.
        /// </summary>
        public string HospPmsiFile
        {
            get { return _hospPmsiFile; }
            set { _hospPmsiFile = value; }
        }

        /// <summary>
        /// Répertoire de sortie (avec ou sans séparateur final).
        /// </summary>
        public string OutputDir
        {
            get { return _outputDir; }
            set { _outputDir = value; }
        }

        /// <summary>
        /// Lance la fusion ; lève une exception si un fichier d'entrée manque.
        /// (Pas de File.Exists préalable : sous Mono avec MONO_IOMAP, il ne tient pas compte de
        /// la casse alors que l'ouverture en tient compte, et AppEtap1 écrit ANOHOSP1.SRT.)
        /// </summary>
        public void Process()
        {
            string sRep = _outputDir;
            if (!sRep.EndsWith("\\") && !sRep.EndsWith("/"))
            {
                sRep += Path.DirectorySeparatorChar;
            }

            // Correspondance n° administratif -> n° de séjour PMSI, dans l'ordre du fichier
            Dictionary<string, List<string>> dicHosp = new Dictionary<string, List<string>>();
            string[] lignesHosp;
            try
            {
                lignesHosp = File.ReadAllLines(_hospPmsiFile, Encoding.Default);
            }
            catch (IOException ex)
            {
                throw new FileNotFoundException("Fichier HOSP-PMSI trié illisible : " + _hospPmsiFile, ex);
            }
            foreach (string sLigne in lignesHosp)
            {
                if (sLigne.Length < POS_NOADM_HOSP + 1)
                {
                    continue;
                }
                string sNoPmsi = Champ(sLigne, POS_NOPMSI_HOSP);
                string sNoAdm = Champ(sLigne, POS_NOADM_HOSP).Trim();
                List<string> liste;
                if (!dicHosp.TryGetValue(sNoAdm, out liste))
                {
                    liste = new List<string>();
                    dicHosp.Add(sNoAdm, liste);
                }
                if (!liste.Contains(sNoPmsi))
                {
                    liste.Add(sNoPmsi);
                }
            }

            long nbLus = 0, nbEcrits = 0;
            List<string> rejets = new List<string>();
            StreamReader sr;
            try
            {
                sr = new StreamReader(_anoHospFile, Encoding.Default);
            }
            catch (IOException ex)
            {
                throw new FileNotFoundException("Fichier ANO-HOSP trié illisible : " + _anoHospFile, ex);
            }
            using (sr)
            using (StreamWriter sw = new StreamWriter(sRep + "ANO-PMSI.$$$", false, Encoding.Default))
            {
                string sLigne;
                while ((sLigne = sr.ReadLine()) != null)
                {
                    if (sLigne.Trim().Length == 0)
                    {
                        continue;
                    }
                    nbLus++;
                    if (sLigne.Length < POS_NOADM_ANO + LNG_NO)
                    {
                        rejets.Add("Enregistrement ANO-HOSP trop court : " + sLigne);
                        continue;
                    }
                    string sNoAdm = sLigne.Substring(POS_NOADM_ANO, LNG_NO).Trim();
                    List<string> liste;
                    if (!dicHosp.TryGetValue(sNoAdm, out liste))
                    {
                        rejets.Add("N° administratif de séjour sans correspondance dans le HOSP-PMSI : " + sLigne);
                        continue;
                    }
                    foreach (string sNoPmsi in liste)
                    {
                        sw.WriteLine(sLigne.Substring(0, POS_CLE_ANOPMSI)
                                     + sNoPmsi
                                     + sLigne.Substring(POS_CLE_ANOPMSI, POS_NOADM_ANO - POS_CLE_ANOPMSI)
                                     + sLigne.Substring(POS_NOADM_ANO + LNG_NO));
                        nbEcrits++;
                    }
                }
            }

            // Compte rendu dans les fichiers de suivi du chaînage, s'ils sont ouverts
            if (File.Exists(sRep + "etape1.err"))
            {
                using (StreamWriter swErr = new StreamWriter(sRep + "etape1.err", true, Encoding.Default))
                {
                    if (rejets.Count == 0)
                    {
                        swErr.WriteLine(" => Aucune anomalie détectée");
                    }
                    foreach (string sRejet in rejets)
                    {
                        swErr.WriteLine(sRejet);
                    }
                }
            }
            if (File.Exists(sRep + "etape1.log"))
            {
                using (StreamWriter swLog = new StreamWriter(sRep + "etape1.log", true, Encoding.Default))
                {
                    swLog.WriteLine("Enregistrements ANO-HOSP lus : " + nbLus);
                    swLog.WriteLine("Enregistrements ANO-PMSI écrits : " + nbEcrits);
                    swLog.WriteLine("Enregistrements ANO-HOSP non associés : " + rejets.Count);
                }
            }
        }

        /// <summary>
        /// Champ de 20 caractères à la position donnée, complété par des blancs si la ligne est courte.
        /// </summary>
        private static string Champ(string sLigne, int iPos)
        {
            if (sLigne.Length >= iPos + LNG_NO)
            {
                return sLigne.Substring(iPos, LNG_NO);
            }
            return sLigne.Substring(iPos).PadRight(LNG_NO);
        }
    }
}
