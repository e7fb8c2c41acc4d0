/*
 * placeholders.c : bibliothèques de REMPLACEMENT pour les fichiers de la liste de signature
 * (Traitement.CalculSignature) qu'aucun code ne charge. Chacune est un petit objet partagé
 * qui ne sert qu'à être présent et signé ; build.sh compile ce fichier une fois par nom
 * avec -DPLACEHOLDER=<n> :
 *   1 sortsol.dll   : tient la place de l'ancienne bibliothèque de tri (remplacée par trific)
 *   2 crcmagic.dll  : tient la place d'une bibliothèque de calcul de CRC
 *   3 ZipForge2003.dll : tient la place d'un composant de compression zip
 *   4 Quatevia.Commun.ParametrageRepertoire.dll : tient la place d'une bibliothèque commune
 *                      de paramétrage des répertoires
 */
#if PLACEHOLDER == 1
const char placeholder[] = "sortsol.dll : remplacement, aucune fonction (tri : voir trific.dll)";
#elif PLACEHOLDER == 2
const char placeholder[] = "crcmagic.dll : remplacement, aucune fonction";
#elif PLACEHOLDER == 3
const char placeholder[] = "ZipForge2003.dll : remplacement, aucune fonction";
#elif PLACEHOLDER == 4
const char placeholder[] = "Quatevia.Commun.ParametrageRepertoire.dll : remplacement, aucune fonction";
#else
#error "PLACEHOLDER doit valoir 1, 2, 3 ou 4"
#endif
