#!/usr/bin/env bash
# Starts the stub back end on 127.0.0.1:${PORT:-8089}, points [Web] WebSite at it and runs the program
# (in a virtual display when there is none). The stub server stops with the program.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8089}
dotnet build src/RenreNor.csproj -nologo -v q -clp:ErrorsOnly
dotnet build stubs/server/Server.csproj -nologo -v q -clp:ErrorsOnly
mono stubs/server/bin/Debug/net48/StubServer.exe "$PORT" &
server=$!
trap 'kill $server' EXIT
app=src/bin/Debug/net48
ini=$app/Application.ini
url="http://127.0.0.1:$PORT/hy/"
if [ -f "$ini" ] && grep -q '^WebSite=' "$ini"; then sed -i "s|^WebSite=.*|WebSite=$url|" "$ini"
else printf '[Web]\nWebSite=%s\n' "$url" >> "$ini"; fi
export MONO_IOMAP=all PATH="$PWD/stubs/bin:$PATH"
cd "$app"
if [ -n "${DISPLAY:-}" ]; then mono RenreNor.exe "$@"; else xvfb-run -a -s "-screen 0 1600x900x24" mono RenreNor.exe "$@"; fi
