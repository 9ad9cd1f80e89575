#!/usr/bin/env bash
# The start: builds, starts the game server stand-in on 127.0.0.1 (ports 5000 and 8080, as scene 1 says),
# runs play with this script's arguments and stops the server when play ends. SA_PORT and SA_HTTP choose other ports,
# SA_HOME another folder for the saved data (PlayerPrefs, photos, the server's records).
set -euo pipefail
cd "$(dirname "$0")/.."
home="${SA_HOME:-$HOME/.slidingangel}"
port="${SA_PORT:-5000}"; http="${SA_HTTP:-8080}"
mkdir -p "$home"
dotnet build -nologo -v q play/Play.csproj > "$home/build.log" 2>&1 || { cat "$home/build.log"; exit 1; }
dotnet build -nologo -v q stubs/GameServer/GameServer.csproj >> "$home/build.log" 2>&1 || { cat "$home/build.log"; exit 1; }
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$port" --http "$http" --data "$home/server" > "$home/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do grep -q "GameServer on" "$home/server.log" && break; sleep 0.1; done
dotnet play/bin/Debug/net10.0/play.dll --set "CSSocketClient.m_Port=$port" \
	--set "CSDataBaseScript.m_ServerUrl=\"http://127.0.0.1:$http\"" \
	--prefs "$home/PlayerPrefs.json" --persistent "$home" --gallery "$home/Gallery" "$@"
