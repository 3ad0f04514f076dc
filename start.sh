#!/usr/bin/env bash
# Builds, starts the XPRO replacement on a free loopback port, runs the app pointed at it with
# player commands from standard input, and stops the server when the app ends.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$here/App" -v q -nologo >&2
dotnet build "$here/stubs/XproServer" -v q -nologo >&2
port=$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1",0)); print(s.getsockname()[1]); s.close()')
log=$(mktemp)
dotnet "$here/stubs/XproServer/bin/Debug/net10.0/XproServer.dll" "$port" > >(tee "$log" >&2) &
server=$!
trap 'kill $server 2>/dev/null || true; rm -f "$log"' EXIT
# Waits for the server's own "serving" line; connecting while it starts can break its listener.
for _ in $(seq 1 300); do
  grep -q "serving" "$log" && break
  sleep 0.1
done
export PERSISTENT_DATA_PATH="${PERSISTENT_DATA_PATH:-$PWD/PersistentData}"
dotnet "$here/App/bin/Debug/net10.0/App.dll" "http://127.0.0.1:$port/XPRO/"
