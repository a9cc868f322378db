#!/usr/bin/env bash
# Starts the ApiServer stand-in and the app on the PhoneHost stand-in together.
#   ./run.sh               the app talks to the ApiServer (127.0.0.1:5080, as EkinetSetting.ini says)
#   ./run.sh --no-server   the app alone: its communication error dialog appears (or it talks to
#                          an ApiServer left running by ./run.sh --server in another terminal)
#   ./run.sh --server      the ApiServer alone, in the foreground: the app can then be restarted
#                          without losing what the server keeps in memory (settings, bookings)
# The PhoneHost prints the page on top and reads: show | tap N|name|text | type N TEXT | back | tab N | quit
# The phone keeps its data (preferences, files, local DB) in $PHONEHOST_DATA (default ~/.local/share/PhoneHost).
set -euo pipefail
cd "$(dirname "$0")"

if [ "${1:-}" = "--server" ]; then
  dotnet build stubs/ApiServer/ApiServer.csproj -v q -nologo -clp:NoSummary
  exec dotnet "$(dotnet msbuild stubs/ApiServer/ApiServer.csproj -getProperty:TargetPath)" --port 5080
fi

dotnet build stubs/PhoneHost/PhoneHost.csproj -v q -nologo -clp:NoSummary
phone=$(dotnet msbuild stubs/PhoneHost/PhoneHost.csproj -getProperty:TargetPath)

server_pid=
if [ "${1:-}" != "--no-server" ]; then
  dotnet build stubs/ApiServer/ApiServer.csproj -v q -nologo -clp:NoSummary
  server=$(dotnet msbuild stubs/ApiServer/ApiServer.csproj -getProperty:TargetPath)
  log="${TMPDIR:-/tmp}/apiserver-$$.log"
  dotnet "$server" --port 5080 > "$log" 2>&1 &
  server_pid=$!
  trap 'kill "$server_pid" 2>/dev/null || true' EXIT
  # wait until the server listens (or gives up, e.g. when port 5080 is taken)
  until grep -q "listening" "$log" 2>/dev/null; do
    if ! kill -0 "$server_pid" 2>/dev/null; then
      echo "ApiServer did not start:"; grep -m1 -i "exception" "$log" || tail -5 "$log"
      exit 1
    fi
    sleep 0.2
  done
  echo "ApiServer on 127.0.0.1:5080 (log: $log)"
fi

dotnet "$phone"
