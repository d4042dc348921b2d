#!/usr/bin/env bash
# ./run.sh       builds, then starts the OmniScript stand-in (stubs/) and the example program against it.
# ./run.sh test  builds, then runs the tests.
# Both run inside a private network namespace where the multicast group stays on loopback,
# under a new Xvfb when DISPLAY is unset.
set -e
cd "$(dirname "$0")"
if [ "$1" != --inside ]; then
    if [ "$1" = test ]; then
        dotnet build -nologo -v q tests
    else
        dotnet build -nologo -v q src/ExampleApp && dotnet build -nologo -v q stubs
    fi
    [ -n "$DISPLAY" ] || exec xvfb-run -a -s "-screen 0 1024x768x24" unshare -rn "$0" --inside "$@"
    exec unshare -rn "$0" --inside "$@"
fi
shift
ip link set lo up
ip link set lo multicast on
ip route add 224.0.0.0/4 dev lo
if [ "$1" = test ]; then
    exec mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll
fi
mono stubs/bin/Debug/net48/OmniScriptStub.exe localhost 45809 "pad-1,1b5e,0001,Obvodex,Signature Pad,stubs/strokes.txt" &
trap 'kill %1' EXIT
mono src/ExampleApp/bin/Debug/net48/ExampleApp.exe
