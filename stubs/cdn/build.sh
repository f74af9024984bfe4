#!/usr/bin/env bash
# Stand-in for the game's patch CDN: builds stubs/cdn/www/ (served as the web root by a static HTTP server
# on port 80) from the master data in src/Resources/DB. Paths, file names and the zip count are read from
# the game's own constants in src/UpdatePatchManager.cs; the table list from DBManager.LoadAllXml.
set -euo pipefail
root="$(cd "$(dirname "$0")/../.." && pwd)"
upm="$root/src/UpdatePatchManager.cs"
db="$root/src/Resources/DB"
www="$root/stubs/cdn/www"
const() { sed -n "s/.*const [a-z]* $1 *= *\"\{0,1\}\([^\";]*\)\"\{0,1\};.*/\1/p" "$upm"; }
url=$(const UpdateURL)                      # http://<patch host>/<game path>
base="$www/${url#http://*/}$(const DeviceURL)"
live="$base$(const ServicePath)"
bundle=$(grep -rhoE 'BUNDLE_VERSION *= *"[^"]+"' "$root/stubs/Assembly-CSharp-firstpass" | sed 's/.*"\(.*\)"/\1/')
: "${bundle:?no BUNDLE_VERSION found in stubs/Assembly-CSharp-firstpass}"
tables=$(sed -n '/void LoadAllXml/,/CheckCompleteAllLoad()/s/.*LoadXml<[^>]*>("\([^"]*\)".*/\1/p' "$root/src/DBManager.cs")
rm -rf "$www"
mkdir -p "$live/ver1/DB"

# the app version the client carries, no OBB version above the client's, no server stop, no server forced (the
# player's choice holds)
cat > "$live/AppInfo.xml" <<XML
<?xml version="1.0" encoding="utf-8"?>
<AppInfoFiles>
  <AppInfoFile AppVersion="$bundle" ObbVersion="0" ServerStop="0" SpecServer="0" SpecServerOnly="0" />
</AppInfoFiles>
XML

# every table at patch version 1, each a stand-in bundle: the 8 bytes "UnityWeb", then the XML
{
  echo '<?xml version="1.0" encoding="utf-8"?>'
  echo '<PatchFiles>'
  for t in $tables; do
    { printf 'UnityWeb'; cat "$db/$t.xml"; } > "$live/ver1/DB/$t.scab"
    echo "  <PatchFile Version=\"1\" Path=\"DB\" FileName=\"$t\" />"
  done
  echo '</PatchFiles>'
} > "$live/UpdatePatchXml.xml"

# the zips that the first start unpacks into persistentDataPath (the real ones held art bundles): one small
# stand-in bundle each, since Unzip refuses any entry that does not start with "UnityWeb"; the first also
# holds a blank art bundle (the header alone) for each card's pictures, named as ResourceManager names them
tmp=$(mktemp -d)
for i in $(seq 1 "$(sed -n 's/.*const int c_ZipFileCount *= *\([0-9]*\);.*/\1/p' "$upm")"); do
  name=$(const strZipFileName); name=${name/\{0\}/$i}
  { printf 'UnityWeb'; echo "zip $i of the patch CDN stand-in"; } > "$tmp/${name%.zip}.scab"
  (cd "$tmp" && zip -qX "$base/$name" "${name%.zip}.scab")
done
mkdir "$tmp/art"
for id in $(sed -n 's/.*Ch_Image_ID="\([^"]*\)".*/\1/p' "$db/Characters.xml" | sort -u); do
  for kind in CS CO; do printf 'UnityWeb' > "$tmp/art/${id}_$kind"; done
done
name=$(const strZipFileName)
(cd "$tmp/art" && zip -qX "$base/${name/\{0\}/1}" *)

# the full-size card pictures that CDownloadTexture fetches from the card-art host: a blank 1x1 PNG each
cdt="$root/src/CDownloadTexture.cs"
high="$www/$(sed -n 's/.*UpdateURL = "http:\/\/[^/]*\/\([^"]*\)".*/\1/p' "$cdt")$(sed -n 's/.*DeviceURL = "\([^"]*\)".*/\1/p' "$cdt")"
mkdir -p "$high"
for f in "$tmp"/art/*_CS; do
  { printf 'UnityWeb'; echo iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg== | base64 -d; } > "$high/$(basename "$f").scab"
done
rm -rf "$tmp"
echo "CDN built in $www ($(echo $tables | wc -w) tables)"
