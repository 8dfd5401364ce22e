#!/bin/bash
# Run under xvfb-run. Builds Fenvovan and starts it under mono as a user would, with a browser that records its arguments.
cd "$(dirname "$0")/.." && dotnet build -c Release -v q -nologo || exit 1
exe=$PWD/bin/Release/net48/Fenvovan.exe url=$PWD/bin/Release/net48/Fenvovan.url W=$(mktemp -d) pass=0 fail=0
L=$W/local B=$L/Google/Chrome/Application
trap 'rm -rf "$W" "$url"' EXIT
mkdir -p "$B" && printf '#!/bin/sh\necho "$0 $*" > %s/args\n' "$W" > "$B/chrome.exe" && chmod +x "$B/chrome.exe"
fen() { (cd "$W" && MONO_IOMAP=all XDG_DATA_HOME=$L timeout 60 mono "$exe"); }
check() { # name, url the browser must get
  fen; got=$(cat "$W/args" 2>/dev/null); rm -f "$W/args"
  want="$B/chrome.exe --app=$2 --user-data-dir=$L/Fenvovan/Browser --no-first-run --no-default-browser-check --disable-extensions --window-size=1366,860"
  if [ "$got" = "$want" ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL $1: $got"; fi
}
check "default address" https://webapp.example/
printf '  http://localhost:8080/app \n' > "$url"
check "Fenvovan.url" http://localhost:8080/app
for bad in 'https://x"y/' 'ftp://x/'; do
  echo "$bad" > "$url"; check "Fenvovan.url $bad" https://webapp.example/
done
touch "$W/Microsoft\\Edge\\Application\\msedge.exe"
check "browser that can't start" https://webapp.example/
rm "$B/chrome.exe"
if fen & timeout 20 xdotool search --sync --name '^Fenvovan$' >/dev/null && xdotool key Return && wait $!
then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL no browser: no message box"; fi
echo "$pass passed, $fail failed"
[ $fail = 0 ]
