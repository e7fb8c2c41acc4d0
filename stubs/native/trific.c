/*
 * trific.dll : tri de fichiers texte piloté par un fichier de spécification (.ssp).
 *
 * int trific(const char *ssp, unsigned long long *nbLues, unsigned long long *nbFiltrees)
 *
 * Le .ssp est celui qu'écrivent les CreaSsp* (Etapes/Traitement.cs, Tri/Trier.cs) :
 *   INPUTFILE(chemin)                       fichier à trier (jusqu'à 9, mis bout à bout)
 *   OUTPUTFILE(chemin)                      fichier trié
 *   FILETYPE(DELIMITED,"0x00" ,"0x0D,0x0A") la 2e valeur donne la fin d'enregistrement écrite
 *   KEY(String,ASC,0,position,longueur)     clés successives, position comptée à partir de 0
 *   FILTER(DUPLICATES,RECORD)               supprime les lignes identiques à une ligne gardée
 *   FILTER(DUPLICATES,KEYS)                 ne garde que la 1re ligne de chaque clé
 *   LOGFILE(chemin,TRUE)                    ajoute les lignes supprimées à ce fichier
 *
 * Tri stable, octet par octet ; une ligne plus courte que la clé est complétée par des
 * espaces. Les lignes lues peuvent finir par LF ou CRLF.
 * *nbLues reçoit le nombre de lignes lues, *nbFiltrees le nombre de lignes supprimées par
 * le filtre (c'est ce que lisent TriAnoPmsi, Util.NbEnrTtAnoPmsi et ResPafichierErreur).
 *
 * Codes retour (ceux que détaille Tri/Trier.cs) :
 *   0 pas d'erreur, 1 .ssp impossible à ouvrir, 2 .ssp impossible à interpréter,
 *   3 erreur à l'ouverture d'un fichier d'entrée, 4 erreur à l'ouverture du fichier de
 *   sortie, 5 erreur à la création du fichier log, 7 option inconnue dans le .ssp,
 *   8 longueur de clé trop longue (>32k), 10 nombre maximal d'entrées atteint (9).
 */
#include "chemin.h"

#define MAX_CLES 32
#define MAX_ENTREES 9

typedef struct { size_t pos, lg; int desc; } Cle;

static Cle g_cles[MAX_CLES];
static int g_nbCles;
static char **g_lignes;
static size_t *g_lgs;

/* Comparaison d'une clé entre deux lignes, les octets manquants valant un espace */
static int compare_cle(size_t a, size_t b, const Cle *k)
{
    size_t i;
    for (i = 0; i < k->lg; i++) {
        size_t p = k->pos + i;
        unsigned char ca = p < g_lgs[a] ? (unsigned char)g_lignes[a][p] : ' ';
        unsigned char cb = p < g_lgs[b] ? (unsigned char)g_lignes[b][p] : ' ';
        if (ca != cb)
            return k->desc ? (cb - ca) : (ca - cb);
    }
    return 0;
}

static int compare_cles(size_t a, size_t b)
{
    int k, r;
    for (k = 0; k < g_nbCles; k++)
        if ((r = compare_cle(a, b, &g_cles[k])) != 0)
            return r;
    return 0;
}

/* Tri par clés, puis par rang d'origine : le tri est donc stable */
static int tri_cles(const void *x, const void *y)
{
    size_t a = *(const size_t *)x, b = *(const size_t *)y;
    int r = compare_cles(a, b);
    return r ? r : (a < b ? -1 : a > b);
}

/* Tri par contenu complet puis rang d'origine : sert à repérer les doublons parfaits */
static int tri_lignes(const void *x, const void *y)
{
    size_t a = *(const size_t *)x, b = *(const size_t *)y;
    size_t lg = g_lgs[a] < g_lgs[b] ? g_lgs[a] : g_lgs[b];
    int r = memcmp(g_lignes[a], g_lignes[b], lg);
    if (r == 0)
        r = (g_lgs[a] > g_lgs[b]) - (g_lgs[a] < g_lgs[b]);
    return r ? r : (a < b ? -1 : a > b);
}

/* Mot clé sans casse */
static int est(const char *mot, const char *attendu)
{
    return strcasecmp(mot, attendu) == 0;
}

