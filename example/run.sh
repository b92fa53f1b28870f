#!/usr/bin/env bash
# Starts the game server stand-in on a loopback port, runs the example against it, then stops the server.
set -e
cd "$(dirname "$0")/.."
port=${PORT:-5123}
dotnet build Game.sln -v q -nologo >/dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$port" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
GH_SERVER_URL="http://127.0.0.1:$port/" dotnet example/bin/Debug/net10.0/Example.dll
