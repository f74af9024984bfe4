#!/usr/bin/env bash
# Starts, on this machine, what the game talks to: the hosts lines that point its server names here, the
# patch CDN stand-in (a static HTTP server on port 80) and the game server stand-in (port 16230).
# Builds nothing: run `dotnet build Game.sln` first. `bash stubs/services.sh stop` stops them;
# `bash stubs/services.sh cdn` starts the CDN alone (the tests run the game server in their own process).
set -euo pipefail
cd "$(dirname "$0")/.."
run=/tmp/game-stubs-$(pwd | md5sum | cut -c1-8)
mkdir -p "$run"
stop() {
  for p in "$run"/*.pid; do
    [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null || true
    rm -f "$p"
  done
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop
bash stubs/hosts.sh
bash stubs/cdn/build.sh
/usr/bin/python3 -m http.server 80 --bind 127.0.0.1 --directory stubs/cdn/www >"$run/cdn.log" 2>&1 &
echo $! >"$run/cdn.pid"
ports=80
if [ "${1:-}" != cdn ]; then
  dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >"$run/server.log" 2>&1 &
  echo $! >"$run/server.pid"
  ports="80 16230"
fi
for port in $ports; do
  for _ in $(seq 1 100); do
    (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break
    sleep 0.1
  done
done
