/*
 * chemin.h : outils communs aux bibliothèques natives (trific, any2csv, librapss, etape2).
 *
 * Le code C# construit des chemins Windows ("…/out\wks\fich1.ssp") et nomme parfois un
 * même fichier avec une autre casse ("ANOHOSP1.SRT" / "anohosp1.srt"). Le code managé
 * tourne sous MONO_IOMAP=all, mais le code natif reçoit la chaîne brute : on remplace
 * donc chaque '\' par '/', on fusionne les séparateurs doublés, et chaque élément du
 * chemin qui n'existe pas tel quel est cherché sans tenir compte de la casse dans son
 * répertoire. Les fichiers sont lus et écrits octet pour octet (Latin-1 sous Windows).
 */
#ifndef CHEMIN_H
#define CHEMIN_H

#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define LG_CHEMIN 4096

/* Normalise puis résout sans casse chaque élément existant de src dans dst. */
static inline void chemin_resout(char *dst, const char *src)
{
    char norm[LG_CHEMIN];
    size_t n = 0;
    const char *p;
    char *debut, *fin;
    struct stat st;

    for (p = src; *p && n < LG_CHEMIN - 1; p++) {
        char c = (*p == '\\') ? '/' : *p;
        if (c == '/' && n > 0 && norm[n - 1] == '/')
            continue;
        norm[n++] = c;
    }
    norm[n] = 0;

    /* Reconstruction élément par élément */
    strcpy(dst, norm[0] == '/' ? "/" : "");
    debut = norm + (norm[0] == '/');
    while (*debut) {
        size_t lg = strlen(dst);
        fin = strchr(debut, '/');
        if (fin)
            *fin = 0;
        snprintf(dst + lg, LG_CHEMIN - lg, "%s", debut);
        if (*debut && stat(dst, &st) != 0) {
            /* Pas trouvé tel quel : recherche sans casse dans le répertoire parent */
            DIR *d;
            struct dirent *e;
            dst[lg] = 0;
            d = opendir(lg ? dst : ".");
            snprintf(dst + lg, LG_CHEMIN - lg, "%s", debut);
            if (d) {
                while ((e = readdir(d)) != NULL) {
                    if (strcasecmp(e->d_name, debut) == 0) {
                        snprintf(dst + lg, LG_CHEMIN - lg, "%s", e->d_name);
                        break;
                    }
                }
                closedir(d);
            }
        }
        if (!fin)
            break;
        strncat(dst, "/", LG_CHEMIN - strlen(dst) - 1);
        debut = fin + 1;
    }
}

/* Ouvre un fichier désigné par un chemin brut venu du C#. */
static inline FILE *chemin_ouvre(const char *brut, const char *mode)
{
    char c[LG_CHEMIN];
    if (!brut || !*brut)
        return NULL;
    chemin_resout(c, brut);
    return fopen(c, mode);
}

/* Lit tout un fichier en mémoire (terminé par un 0) ; NULL si absent. */
static inline char *chemin_lit_tout(const char *brut, size_t *taille)
{
    FILE *f = chemin_ouvre(brut, "rb");
    char *buf = NULL;
    size_t lg = 0, cap = 0, lu;
    if (!f)
        return NULL;
    do {
        if (cap - lg < 65536) {
            cap = cap ? cap * 2 : 131072;
            buf = realloc(buf, cap + 1);
        }
        lu = fread(buf + lg, 1, cap - lg, f);
        lg += lu;
    } while (lu > 0);
    fclose(f);
    /* Un BOM UTF-8 éventuel (écrit par le code managé) est ignoré */
    if (lg >= 3 && (unsigned char)buf[0] == 0xEF && (unsigned char)buf[1] == 0xBB &&
        (unsigned char)buf[2] == 0xBF) {
        memmove(buf, buf + 3, lg - 3);
        lg -= 3;
    }
    buf[lg] = 0;
    if (taille)
        *taille = lg;
    return buf;
}

/*
 * Découpe un tampon en lignes (fin LF ou CRLF, les fins sont retirées, le tampon est
 * modifié). Renvoie le tableau des débuts de ligne et leurs longueurs.
 */
static inline size_t chemin_lignes(char *buf, size_t taille, char ***lignes, size_t **lgs)
{
    size_t n = 0, cap = 0, i = 0;
    *lignes = NULL;
    *lgs = NULL;
    while (i < taille) {
        char *nl = memchr(buf + i, '\n', taille - i);
        size_t fin = nl ? (size_t)(nl - buf) : taille;
        size_t lg = fin - i;
        if (lg > 0 && buf[i + lg - 1] == '\r')
            lg--;
        if (n == cap) {
            cap = cap ? cap * 2 : 1024;
            *lignes = realloc(*lignes, cap * sizeof(char *));
            *lgs = realloc(*lgs, cap * sizeof(size_t));
        }
        buf[i + lg] = 0;
        (*lignes)[n] = buf + i;
        (*lgs)[n] = lg;
        n++;
        i = fin + 1;
    }
    return n;
}

/* Copie le champ [pos, pos+lg) d'une ligne, complété par des espaces si la ligne est courte. */
static inline void chemin_champ(char *dst, const char *ligne, size_t lgligne, size_t pos, size_t lg)
{
    size_t i;
    for (i = 0; i < lg; i++)
        dst[i] = (pos + i < lgligne) ? ligne[pos + i] : ' ';
    dst[lg] = 0;
}

/* Retire les espaces de début et de fin (sur place). */
static inline char *chemin_trim(char *s)
{
    size_t lg;
    while (*s == ' ' || *s == '\t')
        s++;
    lg = strlen(s);
    while (lg > 0 && (s[lg - 1] == ' ' || s[lg - 1] == '\t' || s[lg - 1] == '\r'))
        s[--lg] = 0;
    return s;
}

#endif
