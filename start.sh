#!/usr/bin/env bash
# The start: builds, makes the data tables (stubs/TableTool), starts the game server stand-in
# (stubs/GameServer) on 127.0.0.1 and the player (stubs/Player) against it, and stops both at the
# end. Options: --port N (game protocol, 7000), --http N (server list, 7001), --account NAME,
# --role NAME, --script FILE (the user's script, run once the main interface is open; see the
# README); anything else goes to the player (e.g. --until-world 60: stop 60 frames after
# entering the world, --frames 3000, --log info). Without a stop option it runs until Ctrl-C.
set -euo pipefail
here=$PWD
cd "$(dirname "$0")"

port=7000 http=7001 account=player
player_args=()
while [ $# -gt 0 ]; do
    case "$1" in
        --port) port=$2; shift 2 ;;
        --http) http=$2; shift 2 ;;
        --account) account=$2; shift 2 ;;
        --script) player_args+=("$1" "$(cd "$here" && realpath "$2")"); shift 2 ;;
        *) player_args+=("$1"); shift ;;
    esac
done

echo "== build: the game, the table tool, the game server stand-in, the player"
for project in stubs/TableTool/TableTool.csproj stubs/GameServer/GameServer.csproj stubs/Player/Player.csproj; do
    out=$(dotnet build "$project" -v quiet -nologo 2>&1) || { echo "$out"; exit 1; }
done

echo "== data tables: media/Tables -> media/Data"
dotnet stubs/TableTool/bin/Debug/net10.0/TableTool.dll media/Tables media/Data

echo "== game server stand-in on 127.0.0.1:$port (server list on :$http)"
log=$(mktemp)
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$port" --http "$http" > >(tee "$log") 2>&1 &
server=$!
trap 'kill "$server" 2>/dev/null; wait "$server" 2>/dev/null || true; rm -f "$log"' EXIT INT TERM
# The server says when it listens; the player starts then.
for _ in $(seq 300); do
    grep -q "server list on" "$log" && break
    kill -0 "$server" 2>/dev/null || { echo "the game server stand-in stopped"; exit 1; }
    sleep 0.1
done
grep -q "server list on" "$log" || { echo "the game server stand-in is not listening"; exit 1; }

echo "== player"
status=0
dotnet stubs/Player/bin/Debug/net10.0/Player.dll --data . --server-list "http://127.0.0.1:$http/" --account "$account" "${player_args[@]}" || status=$?
echo "== player exited with $status"
exit $status
