#!/usr/bin/env bash
# Starts the program against the light source stand-in: builds the program and the serial-line
# stand-in, starts the device stand-in with the given identification and options
# (default "F5000MED v1.00", see stubs/light_source.py), then the program.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q src/FxCom/FxCom.csproj > /dev/null
gcc -shared -fPIC -o stubs/serial_line.so stubs/serial_line.c -ldl
python3 stubs/light_source.py "${@:-F5000MED v1.00}" &
device=$!
trap 'kill $device' EXIT
sleep 1
PATH="$PWD/stubs:$PATH" LD_PRELOAD="$PWD/stubs/serial_line.so" MONO_IOMAP=all mono src/FxCom/bin/Debug/net48/FxCom.exe
