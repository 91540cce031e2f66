#!/usr/bin/env bash
# Starts the game server stand-in on loopback and the host, which reads one command a line from standard input.
# Settings: GAME_SERVER_PORT (8090), GAME_SERVER_RENAME=1 (real-name mode), PERSISTENT_DATA_PATH (./save).
set -e
cd "$(dirname "$0")"
port=${GAME_SERVER_PORT:-8090}
mkdir -p save
for project in stubs/GameServer/GameServer.csproj example/Host.csproj; do
  dotnet build "$project" -nologo -v q > save/build.log || { cat save/build.log >&2; exit 1; }
done
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$port" > save/server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 100); do
  grep -q listening save/server.log 2>/dev/null && break
  sleep 0.1
done
GAME_SERVER="http://localhost:$port/" dotnet example/bin/Debug/net10.0/Host.dll
