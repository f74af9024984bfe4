#!/usr/bin/env bash
# The start: builds, starts the stand-in services, then runs the player (stubs/Player) with this script's
# standard input as its commands; stops the services when the player ends. Arguments go to the player.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Game.sln -v q -nologo >/dev/null
bash stubs/services.sh
trap 'bash stubs/services.sh stop' EXIT
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$@"
