using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace QUATEVIA.API.PP.HAD.PAPRICA
{
    /// <summary>
    /// Contrôle de séquencement (enchaînement) du fichier RPSS trié.
    ///
    /// Positions (à partir de 0) du RPSS lues par le code :
    /// - n° de séjour : 41, longueur 20 (première clé du tri Traitement.CreaSspRPSS) ;
    /// - date d'entrée : 85, longueur 8, et date de sortie : 95, longueur 8, JJMMAAAA
    ///   (Traitement.CreaFicModInter) ;
    /// - n° de séquence : 105, longueur 2 (Traitement.FinTrait, écrit après le n° de séjour).
    ///
    /// Règles, pour les lignes d'un même n° de séjour (contiguës dans le fichier trié) :
    /// - le n° de séquence est numérique, commence à 1 et va de 1 en 1 (une même séquence
    ///   peut occuper plusieurs lignes consécutives) ;
    /// - les dates d'entrée et de sortie sont valides, identiques sur toutes les lignes du séjour,
    ///   et la sortie n'est pas antérieure à l'entrée ;
    /// - un n° de séjour ne reparaît pas plus loin dans le fichier.
    /// </summary>
    public class CtrlPAPRICA
    {
        /// <summary>
        /// Code retour : séquencement correct.
        /// </summary>
        public const int CTRL_OK = 0;

        /// <summary>
        /// Code retour : erreurs de séquencement (l'utilisateur peut poursuivre).
        /// </summary>
        public const int CTRL_ERREUR_SEQUENCEMENT = 4;

        private const int POS_NOSEJ = 41;
        private const int LNG_NOSEJ = 20;
        private const int POS_DATE_ENTREE = 85;
        private const int POS_DATE_SORTIE = 95;
        private const int LNG_DATE = 8;
        private const int POS_NOSEQ = 105;
        private const int LNG_NOSEQ = 2;

        public CtrlPAPRICA()
        {
        }

        /// <summary>
        /// Contrôle le fichier RPSS trié sFicRpss ; écrit sRepAppli\wks\ctrl_ench_rpss.ctl
        /// (compte rendu texte) et sRepAppli\wks\ctrl_ench_rpss.log.html (le même, à afficher).
        /// </summary>
        /// <returns>0 si tout est en ordre, 4 s'il y a des erreurs de séquencement</returns>
        public int CtrlEnchRPSS(string sFicRpss, string sRepAppli)
        {
            string sRepWks = sRepAppli;
            if (!sRepWks.EndsWith("\\") && !sRepWks.EndsWith("/"))
            {
                sRepWks += Path.DirectorySeparatorChar;
            }
            sRepWks += "wks";
            Directory.CreateDirectory(sRepWks);

            List<string> erreurs = new List<string>();
            HashSet<string> sejoursVus = new HashSet<string>();
            long nbLignes = 0;

            string sSejourCourant = null;
            int iSeqPrec = 0;
            string sEntreeSejour = null, sSortieSejour = null;

            using (StreamReader sr = new StreamReader(sFicRpss, Encoding.Default))
            {
                string sLigne;
                long iNumLigne = 0;
                while ((sLigne = sr.ReadLine()) != null)
                {
                    iNumLigne++;
                    if (sLigne.Trim().Length == 0)
                    {
                        continue;
                    }
                    nbLignes++;
                    if (sLigne.Length < POS_NOSEQ + LNG_NOSEQ)
                    {
                        erreurs.Add(Message(iNumLigne, "", "ligne trop courte pour être contrôlée (" + sLigne.Length + " caractères)"));
                        continue;
                    }

                    string sSejour = sLigne.Substring(POS_NOSEJ, LNG_NOSEJ);
                    string sEntree = sLigne.Substring(POS_DATE_ENTREE, LNG_DATE);
                    string sSortie = sLigne.Substring(POS_DATE_SORTIE, LNG_DATE);
                    string sSeq = sLigne.Substring(POS_NOSEQ, LNG_NOSEQ).Trim();
                    int iSeq;
                    bool bSeqOK = int.TryParse(sSeq, NumberStyles.None, CultureInfo.InvariantCulture, out iSeq);

                    if (sSejour != sSejourCourant)
                    {
                        // Nouveau séjour
                        if (sejoursVus.Contains(sSejour))
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "séjour déjà rencontré plus haut dans le fichier (séjour non contigu)"));
                        }
                        sejoursVus.Add(sSejour);
                        sSejourCourant = sSejour;
                        sEntreeSejour = sEntree;
                        sSortieSejour = sSortie;

                        DateTime dEntree, dSortie;
                        bool bEntreeOK = EstDate(sEntree, out dEntree);
                        bool bSortieOK = EstDate(sSortie, out dSortie);
                        if (!bEntreeOK)
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "date d'entrée invalide (" + sEntree + ")"));
                        }
                        if (!bSortieOK)
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "date de sortie invalide (" + sSortie + ")"));
                        }
                        if (bEntreeOK && bSortieOK && dSortie < dEntree)
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "date de sortie antérieure à la date d'entrée"));
                        }

                        if (!bSeqOK)
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "n° de séquence non numérique (" + sSeq + ")"));
                            iSeqPrec = 0;
                        }
                        else
                        {
                            if (iSeq != 1)
                            {
                                erreurs.Add(Message(iNumLigne, sSejour, "la première séquence du séjour porte le n° " + iSeq + " au lieu de 1"));
                            }
                            iSeqPrec = iSeq;
                        }
                    }
                    else
                    {
                        // Suite du même séjour
                        if (sEntree != sEntreeSejour)
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "date d'entrée " + sEntree + " différente de celle du séjour (" + sEntreeSejour + ")"));
                        }
                        if (sSortie != sSortieSejour)
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "date de sortie " + sSortie + " différente de celle du séjour (" + sSortieSejour + ")"));
                        }
                        if (!bSeqOK)
                        {
                            erreurs.Add(Message(iNumLigne, sSejour, "n° de séquence non numérique (" + sSeq + ")"));
                        }
                        else
                        {
                            if (iSeq != iSeqPrec && iSeq != iSeqPrec + 1)
                            {
                                erreurs.Add(Message(iNumLigne, sSejour, "rupture de séquencement : séquence n° " + iSeq + " après la séquence n° " + iSeqPrec));
                            }
                            iSeqPrec = iSeq;
                        }
                    }
                }
            }

            EcritCompteRendu(sRepWks, sFicRpss, nbLignes, sejoursVus.Count, erreurs);
            return (erreurs.Count == 0) ? CTRL_OK : CTRL_ERREUR_SEQUENCEMENT;
        }

        private static bool EstDate(string sDate, out DateTime dDate)
        {
            return DateTime.TryParseExact(sDate, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dDate);
        }

        private static string Message(long iNumLigne, string sSejour, string sTexte)
        {
            return "Ligne " + iNumLigne + (sSejour.Trim().Length > 0 ? " - séjour " + sSejour.Trim() : "") + " : " + sTexte;
        }

        /// <summary>
        /// Ecrit le compte rendu texte (.ctl) et sa version HTML (.log.html).
        /// </summary>
        private static void EcritCompteRendu(string sRepWks, string sFicRpss, long nbLignes, int nbSejours, List<string> erreurs)
        {
            List<string> lignes = new List<string>();
            lignes.Add("CONTROLE DE SEQUENCEMENT DU FICHIER RPSS");
            lignes.Add("");
            lignes.Add("Nombre de RPSS lus : " + nbLignes);
            lignes.Add("Nombre de séjours : " + nbSejours);
            lignes.Add("Nombre d'erreurs de séquencement : " + erreurs.Count);
            lignes.Add("");
            if (erreurs.Count == 0)
            {
                lignes.Add("Aucune erreur de séquencement détectée.");
            }
            else
            {
                lignes.AddRange(erreurs);
            }

            using (StreamWriter sw = new StreamWriter(sRepWks + Path.DirectorySeparatorChar + "ctrl_ench_rpss.ctl", false, Encoding.Default))
            {
                foreach (string sLigne in lignes)
                {
                    sw.WriteLine(sLigne);
                }
            }

            using (StreamWriter sw = new StreamWriter(sRepWks + Path.DirectorySeparatorChar + "ctrl_ench_rpss.log.html", false, Encoding.UTF8))
            {
                sw.WriteLine("<!DOCTYPE html>");
                sw.WriteLine("<html><head><meta charset=\"utf-8\"><title>Contrôle de séquencement du fichier RPSS</title></head><body>");
                sw.WriteLine("<h1>Contrôle de séquencement du fichier RPSS</h1>");
                sw.WriteLine("<p>Fichier : " + Html(sFicRpss) + "<br>Date du contrôle : " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "</p>");
                sw.WriteLine("<pre>");
                foreach (string sLigne in lignes)
                {
                    sw.WriteLine(Html(sLigne));
                }
                sw.WriteLine("</pre>");
                sw.WriteLine("</body></html>");
            }
        }

        private static string Html(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