int trific(const char *ssp, unsigned long long *nbLues, unsigned long long *nbFiltrees)
{
    char *spec, **lspec, *entrees[MAX_ENTREES], *sortie = NULL, *log = NULL;
    char *bufs[MAX_ENTREES] = { NULL };
    size_t *lgspec, nspec, i, n = 0, cap = 0, *ordre, *aux;
    int nbEntrees = 0, filtre = 0, k, code = 0; /* filtre : 1 RECORD, 2 KEYS */
    unsigned char fin[16] = { '\r', '\n' };
    size_t lgfin = 2;
    char *supprime;
    FILE *fs, *fl = NULL;
    unsigned long long filtrees = 0;

    if (nbLues)
        *nbLues = 0;
    if (nbFiltrees)
        *nbFiltrees = 0;
    g_nbCles = 0;

    spec = chemin_lit_tout(ssp, NULL);
    if (!spec)
        return 1;
    nspec = chemin_lignes(spec, strlen(spec), &lspec, &lgspec);

    /* Lecture de la spécification */
    for (i = 0; i < nspec && code == 0; i++) {
        char *l = chemin_trim(lspec[i]), *ouv, *fer, *args;
        if (!*l)
            continue;
        ouv = strchr(l, '(');
        fer = strrchr(l, ')');
        if (!ouv || !fer || fer < ouv) {
            code = 2;
            break;
        }
        *ouv = 0;
        *fer = 0;
        args = ouv + 1;
        chemin_trim(l);
        if (est(l, "INPUTFILE")) {
            if (nbEntrees == MAX_ENTREES)
                code = 10;
            else
                entrees[nbEntrees++] = chemin_trim(args);
        } else if (est(l, "OUTPUTFILE")) {
            sortie = chemin_trim(args);
        } else if (est(l, "LOGFILE")) {
            char *v = strrchr(args, ',');
            if (v)
                *v = 0; /* l'option TRUE/FALSE qui suit est sans effet ici */
            log = chemin_trim(args);
        } else if (est(l, "KEY")) {
            char *t[5], *s = args;
            long pos, lg;
            for (k = 0; k < 5; k++) {
                t[k] = s;
                s = strchr(s, ',');
                if (!s && k < 4)
                    break;
                if (s)
                    *s++ = 0;
            }
            if (k < 4 || g_nbCles == MAX_CLES) {
                code = 2;
                break;
            }
            pos = strtol(t[3], NULL, 10);
            lg = strtol(t[4], NULL, 10);
            if (pos < 0 || lg <= 0) {
                code = 2;
                break;
            }
            if (lg > 32767) {
                code = 8;
                break;
            }
            g_cles[g_nbCles].pos = (size_t)pos;
            g_cles[g_nbCles].lg = (size_t)lg;
            g_cles[g_nbCles].desc = est(chemin_trim(t[1]), "DESC");
            g_nbCles++;
        } else if (est(l, "FILTER")) {
            char *v = strchr(args, ',');
            if (!v)
                code = 2;
            else if (est(chemin_trim(v + 1), "RECORD"))
                filtre = 1;
            else if (est(chemin_trim(v + 1), "KEYS"))
                filtre = 2;
            else
                code = 7;
        } else if (est(l, "FILETYPE")) {
            /* 2e valeur entre guillemets : octets de fin d'enregistrement ("0x0D,0x0A") */
            char *q = strchr(args, '"');
            q = q ? strchr(q + 1, '"') : NULL;
            q = q ? strchr(q + 1, '"') : NULL;
            if (q) {
                char *p = q + 1;
                lgfin = 0;
                while (*p && *p != '"' && lgfin < sizeof fin) {
                    char *apres;
                    long v = strtol(p, &apres, 16);
                    if (apres == p)
                        break;
                    fin[lgfin++] = (unsigned char)v;
                    p = apres;
                    while (*p == ',' || *p == ' ')
                        p++;
                }
                if (lgfin == 0) {
                    fin[0] = '\r';
                    fin[1] = '\n';
                    lgfin = 2;
                }
            }
        } else {
            code = 7;
        }
    }
    if (code == 0 && (nbEntrees == 0 || !sortie || !*sortie))
        code = 2;

    /* Lecture des fichiers d'entrée, mis bout à bout */
    for (k = 0; k < nbEntrees && code == 0; k++) {
        size_t taille, m, *lg1;
        char **l1;
        bufs[k] = chemin_lit_tout(entrees[k], &taille);
        if (!bufs[k]) {
            code = 3;
            break;
        }
        m = chemin_lignes(bufs[k], taille, &l1, &lg1);
        if (n + m > cap) {
            cap = n + m;
            g_lignes = realloc(g_lignes, (cap + 1) * sizeof(char *));
            g_lgs = realloc(g_lgs, (cap + 1) * sizeof(size_t));
        }
        if (m) {
            memcpy(g_lignes + n, l1, m * sizeof(char *));
            memcpy(g_lgs + n, lg1, m * sizeof(size_t));
        }
        n += m;
        free(l1);
        free(lg1);
    }
    if (code != 0)
        goto fin;

    /* Tri stable */
    ordre = malloc((n + 1) * sizeof(size_t));
    supprime = calloc(n + 1, 1);
    for (i = 0; i < n; i++)
        ordre[i] = i;
    qsort(ordre, n, sizeof(size_t), tri_cles);

    /* Filtre des doublons */
    if (filtre == 1) {
        aux = malloc((n + 1) * sizeof(size_t));
        memcpy(aux, ordre, n * sizeof(size_t));
        qsort(aux, n, sizeof(size_t), tri_lignes);
        for (i = 1; i < n; i++)
            if (g_lgs[aux[i]] == g_lgs[aux[i - 1]] &&
                memcmp(g_lignes[aux[i]], g_lignes[aux[i - 1]], g_lgs[aux[i]]) == 0)
                supprime[aux[i]] = 1;
        free(aux);
    } else if (filtre == 2) {
        for (i = 1; i < n; i++)
            if (compare_cles(ordre[i], ordre[i - 1]) == 0)
                supprime[ordre[i]] = 1;
    }

    /* Ecriture du fichier trié et du log des lignes supprimées */
    fs = chemin_ouvre(sortie, "wb");
    if (!fs) {
        code = 4;
    } else {
        if (log && *log && !(fl = chemin_ouvre(log, "ab")))
            code = 5;
        for (i = 0; i < n && code == 0; i++) {
            size_t j = ordre[i];
            FILE *f = supprime[j] ? fl : fs;
            if (supprime[j])
                filtrees++;
            if (f) {
                fwrite(g_lignes[j], 1, g_lgs[j], f);
                fwrite(fin, 1, lgfin, f);
            }
        }
        if (fl)
            fclose(fl);
        if (fclose(fs) != 0 && code == 0)
            code = 4;
    }
    free(ordre);
    free(supprime);
    if (code == 0) {
        if (nbLues)
            *nbLues = n;
        if (nbFiltrees)
            *nbFiltrees = filtrees;
    }

fin:
    for (k = 0; k < nbEntrees; k++)
        free(bufs[k]);
    free(g_lignes);
    free(g_lgs);
    g_lignes = NULL;
    g_lgs = NULL;
    free(lspec);
    free(lgspec);
    free(spec);
    return code;
}
