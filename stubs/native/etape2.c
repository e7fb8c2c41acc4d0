/*
 * etape2.dll : REMPLAÇANT SIMPLE de l'étape 2 du chaînage (association des patients aux
 * RPSS). Il n'applique aucune règle de chaînage : il rapproche les deux fichiers triés par
 * n° de séjour et écrit le fichier chaîné dans le format attendu.
 *
 * int etape2(const char *rep, const char *nom)
 *
 * rep : répertoire de l'application, terminé par '\' (AppelDllExternes.AppEtap2) ; les
 *       fichiers sont dans rep/wks (ou directement dans rep s'ils y sont).
 * nom : nom du traitement.
 *
 * Lit  wks/ANO-PMSI.$$$.srt  (Traitement.TriAnoPmsi : n° de séjour en position 22, 20 car.)
 *      wks/SRPSSA.$$$.srt    (Traitement.CreerFichierEtape2_SRPSSA : n° de séjour 0 (20),
 *                             entrée 20 (8), sortie 28 (8), n° de séquence anonyme 36 (5),
 *                             FINESS 41 (9), FINESS géo. 50 (9))
 * Ecrit wks/<nom>.ano : une ligne par enregistrement ANO-PMSI dont le séjour est dans le
 *       RPSS, avec le n° de séjour (position 22, 20 car.) remplacé par le n° de séquence
 *       anonyme du séjour (celui des RAPSS, position 26), complété d'espaces ;
 * ajoute à wks/etape1.log les comptes et à wks/etape1.err les enregistrements non chaînés.
 *
 * Codes retour : 0 OK, 1 ANO-PMSI absent, 2 SRPSSA absent, 3 écriture impossible.
 */
#include "chemin.h"

typedef struct { char sej[21]; char seq[6]; int vu; } Sejour;

static int tri_sej(const void *x, const void *y)
{
    return strcmp(((const Sejour *)x)->sej, ((const Sejour *)y)->sej);
}

/* N° de séjour sans espaces de début ni de fin */
static void cle(char *dst, const char *ligne, size_t lg, size_t pos)
{
    char v[21];
    chemin_champ(v, ligne, lg, pos, 20);
    strcpy(dst, chemin_trim(v));
}

int etape2(const char *rep, const char *nom)
{
    char dir[LG_CHEMIN - 512], c[LG_CHEMIN], *bano, *bsrp, **lano, **lsrp;
    size_t tano, tsrp, nano, nsrp, i, *lgano, *lgsrp, nsej = 0;
    long nbLus = 0, nbChaines = 0, nbSansRpss = 0, nbSansAno = 0;
    Sejour *sej;
    FILE *fo, *flog, *ferr;

    /* Répertoire de travail : rep/wks, sinon rep lui-même */
    snprintf(dir, sizeof dir, "%s/wks", rep);
    snprintf(c, sizeof c, "%s/ANO-PMSI.$$$.srt", dir);
    bano = chemin_lit_tout(c, &tano);
    if (!bano) {
        snprintf(dir, sizeof dir, "%s", rep);
        snprintf(c, sizeof c, "%s/ANO-PMSI.$$$.srt", dir);
        bano = chemin_lit_tout(c, &tano);
    }
    if (!bano)
        return 1;
    snprintf(c, sizeof c, "%s/SRPSSA.$$$.srt", dir);
    bsrp = chemin_lit_tout(c, &tsrp);
    if (!bsrp) {
        free(bano);
        return 2;
    }
    nano = chemin_lignes(bano, tano, &lano, &lgano);
    nsrp = chemin_lignes(bsrp, tsrp, &lsrp, &lgsrp);

    /* Séjours du RPSS, triés pour la recherche */
    sej = calloc(nsrp + 1, sizeof(Sejour));
    for (i = 0; i < nsrp; i++) {
        if (strspn(lsrp[i], " \t") == lgsrp[i])
            continue;
        cle(sej[nsej].sej, lsrp[i], lgsrp[i], 0);
        chemin_champ(sej[nsej].seq, lsrp[i], lgsrp[i], 36, 5);
        nsej++;
    }
    qsort(sej, nsej, sizeof(Sejour), tri_sej);

    snprintf(c, sizeof c, "%s/%s.ano", dir, nom);
    fo = chemin_ouvre(c, "wb");
    snprintf(c, sizeof c, "%s/etape1.log", dir);
    flog = chemin_ouvre(c, "ab");
    snprintf(c, sizeof c, "%s/etape1.err", dir);
    ferr = chemin_ouvre(c, "ab");
    if (!fo || !flog || !ferr) {
        if (fo) fclose(fo);
        if (flog) fclose(flog);
        if (ferr) fclose(ferr);
        free(sej); free(lano); free(lgano); free(lsrp); free(lgsrp); free(bano); free(bsrp);
        return 3;
    }

    fprintf(ferr, " - ENREGISTREMENTS ANO-PMSI SANS SEJOUR DANS LE RPSS\r\n\r\n");
    for (i = 0; i < nano; i++) {
        Sejour k, *s;
        if (strspn(lano[i], " \t") == lgano[i])
            continue;
        nbLus++;
        cle(k.sej, lano[i], lgano[i], 22);
        s = nsej ? bsearch(&k, sej, nsej, sizeof(Sejour), tri_sej) : NULL;
        if (s) {
            char l20[21];
            s->vu = 1;
            nbChaines++;
            snprintf(l20, sizeof l20, "%-20s", s->seq);
            fwrite(lano[i], 1, lgano[i] < 22 ? lgano[i] : 22, fo);
            if (lgano[i] < 22)
                fprintf(fo, "%*s", (int)(22 - lgano[i]), "");
            fputs(l20, fo);
            if (lgano[i] > 42)
                fwrite(lano[i] + 42, 1, lgano[i] - 42, fo);
            fputs("\r\n", fo);
        } else {
            nbSansRpss++;
            fprintf(ferr, "%s\r\n", lano[i]);
        }
    }
    if (nbSansRpss == 0)
        fprintf(ferr, " => Aucun enregistrement\r\n");
    fprintf(ferr, "\r\n - SEJOURS DU RPSS SANS ENREGISTREMENT ANO-PMSI\r\n\r\n");
    for (i = 0; i < nsej; i++)
        if (!sej[i].vu) {
            nbSansAno++;
            fprintf(ferr, "N° de séjour %s (n° de séquence %s)\r\n", sej[i].sej, sej[i].seq);
        }
    if (nbSansAno == 0)
        fprintf(ferr, " => Aucun séjour\r\n");

    fprintf(flog, "Sur un total de %ld enregistrements ANO-PMSI lus et %lu séjours RPSS,\r\n"
                  "%ld enregistrements ont été chaînés, %ld sont sans séjour dans le RPSS,\r\n"
                  "%ld séjours du RPSS sont sans enregistrement ANO-PMSI.\r\n",
            nbLus, (unsigned long)nsej, nbChaines, nbSansRpss, nbSansAno);

    fclose(fo);
    fclose(flog);
    fclose(ferr);
    free(sej); free(lano); free(lgano); free(lsrp); free(lgsrp); free(bano); free(bsrp);
    return 0;
}
