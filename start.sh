#!/usr/bin/env bash
# Builds the program, starts the stand-in server of stubs/ unless it is running already, and
# starts the program under Mono (under Xvfb when there is no display).
set -e
cd "$(dirname "$0")"
dotnet build src/Wassapp.csproj -c Release -nologo -v q
exe=src/bin/Release/net48/Wassapp.exe
port=$(grep -A1 '"ChatPort"' $exe.config | grep -o '[0-9][0-9]*')
if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
  python3 stubs/server.py $exe.config stubs/data &
  sleep 1
fi
export MONO_BROWSER_ENGINE=webkit
if [ -n "$DISPLAY" ]; then exec mono $exe; else exec xvfb-run -a mono $exe; fi
