#!/bin/sh
# Checks the Droid's Android resources with Debian's aapt (packages aapt and android-framework-res) and
# checks that the Resource designer pieces in src/ agree with the ids aapt gives:
#  - aapt must accept Properties/AndroidManifest.xml and Resources/ against the framework;
#  - every id aapt gives (R.txt) must stand, with the same value, as a constant in a Resource piece
#    (names of file resources may differ in case, as Xamarin keeps the file name's case);
#  - every constant of the generated piece src/Resource.aapt.designer.cs must be what aapt gives;
#  - the Styleable arrays aapt makes must equal those Resource.Styleable.designer.cs assigns.
# Run from anywhere (CI runs it from the repo root); needs no network. FRAMEWORK_RES may name another framework-res.apk.
set -eu
cd "$(dirname "$0")"
FRAMEWORK_RES="${FRAMEWORK_RES:-$(dpkg -L android-framework-res | grep '/framework-res\.apk$' | head -n 1)}"
tmp="$(mktemp -d)"
trap 'rm -rf "$tmp"' EXIT

if ! aapt package -f -m -J "$tmp" --output-text-symbols "$tmp" \
	-M Properties/AndroidManifest.xml -S Resources -I "$FRAMEWORK_RES"; then
	echo "check-resources: aapt rejected the resources" >&2
	exit 1
fi

# R.txt -> "type name value" (ids as 0x%08x, styleable indexes as decimals); arrays -> "name v1,v2,..."
awk '$1 == "int" { v = $4; if ($2 != "styleable") v = tolower(v); print $2, $3, v }' "$tmp/R.txt" > "$tmp/r.txt"
awk '$1 == "int[]" { s = ""; for (i = 5; i < NF; i++) { x = $i; sub(/,$/, "", x); s = s (s == "" ? "" : ",") tolower(x) } print $3, s }' \
	"$tmp/R.txt" > "$tmp/rarrays.txt"

# Resource pieces -> "type name value piece"
for f in src/Resource*.[dD]esigner.cs; do
	tr -d '\r' < "$f" | awk -v piece="$(basename "$f")" '
		BEGIN {
			t["Attribute"] = "attr"; t["Boolean"] = "bool"; t["Color"] = "color"; t["Dimension"] = "dimen"
			t["Drawable"] = "drawable"; t["Font"] = "font"; t["Id"] = "id"; t["Integer"] = "integer"
			t["Interpolator"] = "interpolator"; t["Layout"] = "layout"; t["Menu"] = "menu"; t["Mipmap"] = "mipmap"
			t["String"] = "string"; t["Style"] = "style"; t["Styleable"] = "styleable"; t["Animation"] = "anim"
			t["Array"] = "array"; t["Xml"] = "xml"; t["Raw"] = "raw"; t["Animator"] = "animator"
		}
		/public (partial )?class [A-Za-z]+/ { for (i = 1; i <= NF; i++) if ($i == "class") cls = $(i + 1); next }
		/public const int / {
			name = $4; sub(/^@/, "", name); v = $6; sub(/;$/, "", v)
			if (cls != "Styleable") v = sprintf("0x%08x", v + 0)
			print (cls in t ? t[cls] : cls), name, v, piece
		}'
done > "$tmp/cs.txt"

# Resource.Styleable.designer.cs Styleable arrays -> "name v1,v2,..."
tr -d '\r' < src/Resource.Styleable.designer.cs | awk '
	/= new int\[\]/ { name = $1; s = ""; inarr = 1; sub(/.*\{/, ""); }
	inarr {
		line = $0; gsub(/[{};[:space:]]/, "", line); n = split(line, p, ",")
		for (i = 1; i <= n; i++) if (p[i] != "") s = s (s == "" ? "" : ",") sprintf("0x%08x", p[i] + 0)
		if ($0 ~ /\}/) { print name, s; inarr = 0 }
	}' > "$tmp/csarrays.txt"

awk -v tmp="$tmp" '
	FILENAME == tmp "/cs.txt" {
		cs[$1 " " $2] = $3; lc[$1 " " tolower($2)] = $3
		if ($4 == "Resource.aapt.designer.cs") gen[$1 " " $2] = $3
		next
	}
	FILENAME == tmp "/r.txt" { r[$1 " " $2] = $3; rl[$1 " " tolower($2)] = $3; next }
	FILENAME == tmp "/csarrays.txt" { csa[$1] = $2; next }
	FILENAME == tmp "/rarrays.txt" {
		if (!($1 in csa)) { print "missing Styleable array " $1 " (aapt: " $2 ")"; bad++ }
		else if (csa[$1] != $2) { print "Styleable array " $1 ": Resource.Styleable has " csa[$1] ", aapt gives " $2; bad++ }
		next
	}
	END {
		file["drawable"] = file["mipmap"] = file["layout"] = file["menu"] = file["font"] = 1
		for (k in r) {
			split(k, p, " ")
			v = (k in cs) ? cs[k] : ((p[1] in file) && (k in lc)) ? lc[k] : ""
			if (v == "") { print "no Resource constant for " k " (aapt gives " r[k] ")"; bad++ }
			else if (v != r[k]) { print "Resource constant " k " is " v ", aapt gives " r[k]; bad++ }
		}
		for (k in gen) {
			split(k, p, " ")
			v = (k in r) ? r[k] : ((p[1] in file) && ((p[1] " " tolower(p[2])) in rl)) ? rl[p[1] " " tolower(p[2])] : ""
			if (v == "" && p[1] == "styleable") {
				alt = p[2]; sub(/_/, "_android_", alt); if (("styleable " alt) in r) v = r["styleable " alt]
			}
			if (v == "") { print "Resource.aapt.designer.cs: " k " is not a resource aapt gives"; bad++ }
			else if (v != gen[k]) { print "Resource.aapt.designer.cs: " k " is " gen[k] ", aapt gives " v; bad++ }
		}
		if (bad) { print "check-resources: " bad " difference(s) between the Resource pieces and aapt" > "/dev/stderr"; exit 1 }
		print "check-resources: aapt accepts the resources; the Resource pieces match its ids"
	}' "$tmp/cs.txt" "$tmp/r.txt" "$tmp/csarrays.txt" "$tmp/rarrays.txt"
