#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono (Xvfb for the
# forms). The tests start the stand-in server of stubs/ themselves and stop it at the end.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/Wassapp.Tests/Wassapp.Tests.csproj -c Release -nologo -v q
runner=$(dotnet msbuild tests/Wassapp.Tests/Wassapp.Tests.csproj -getProperty:XunitConsole472Path -p:Configuration=Release)
export MONO_BROWSER_ENGINE=webkit XDG_CONFIG_HOME=$(mktemp -d)
# The runner goes beside the tests: the program finds its emoji pictures beside the executable.
out=tests/Wassapp.Tests/bin/Release/net48
cp "$(dirname "$runner")"/* $out/
xvfb-run -a mono $out/xunit.console.exe $out/Wassapp.Tests.dll -appdomains denied
