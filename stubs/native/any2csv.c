/*
 * any2csv.dll : conversion d'un fichier à positions fixes en fichier délimité par ';'.
 *
 * int any2csv   (const char *ficEnt, const char *nomSortie, const char *repSortie, const char *ficFmt)
 * int any2csvcpt(même arguments) : idem, avec en 1re colonne le compteur d'enregistrements
 *                                  CPTENR (1, 2, 3...).
 *
 * Le fichier écrit est repSortie + nomSortie (repSortie finit ou non par un séparateur).
 * Chaque ligne non vide de ficEnt donne une ligne : les champs décrits par le .fmt, dans
 * son ordre, débarrassés de leurs espaces de début et de fin (un champ vide sera lu NULL).
 * La section [nomSortie] de repSortie/schema.ini est ajoutée ou remplacée (convention du
 * pilote texte Jet : ColNameHeader=False, Format=Delimited(;), ColN=NOM Type), les autres
 * sections sont gardées.
 *
 * Syntaxe des fichiers .fmt de sys/fmt : une ligne par champ
 *     NOM  DEBUT  LONGUEUR  [TYPE]
 * DEBUT compté à partir de 1, TYPE du schema.ini (Text par défaut) ; '#' commence un
 * commentaire, les lignes vides sont ignorées.
 *
 * Codes retour : 0 OK, 1 fichier d'entrée absent, 2 .fmt absent, 3 .fmt invalide,
 * 4 fichier de sortie impossible à écrire, 5 schema.ini impossible à écrire.
 */
#include "chemin.h"

#define MAX_CHAMPS 256

typedef struct { char nom[64], type[32]; size_t debut, lg; } Champ;

/* Lecture du .fmt ; renvoie le nombre de champs, -1 si absent, -2 si invalide */
static int lit_fmt(const char *ficFmt, Champ *ch)
{
    size_t taille, n, i, *lgs;
    char *buf = chemin_lit_tout(ficFmt, &taille), **l;
    int nb = 0;
    if (!buf)
        return -1;
    n = chemin_lignes(buf, taille, &l, &lgs);
    for (i = 0; i < n && nb >= 0; i++) {
        char *diese = strchr(l[i], '#'), nom[64], type[32] = "Text";
        long debut, lg;
        int lus;
        if (diese)
            *diese = 0;
        if (!*chemin_trim(l[i]))
            continue;
        lus = sscanf(l[i], "%63s %ld %ld %31s", nom, &debut, &lg, type);
        if (lus < 3 || debut < 1 || lg < 1 || nb == MAX_CHAMPS) {
            nb = -2;
            break;
        }
        strcpy(ch[nb].nom, nom);
        strcpy(ch[nb].type, type);
        ch[nb].debut = (size_t)debut - 1;
        ch[nb].lg = (size_t)lg;
        nb++;
    }
    free(l);
    free(lgs);
    free(buf);
    return nb == 0 ? -2 : nb;
}

/* Ajoute ou remplace la section [nomSortie] dans repSortie/schema.ini */
static int ecrit_schema(const char *repSortie, const char *nomSortie, const Champ *ch, int nb, int cpt)
{
    char chemin[LG_CHEMIN];
    size_t taille = 0, n = 0, i, *lgs = NULL;
    char *ancien, **l = NULL;
    int garde = 1, c, col = 1;
    FILE *f;

    snprintf(chemin, sizeof chemin, "%s/schema.ini", repSortie);
    ancien = chemin_lit_tout(chemin, &taille);
    if (ancien)
        n = chemin_lignes(ancien, taille, &l, &lgs);
    f = chemin_ouvre(chemin, "wb");
    if (!f) {
        free(ancien);
        free(l);
        free(lgs);
        return 5;
    }
    /* Recopie des autres sections */
    for (i = 0; i < n; i++) {
        char *t = l[i];
        while (*t == ' ')
            t++;
        if (*t == '[') {
            char *fer = strchr(t, ']');
            garde = !(fer && (size_t)(fer - t - 1) == strlen(nomSortie) &&
                      strncasecmp(t + 1, nomSortie, strlen(nomSortie)) == 0);
        }
        if (garde)
            fprintf(f, "%s\r\n", l[i]);
    }
    fprintf(f, "[%s]\r\nColNameHeader=False\r\nFormat=Delimited(;)\r\nMaxScanRows=0\r\n"
               "CharacterSet=ANSI\r\n", nomSortie);
    if (cpt)
        fprintf(f, "Col%d=CPTENR Text\r\n", col++);
    for (c = 0; c < nb; c++)
        fprintf(f, "Col%d=%s %s\r\n", col++, ch[c].nom, ch[c].type);
    free(ancien);
    free(l);
    free(lgs);
    return fclose(f) == 0 ? 0 : 5;
}

static int convertit(const char *ficEnt, const char *nomSortie, const char *repSortie,
                     const char *ficFmt, int cpt)
{
    Champ ch[MAX_CHAMPS];
    char chemin[LG_CHEMIN], *buf, **l, *val;
    size_t taille, n, i, *lgs, maxlg = 1;
    long compteur = 0;
    int nb, c, code = 0;
    FILE *f;

    buf = chemin_lit_tout(ficEnt, &taille);
    if (!buf)
        return 1;
    nb = lit_fmt(ficFmt, ch);
    if (nb < 0) {
        free(buf);
        return nb == -1 ? 2 : 3;
    }
    for (c = 0; c < nb; c++)
        if (ch[c].lg + 1 > maxlg)
            maxlg = ch[c].lg + 1;
    val = malloc(maxlg);

    snprintf(chemin, sizeof chemin, "%s/%s", repSortie, nomSortie);
    f = chemin_ouvre(chemin, "wb");
    if (!f) {
        free(buf);
        free(val);
        return 4;
    }
    n = chemin_lignes(buf, taille, &l, &lgs);
    for (i = 0; i < n; i++) {
        if (strspn(l[i], " \t") == lgs[i])
            continue; /* ligne blanche : pas d'enregistrement */
        if (cpt)
            fprintf(f, "%ld;", ++compteur);
        for (c = 0; c < nb; c++) {
            char *v;
            chemin_champ(val, l[i], lgs[i], ch[c].debut, ch[c].lg);
            v = chemin_trim(val);
            /* Un champ contenant le séparateur ou un guillemet est mis entre guillemets */
            if (strpbrk(v, ";\"")) {
                fputc('"', f);
                for (; *v; v++) {
                    if (*v == '"')
                        fputc('"', f);
                    fputc(*v, f);
                }
                fputc('"', f);
            } else {
                fputs(v, f);
            }
            if (c < nb - 1)
                fputc(';', f);
        }
        fputs("\r\n", f);
    }
    if (fclose(f) != 0)
        code = 4;
    free(l);
    free(lgs);
    free(buf);
    free(val);
    return code ? code : ecrit_schema(repSortie, nomSortie, ch, nb, cpt);
}

int any2csv(const char *ficEnt, const char *nomSortie, const char *repSortie, const char *ficFmt)
{
    return convertit(ficEnt, nomSortie, repSortie, ficFmt, 0);
}

int any2csvcpt(const char *ficEnt, const char *nomSortie, const char *repSortie, const char *ficFmt)
{
    return convertit(ficEnt, nomSortie, repSortie, ficFmt, 1);
}
