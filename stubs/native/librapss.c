/*
 * librapss.dll : REMPLAÇANT SIMPLE du moteur de groupage HAD (génération des RAPSS).
 * Il n'applique aucune règle de groupage : il calcule ses fichiers de sortie à partir des
 * lignes du RPSS trié, dans les formats qu'attendent les étapes suivantes et les menus.
 *
 * int genere_rapss(const char *ini, const char *dateDeb, const char *dateFin)
 *
 * ini : paprica.ini, section [PAPRICA] telle que l'écrit Traitement.EcritIniGenra.
 * dateDeb, dateFin : bornes de la période (JJMMAAAA), reprises dans le journal.
 *
 * Lit FicRAPSSent (RPSS trié) et FicConvEHPA (conventions EHPA, facultatif), écrit :
 *  FicRAPSSsor     une ligne RAPSS par ligne RPSS, dans le même ordre (Traitement.FinTrait
 *                  et Metier/Tra/FichierTra les lisent en parallèle), 138 caractères :
 *                    0 (3) format du RPSS          3 (9) FINESS          12 (9) FINESS géo.
 *                   21 (5) GHPC, 00000 : pas de groupage              26 (5) n° de séquence anonyme
 *                   31 (4) n° de séquence          35 (4) n° de sous-séquence
 *                   39 (8) début de sous-séquence  47 (8) fin de sous-séquence
 *                   55 (2) 00 (pas de groupage)    63 (1) référentiel : 2e caractère du format
 *                   64 (8) date d'entrée           72 (8) date de sortie
 *                   80 (1) type de lieu de domicile  81 (9) FINESS EHPA
 *                  135 (3) nombre de journées de la sous-séquence
 *                  (positions à partir de 0, longueur entre parenthèses, reste à blanc)
 *  FicNumSejNumSeq une ligne par séjour : voir sys/fmt/nosej_noseq.fmt
 *  FicDetailSeq    une ligne par ligne RPSS : voir sys/fmt/rapss_nosej_sseq.fmt
 *  FicErrBloq      lignes trop courtes pour les champs lus (moins de 229 caractères)
 *  FicErrNonBloq   sous-séquences aux dates invalides ou inversées
 *  FicDiff         comparaison des nombres de lignes RPSS / RAPSS
 *  FicLog          compte rendu du traitement
 *  FicJEHPADefalquees  lignes RPSS dont le lieu de domicile est un EHPA (type 3)
 *
 * Le n° de séquence anonyme numérote les n° de séjour distincts dans l'ordre du tri
 * octet par octet (00001, 00002...), comme Traitement.CreerFichierEtape2_SRPSSA le fait
 * pour le chaînage.
 * Positions lues dans le RPSS (à partir de 0) : format 0, FINESS 3, FINESS géo. 12,
 * n° de séjour 41 (20), lieu de domicile 75, FINESS EHPA 76, entrée 85, sortie 95,
 * séquence 105 (2), sous-séquence 210 (3), début 213 et fin 221 de sous-séquence.
 *
 * Codes retour : 0 OK, 1 ini absent ou sans FicRAPSSent, 2 RPSS absent,
 * 3 fichier de sortie impossible à écrire.
 */
#include "chemin.h"

#define LG_RPSS 229
#define LG_RAPSS 138

static char **g_l;
static size_t *g_lg;

/* Valeur d'une clé de la section [PAPRICA], vide si absente */
static void ini_valeur(char **l, size_t n, const char *cle, char *val)
{
    size_t i;
    int dans = 0;
    val[0] = 0;
    for (i = 0; i < n; i++) {
        char ligne[LG_CHEMIN], *t, *egal;
        snprintf(ligne, sizeof ligne, "%s", l[i]);
        t = chemin_trim(ligne);
        if (*t == '[') {
            dans = strncasecmp(t, "[PAPRICA]", 9) == 0;
            continue;
        }
        egal = strchr(t, '=');
        if (!dans || !egal)
            continue;
        *egal = 0;
        if (strcasecmp(chemin_trim(t), cle) == 0) {
            snprintf(val, LG_CHEMIN, "%s", chemin_trim(egal + 1));
            return;
        }
    }
}

