#!/usr/bin/env bash
# The start: builds what is out of date, starts the content server replacement (stubs/ContentServer)
# on 127.0.0.1:8765 in the background, waits for it to listen, runs the app with the arguments given
# here (--server URL, --host FILE), its standard input being the commands, and stops the server when
# the app exits.
#   app/start.sh                     then type commands, e.g. send VELTATIAManager SendScreenOrientation 0
#   printf 'send VELTATIAManager SendScreenOrientation 0\nwait 3\nshow\n' | app/start.sh
set -euo pipefail
cd "$(dirname "$0")/.."

app=app/bin/Debug/net10.0/VeltaTia.App.dll
server=stubs/ContentServer/bin/Debug/net10.0/ContentServer.dll
port=8765

# Builds a project when its output is missing or older than a source file of the repository
# (quietly: its output is shown only when the build fails).
build() {
  local project=$1 output=$2
  if [[ ! -f "$output" ]] || [[ -n "$(find app src stubs Directory.Build.props \
      \( -path '*/bin' -o -path '*/obj' \) -prune -o \
      \( -name '*.cs' -o -name '*.csproj' -o -name '*.props' -o -name '*.json' \) -newer "$output" -print -quit)" ]]; then
    local out
    if ! out=$(dotnet build "$project" -nologo -v quiet 2>&1); then
      echo "$out" >&2
      exit 1
    fi
  fi
}
build stubs/ContentServer/ContentServer.csproj "$server"
build app/App.csproj "$app"

log=$(mktemp -t contentserver.XXXXXX)
dotnet "$server" --port "$port" >"$log" 2>&1 &
server_pid=$!
trap 'kill "$server_pid" 2>/dev/null || true; wait "$server_pid" 2>/dev/null || true; rm -f "$log"' EXIT

for _ in $(seq 1 300); do
  if grep -q "listening on" "$log"; then
    break
  fi
  if ! kill -0 "$server_pid" 2>/dev/null; then
    echo "the content server did not start:" >&2
    cat "$log" >&2
    exit 1
  fi
  sleep 0.1
done
if ! grep -q "listening on" "$log"; then
  echo "the content server does not answer after 30 s:" >&2
  cat "$log" >&2
  exit 1
fi
grep "listening on" "$log" >&2

status=0
dotnet "$app" "$@" || status=$?
exit "$status"
