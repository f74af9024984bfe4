#!/usr/bin/env bash
# The start: builds, starts the stand-in services unless they are running already (`bash stubs/services.sh`),
# then runs the player (stubs/Player) with this script's standard input as its commands; stops the services
# that it started when the player ends. Arguments go to the player.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Game.sln -v q -nologo >/dev/null
if ! (exec 3<>/dev/tcp/127.0.0.1/16230) 2>/dev/null; then
  bash stubs/services.sh
  trap 'bash stubs/services.sh stop' EXIT
fi
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
