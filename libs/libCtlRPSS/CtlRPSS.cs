using System;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Contrôle de cohérence du fichier RPSS avant traitement : ne garde que les RPSS de
/// l'établissement, de l'année et de la période choisis.
///
/// Positions (à partir de 0) du RPSS lues par le code :
/// - FINESS : 3 (ex-DGF) ou 12 (ex-OQN), longueur 9 (Traitement.RechercheFinessFichierRPSS) ;
/// - date de sortie : 95, longueur 8, JJMMAAAA (Traitement.CreaFicModInter) ;
/// - longueur minimale : 213, Traitement.FinTrait lisant jusqu'à 210 + 3.
/// </summary>
public class CtlRPSS
{
    /// <summary>
    /// Longueur minimale d'un RPSS gardé.
    /// </summary>
    public const int LNG_MIN_RPSS = 213;

    private const int POS_FINESS_DGF = 3;
    private const int POS_FINESS_OQN = 12;
    private const int LNG_FINESS = 9;
    private const int POS_DATE_SORTIE = 95;
    private const int LNG_DATE = 8;

    public CtlRPSS()
    {
    }

    /// <summary>
    /// Garde les RPSS dont le FINESS est celui choisi (colonne selon le type d'établissement)
    /// et dont la date de sortie tombe dans la période : du 1er janvier de l'année à la fin du
    /// mois "periode" (1 à 12, périodes cumulées ; 0 = période de test, toute l'année).
    /// Les lignes gardées sont écrites dans sFicSortie, les autres dans sFicErr avec leur motif.
    /// Les lignes vides sont ignorées.
    /// </summary>
    /// <param name="pb">nombre de RPSS gardés : 0 signale un problème (aucune ligne gardée)</param>
    /// <param name="debutFich">numéro (à partir de 1) de la première ligne gardée, 0 si aucune</param>
    /// <param name="nbTotalEnr">nombre de lignes rejetées (lignes en erreur signalées à l'utilisateur)</param>
    public void ctlCoherRPSS(string sFicEntree, string sFicSortie, string sFicErr, string sFiness,
                             bool bExDGF, bool bExOQN, int iPeriode, int iAnnee,
                             out long pb, out long debutFich, out long nbTotalEnr)
    {
        pb = 0;
        debutFich = 0;
        nbTotalEnr = 0;

        int iPosFiness = bExOQN ? POS_FINESS_OQN : POS_FINESS_DGF;
        int iMoisFin = (iPeriode < 1 || iPeriode > 12) ? 12 : iPeriode;
        DateTime dDebut = new DateTime(iAnnee, 1, 1);
        DateTime dFin = new DateTime(iAnnee, iMoisFin, DateTime.DaysInMonth(iAnnee, iMoisFin));
        string sFinessChoisi = (sFiness ?? "").Trim();

        using (StreamReader sr = new StreamReader(sFicEntree, Encoding.Default, true))
        using (StreamWriter swSortie = new StreamWriter(sFicSortie, false, Encoding.Default))
        using (StreamWriter swErr = new StreamWriter(sFicErr, false, Encoding.Default))
        {
            swErr.WriteLine("Contrôle du fichier RPSS : " + sFicEntree);
            swErr.WriteLine("FINESS " + sFinessChoisi + (bExOQN ? " (ex-OQN)" : " (ex-DGF)")
                            + ", période du " + dDebut.ToString("dd/MM/yyyy") + " au " + dFin.ToString("dd/MM/yyyy"));
            swErr.WriteLine();
            swErr.WriteLine("Lignes rejetées :");

            string sLigne;
            long iNumLigne = 0;
            while ((sLigne = sr.ReadLine()) != null)
            {
                iNumLigne++;
                if (sLigne.Trim().Length == 0)
                {
                    continue;
                }

                string sMotif = null;
                DateTime dSortie;
                if (sLigne.Length < LNG_MIN_RPSS)
                {
                    sMotif = "longueur incorrecte (" + sLigne.Length + " caractères au lieu d'au moins " + LNG_MIN_RPSS + ")";
                }
                else if (sLigne.Substring(iPosFiness, LNG_FINESS).Trim() != sFinessChoisi || sFinessChoisi.Length == 0)
                {
                    sMotif = "FINESS " + sLigne.Substring(iPosFiness, LNG_FINESS) + " différent du FINESS " + sFinessChoisi;
                }
                else if (!DateTime.TryParseExact(sLigne.Substring(POS_DATE_SORTIE, LNG_DATE), "ddMMyyyy",
                                                 CultureInfo.InvariantCulture, DateTimeStyles.None, out dSortie))
                {
                    sMotif = "date de sortie invalide (" + sLigne.Substring(POS_DATE_SORTIE, LNG_DATE) + ")";
                }
                else if (dSortie < dDebut || dSortie > dFin)
                {
                    sMotif = "date de sortie " + dSortie.ToString("dd/MM/yyyy") + " hors de la période";
                }

                if (sMotif == null)
                {
                    swSortie.WriteLine(sLigne);
                    pb++;
                    if (debutFich == 0)
                    {
                        debutFich = iNumLigne;
                    }
                }
                else
                {
                    nbTotalEnr++;
                    swErr.WriteLine("Ligne " + iNumLigne + " : " + sMotif);
                    swErr.WriteLine(sLigne);
                }
            }

            swErr.WriteLine();
            swErr.WriteLine("Nombre de lignes gardées : " + pb);
            swErr.WriteLine("Nombre de lignes rejetées : " + nbTotalEnr);
        }
    }
}