/* Numéro de jour d'une date JJMMAAAA, -1 si elle n'est pas valide */
static long jour(const char *d)
{
    static const int nbj[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    int i, j, m, a;
    for (i = 0; i < 8; i++)
        if (d[i] < '0' || d[i] > '9')
            return -1;
    j = (d[0] - '0') * 10 + d[1] - '0';
    m = (d[2] - '0') * 10 + d[3] - '0';
    a = atoi(d + 4); /* d : copie de 8 caractères terminée par 0 */
    if (m < 1 || m > 12 || j < 1 ||
        j > nbj[m - 1] + (m == 2 && ((a % 4 == 0 && a % 100 != 0) || a % 400 == 0)))
        return -1;
    /* Jour julien (algorithme civil usuel) */
    if (m <= 2) {
        a--;
        m += 12;
    }
    return 365L * a + a / 4 - a / 100 + a / 400 + (153 * (m - 3) + 2) / 5 + j;
}

/* Entier sur n chiffres (champ trimé complété de zéros à gauche), sinon recopie */
static void numero(char *dst, const char *ligne, size_t lg, size_t pos, size_t lgc, int n)
{
    char v[16], *t;
    chemin_champ(v, ligne, lg, pos, lgc);
    t = chemin_trim(v);
    if (*t && strspn(t, "0123456789") == strlen(t))
        snprintf(dst, n + 1, "%0*ld", n, atol(t));
    else
        snprintf(dst, n + 1, "%-*s", n, t);
}

/* Comparaison des n° de séjour (position 41, 20 caractères) de deux lignes */
static int cmp_sejour(size_t a, size_t b)
{
    size_t i;
    for (i = 41; i < 61; i++) {
        unsigned char ca = i < g_lg[a] ? (unsigned char)g_l[a][i] : ' ';
        unsigned char cb = i < g_lg[b] ? (unsigned char)g_l[b][i] : ' ';
        if (ca != cb)
            return ca - cb;
    }
    return 0;
}

static int tri_sejour(const void *x, const void *y)
{
    size_t a = *(const size_t *)x, b = *(const size_t *)y;
    int r = cmp_sejour(a, b);
    return r ? r : (a > b) - (a < b);
}

static FILE *ouvre(const char *chemin, int *code)
{
    FILE *f = *chemin ? chemin_ouvre(chemin, "wb") : NULL;
    if (!f)
        *code = 3;
    return f;
}

int genere_rapss(const char *ini, const char *dateDeb, const char *dateFin)
{
    char fEnt[LG_CHEMIN], fSor[LG_CHEMIN], fSej[LG_CHEMIN], fDet[LG_CHEMIN], fBloq[LG_CHEMIN],
        fNonBloq[LG_CHEMIN], fDiff[LG_CHEMIN], fLog[LG_CHEMIN], fEhpa[LG_CHEMIN], fConv[LG_CHEMIN];
    char *bini, **lini, *brpss, *bconv = NULL, **lignes;
    size_t tini, nini, *lgini, t, n0, n = 0, i, *lgs, *ordre, *noseq, nbSej = 0;
    long nbBloq = 0, nbNonBloq = 0, nbEhpa = 0;
    int code = 0;
    FILE *fs, *fj, *fd, *fb, *fnb, *fdi, *fl, *fe = NULL;

    bini = chemin_lit_tout(ini, &tini);
    if (!bini)
        return 1;
    nini = chemin_lignes(bini, tini, &lini, &lgini);
    ini_valeur(lini, nini, "FicRAPSSent", fEnt);
    ini_valeur(lini, nini, "FicRAPSSsor", fSor);
    ini_valeur(lini, nini, "FicNumSejNumSeq", fSej);
    ini_valeur(lini, nini, "FicDetailSeq", fDet);
    ini_valeur(lini, nini, "FicErrBloq", fBloq);
    ini_valeur(lini, nini, "FicErrNonBloq", fNonBloq);
    ini_valeur(lini, nini, "FicDiff", fDiff);
    ini_valeur(lini, nini, "FicLog", fLog);
    ini_valeur(lini, nini, "FicJEHPADefalquees", fEhpa);
    ini_valeur(lini, nini, "FicConvEHPA", fConv);
    free(lini);
    free(lgini);
    free(bini);
    if (!*fEnt)
        return 1;
    brpss = chemin_lit_tout(fEnt, &t);
    if (!brpss)
        return 2;
    if (*fConv)
        bconv = chemin_lit_tout(fConv, NULL);

    /* Lignes RPSS non blanches */
    n0 = chemin_lignes(brpss, t, &lignes, &lgs);
    for (i = 0; i < n0; i++)
        if (strspn(lignes[i], " \t") < lgs[i]) {
            lignes[n] = lignes[i];
            lgs[n++] = lgs[i];
        }
    g_l = lignes;
    g_lg = lgs;

    /* N° de séquence anonyme : rang du n° de séjour parmi les n° distincts triés */
    ordre = malloc((n + 1) * sizeof(size_t));
    noseq = malloc((n + 1) * sizeof(size_t));
    for (i = 0; i < n; i++)
        ordre[i] = i;
    qsort(ordre, n, sizeof(size_t), tri_sejour);
    for (i = 0; i < n; i++) {
        if (i == 0 || cmp_sejour(ordre[i - 1], ordre[i]) != 0)
            nbSej++;
        noseq[ordre[i]] = nbSej;
    }

    fs = ouvre(fSor, &code);
    fj = ouvre(fSej, &code);
    fd = ouvre(fDet, &code);
    fb = ouvre(fBloq, &code);
    fnb = ouvre(fNonBloq, &code);
    fdi = ouvre(fDiff, &code);
    fl = ouvre(fLog, &code);
    if (*fEhpa)
        fe = ouvre(fEhpa, &code);

    if (code == 0) {
        fprintf(fb, "Erreurs bloquantes (lignes RPSS trop courtes pour les champs lus)\r\n\r\n");
        fprintf(fnb, "Erreurs non bloquantes (dates de sous-séquence)\r\n\r\n");
        if (fe)
            fprintf(fe, "NOSEJ;NOSEQUENCE;NOSSEQ;FINESS_EHPA;CONVENTION;NB_JOURS\r\n");

        /* Fichier des n° de séjour : une ligne par séjour, dans l'ordre des n° de séquence */
        for (i = 0; i < n; i++) {
            size_t j = ordre[i];
            if (i == 0 || noseq[j] != noseq[ordre[i - 1]]) {
                char sej[21], ent[9];
                size_t k, prem = j;
                /* date d'entrée de la 1re ligne du séjour dans l'ordre du fichier */
                for (k = i; k < n && noseq[ordre[k]] == noseq[j]; k++)
                    if (ordre[k] < prem)
                        prem = ordre[k];
                chemin_champ(sej, lignes[prem], lgs[prem], 41, 20);
                chemin_champ(ent, lignes[prem], lgs[prem], 85, 8);
                fprintf(fj, "%s%05lu%s\r\n", sej, (unsigned long)noseq[j], ent);
            }
        }

        for (i = 0; i < n; i++) {
            char r[LG_RAPSS + 1], sej[21], seq[5], sseq[5], deb[9], fin[9], fmt[4], ehpa[10], lieu[2];
            const char *l = lignes[i];
            size_t lg = lgs[i];
            long jd, jf;
            unsigned long nbj = 0;

            chemin_champ(sej, l, lg, 41, 20);
            numero(seq, l, lg, 105, 2, 4);
            numero(sseq, l, lg, 210, 3, 4);
            chemin_champ(deb, l, lg, 213, 8);
            chemin_champ(fin, l, lg, 221, 8);
            chemin_champ(fmt, l, lg, 0, 3);
            chemin_champ(lieu, l, lg, 75, 1);
            chemin_champ(ehpa, l, lg, 76, 9);
            jd = jour(deb);
            jf = jour(fin);
            if (jd >= 0 && jf >= jd)
                nbj = jf - jd + 1 > 999 ? 999 : (unsigned long)(jf - jd + 1);

            /* Ligne RAPSS */
            memset(r, ' ', LG_RAPSS);
            r[LG_RAPSS] = 0;
            memcpy(r, fmt, 3);
            chemin_champ(r + 3, l, lg, 3, 9);
            chemin_champ(r + 12, l, lg, 12, 9);
            memcpy(r + 21, "00000", 5);
            snprintf(r + 26, 6, "%05lu", (unsigned long)noseq[i]);
            memcpy(r + 31, seq, 4);
            memcpy(r + 35, sseq, 4);
            memcpy(r + 39, deb, 8);
            memcpy(r + 47, fin, 8);
            memcpy(r + 55, "00", 2);
            r[63] = fmt[1];
            chemin_champ(r + 64, l, lg, 85, 8);
            chemin_champ(r + 72, l, lg, 95, 8);
            r[80] = lieu[0];
            memcpy(r + 81, ehpa, 9);
            snprintf(r + 135, 4, "%03lu", nbj);
            fprintf(fs, "%s\r\n", r);

            /* Détail des sous-séquences */
            fprintf(fd, "%s%05lu%s%s%s%s\r\n", sej, (unsigned long)noseq[i], seq, sseq, deb, fin);

            if (lg < LG_RPSS) {
                nbBloq++;
                fprintf(fb, "Ligne %lu, séjour %s : longueur %lu inférieure à %d\r\n",
                        (unsigned long)i + 1, sej, (unsigned long)lg, LG_RPSS);
            }
            if (jd < 0 || jf < 0 || jf < jd) {
                nbNonBloq++;
                fprintf(fnb, "Ligne %lu, séjour %s, séquence %s, sous-séquence %s : dates %s - %s %s\r\n",
                        (unsigned long)i + 1, sej, seq, sseq, deb, fin,
                        (jd < 0 || jf < 0) ? "invalides" : "inversées");
            }
            if (lieu[0] == '3') {
                nbEhpa++;
                if (fe) {
                    int conv = 0;
                    char *p = bconv;
                    /* convention trouvée si une ligne du fichier commence par ce FINESS */
                    while (p && *p) {
                        if (strncmp(p, ehpa, 9) == 0)
                            conv = 1;
                        p = strchr(p, '\n');
                        p = p ? p + 1 : NULL;
                    }
                    fprintf(fe, "%s;%s;%s;%s;%s;%lu\r\n", chemin_trim(sej), seq, sseq, ehpa,
                            conv ? "O" : "N", nbj);
                }
            }
        }
        if (nbBloq == 0)
            fprintf(fb, " => Aucune erreur bloquante\r\n");
        if (nbNonBloq == 0)
            fprintf(fnb, " => Aucune erreur non bloquante\r\n");

        fprintf(fdi, "Différences entre le fichier RPSS et le fichier RAPSS\r\n\r\n"
                     "Lignes RPSS lues : %lu\r\nLignes RAPSS écrites : %lu\r\n => %s\r\n",
                (unsigned long)n, (unsigned long)n, "Aucune différence");

        fprintf(fl, "Génération des RAPSS (moteur de remplacement, sans règles de groupage)\r\n\r\n"
                    "Période : %s - %s\r\nFichier RPSS : %s\r\nFichier RAPSS : %s\r\n"
                    "Conventions EHPA : %s\r\n\r\n"
                    "Lignes RPSS lues : %lu\r\nSéjours : %lu\r\nLignes RAPSS écrites : %lu\r\n"
                    "Lignes EHPA (lieu de domicile 3) : %ld\r\n"
                    "Erreurs bloquantes : %ld\r\nErreurs non bloquantes : %ld\r\n",
                dateDeb ? dateDeb : "", dateFin ? dateFin : "", fEnt, fSor,
                *fConv ? fConv : "aucune", (unsigned long)n, (unsigned long)nbSej,
                (unsigned long)n, nbEhpa, nbBloq, nbNonBloq);
    }

    if (fs) fclose(fs);
    if (fj) fclose(fj);
    if (fd) fclose(fd);
    if (fb) fclose(fb);
    if (fnb) fclose(fnb);
    if (fdi) fclose(fdi);
    if (fl) fclose(fl);
    if (fe) fclose(fe);
    free(ordre);
    free(noseq);
    free(lignes);
    free(lgs);
    free(brpss);
    free(bconv);
    return code;
}
