#!/usr/bin/env bash
# Construit paprica dans out/ : assemblies, bibliothèques natives, stand-in e-POP, données livrées,
# base sys/bd/paprica.mdb créée depuis son schéma, et sys/paprica.cfg avec la signature des 31
# fichiers de l'application (même règle que UtilPOP.ControlIntegrite.CalculVersion : MD5 des
# contenus mis bout à bout dans l'ordre de la liste, en hexadécimal majuscule).
set -euo pipefail
cd "$(dirname "$0")"
OUT="$PWD/out"
VERSION=1.0.0
mkdir -p "$OUT"

dotnet build 003_Quatevia/paprica.csproj -c Release -nologo -v q -p:Version=$VERSION
dotnet build stubs/e-POP/e-POP.csproj -c Release -nologo -v q
bash stubs/native/build.sh "$OUT"

# Données livrées avec le programme
cp -r 003_Quatevia/sys 003_Quatevia/tables 003_Quatevia/doc "$OUT/"
rm -f "$OUT/sys/bd/paprica.mdb"
sqlite3 "$OUT/sys/bd/paprica.mdb" < 003_Quatevia/sys/bd/paprica.sql
if [ ! -f "$OUT/paprica.ini" ]; then
    sed "s|^RepEpop=.*|RepEpop=$OUT/e-POP|" 003_Quatevia/paprica.ini > "$OUT/paprica.ini"
fi

# Signature de l'application, dans l'ordre de Etapes.Traitement.CalculSignature
FICHIERS=(any2csv.dll Quatevia.Commun.ParametrageRepertoire.dll atihutils.dll QuateviaZipNetLib.dll
    ControlIntegrite.dll crcmagic.dll ctrlPAPRICA.dll Etape1Cs.dll etape2.dll GestionArchivePOP.dll
    libCtlRPSS.dll librapss.dll libttficpat.dll paprica.exe sortsol.dll trific.dll ZipForge2003.dll
    sys/paprica.xml sys/fmt/conv_ehpa.fmt sys/fmt/info_rpss.fmt sys/fmt/med_pat.fmt
    sys/fmt/nosej_noseq.fmt sys/fmt/rapss_nosej_sseq.fmt sys/fmt/rpss_ehpa.fmt sys/ssp/r1.skl
    tables/codegeog.tab tables/diagctrl.tab tables/hadghpec.tab tables/reffghad.tab
    tables/transint.tab tables/transstd.tab)
SIGNATURE=$(cd "$OUT" && cat "${FICHIERS[@]}" | md5sum | cut -c1-32 | tr a-f A-F)
cat > "$OUT/sys/paprica.cfg" <<CFG
<?xml version="1.0" encoding="utf-8"?>
<paprica version="PAPRICA $VERSION" signature="$SIGNATURE" />
CFG
echo "paprica construit dans $OUT"
