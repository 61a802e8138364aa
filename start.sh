#!/usr/bin/env bash
# The start: builds, makes the data tables (stubs/TableTool), starts the game server stand-in
# (stubs/GameServer) on 127.0.0.1 and the player (stubs/Player) against it, and stops both at the
# end. Options: --port N (game protocol, 7000), --http N (server list, gift codes and game events, 7001), --account NAME,
# --role NAME, --script FILE (the user's script, run once the main interface is open; see the
# README), --also ACCOUNT FILE (repeatable: another player on the same server, logging in as
# ACCOUNT, its role named ACCOUNT, running FILE; its lines start "[Player ACCOUNT]"); --fast,
# --fps N and --log LEVEL go to every player; --world FILE seeds the server stand-in from FILE instead
# of stubs/GameServer/world.txt; anything else goes to the player (e.g. --until-world 60: stop 60 frames after
# entering the world, --frames 3000, --log info). Without a stop option it runs until Ctrl-C.
set -euo pipefail
here=$PWD
cd "$(dirname "$0")"

port=7000 http=7001 account=player
player_args=() common=() also=() server_args=()
while [ $# -gt 0 ]; do
    case "$1" in
        --port) port=$2; shift 2 ;;
        --http) http=$2; shift 2 ;;
        --account) account=$2; shift 2 ;;
        --script) player_args+=("$1" "$(cd "$here" && realpath "$2")"); shift 2 ;;
        --world) server_args+=(--world "$(cd "$here" && realpath "$2")"); shift 2 ;;
        --also) also+=("$2" "$(cd "$here" && realpath "$3")"); shift 3 ;;
        --fast) common+=("$1"); shift ;;
        --fps|--log) common+=("$1" "$2"); shift 2 ;;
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
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$port" --http "$http" "${server_args[@]}" > >(tee "$log") 2>&1 &
server=$!
others=()
stop_all() {
    for pid in "${others[@]}" "$server"; do kill "$pid" 2>/dev/null || true; done
    for pid in "${others[@]}" "$server"; do wait "$pid" 2>/dev/null || true; done
    rm -f "$log"
}
trap stop_all EXIT INT TERM
# The server says when it listens; the player starts then.
for _ in $(seq 300); do
    grep -q "server list on" "$log" && break
    kill -0 "$server" 2>/dev/null || { echo "the game server stand-in stopped"; exit 1; }
    sleep 0.1
done
grep -q "server list on" "$log" || { echo "the game server stand-in is not listening"; exit 1; }

player=(dotnet stubs/Player/bin/Debug/net10.0/Player.dll --data . --server-list "http://127.0.0.1:$http/" --gift-code "http://127.0.0.1:$http/giftcode/" --game-event "http://127.0.0.1:$http/event/" "${common[@]}")
for ((i = 0; i < ${#also[@]}; i += 2)); do
    name=${also[i]}
    echo "== player $name"
    "${player[@]}" --account "$name" --role "$name" --script "${also[i+1]}" --also > >(sed -u "s/^\[Player\] /[Player $name] /; t; s/^/[Player $name] /") 2>&1 &
    others+=($!)
done

echo "== player"
status=0
"${player[@]}" --account "$account" "${player_args[@]}" || status=$?
echo "== player exited with $status"
# The other players: one whose script already stopped with an error fails the run; the rest are stopped.
for pid in "${others[@]}"; do
    case "$(ps -o stat= -p "$pid")" in ""|Z*) wait "$pid" || status=1 ;; esac
done
exit $status
