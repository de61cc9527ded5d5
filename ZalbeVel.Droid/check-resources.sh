#!/usr/bin/env bash
# Compiles the Android head's manifest and resources with Debian's aapt, against the framework
# resources of Debian's android-framework-res (or the android.jar named by ANDROID_JAR).
set -euo pipefail
cd "$(dirname "$0")"

jar="${ANDROID_JAR:-/usr/share/android-framework-res/framework-res.apk}"
if ! command -v aapt >/dev/null || [ ! -f "$jar" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq aapt android-framework-res >/dev/null
fi
[ -f "$jar" ] || { echo "check-resources: no android.jar or framework-res.apk: $jar" >&2; exit 1; }

tmp="$(mktemp -d)"
trap 'rm -rf "$tmp"' EXIT

# Like the Xamarin.Android build, resource file names are lowercased (SplashScreen.xml -> splashscreen.xml).
for f in Resources/*/*; do
    dir="$tmp/res/$(basename "$(dirname "$f")")"
    mkdir -p "$dir"
    cp "$f" "$dir/$(basename "$f" | tr 'A-Z' 'a-z')"
done

mkdir -p "$tmp/gen"
aapt package -f -M Properties/AndroidManifest.xml -S "$tmp/res" -I "$jar" -J "$tmp/gen"

r="$(find "$tmp/gen" -name R.java)"
for name in 'layout splashscreen' 'style AppTheme_Splash' 'drawable ic_launcher' 'drawable red_border' 'xml provider_paths'; do
    set -- $name
    grep -q "int $2=" "$r" || { echo "check-resources: $1/$2 missing from R.java" >&2; exit 1; }
done
echo "check-resources: manifest and resources compiled ($(grep -c 'public static final int' "$r") ids)"
