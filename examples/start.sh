#!/bin/bash
# Starts the program: builds the solution, starts the stand-in bank server (stubs/BankServer) on 127.0.0.1:${PORT:-5055}
# in the background, runs the example (examples/Start: the Android host's part of a start) with SELVAVAN_API_ROOT
# pointing at the server, then stops the server.
set -euo pipefail
cd "$(dirname "$0")/.."
port="${PORT:-5055}"
dotnet build SelvaVan.sln -nologo -v q -clp:ErrorsOnly
dotnet stubs/BankServer/bin/Debug/net10.0/BankServer.dll --urls "http://127.0.0.1:$port" &
server=$!
trap 'kill "$server" 2>/dev/null; wait "$server" 2>/dev/null || true' EXIT
for _ in $(seq 150); do
	kill -0 "$server" 2>/dev/null || { echo "start.sh: the bank server did not start" >&2; exit 1; }
	(echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
	sleep 0.1
done
SELVAVAN_API_ROOT="http://127.0.0.1:$port/mobile_v2/api/" dotnet examples/Start/bin/Debug/net10.0/SelvaVan.Start.dll
