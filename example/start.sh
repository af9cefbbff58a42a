#!/usr/bin/env bash
# Starts the game: the company-server stand-in answers on 127.0.0.1 through http_proxy, and the
# game takes a player's commands on standard input. Usage: bash example/start.sh [PERSISTENT_FOLDER]
# (default ~/.wordgame). The engine's log goes to PERSISTENT_FOLDER/log.txt.
here=$(cd "$(dirname "$0")" && pwd)
folder=${1:-$HOME/.wordgame}
mkdir -p "$folder"
port=${WORDGAME_SERVER_PORT:-8765}
http_proxy=http://127.0.0.1:$port exec mono "$here/bin/Debug/net48/Example.exe" "$folder" 2>>"$folder/log.txt"
