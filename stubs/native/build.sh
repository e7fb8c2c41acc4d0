#!/bin/bash
# Compile les bibliothèques natives de remplacement (voir GUIDE §3) dans OUTDIR, sous les
# noms exacts des DllImport : un objet ELF nommé trific.dll se charge sous Mono.
#   bash stubs/native/build.sh OUTDIR
set -euo pipefail
out="${1:?usage : build.sh OUTDIR}"
src="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$out"
cc="${CC:-gcc}"
opts=(-shared -fPIC -O2 -Wall)

for nom in trific any2csv librapss etape2; do
    "$cc" "${opts[@]}" -o "$out/$nom.dll" "$src/$nom.c"
done

# Fichiers de la liste de signature qu'aucun code ne charge
i=1
for nom in sortsol crcmagic ZipForge2003 Quatevia.Commun.ParametrageRepertoire; do
    "$cc" "${opts[@]}" -DPLACEHOLDER=$i -o "$out/$nom.dll" "$src/placeholders.c"
    i=$((i + 1))
done
