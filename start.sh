#!/usr/bin/env bash
# Starts the server stand-in and the phone stand-in (see README.md); the server stops with the phone.
set -euo pipefail
cd "$(dirname "$0")"
build=$(dotnet build TelneNo.sln -nologo -v q 2>&1) || { echo "$build"; exit 1; }
server_url=${TELNENO_SERVER:-http://127.0.0.1:8077/}
log=$(mktemp)
dotnet stubs/TournamentApi/bin/Debug/net10.0/TournamentApi.dll --urls "${server_url%/}" >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$log"' EXIT
until grep -q listening "$log"; do
    kill -0 $server 2>/dev/null || { cat "$log"; exit 1; }
    sleep 0.2
done
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll
