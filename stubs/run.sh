#!/usr/bin/env bash
# Start command: builds, starts two armband stand-ins on loopback ports, names them to the
# Bluetooth stand-in through BLUETOOTH_DEVICES and runs the program under Mono from its output
# folder (data/, frame_num*.txt and log.txt land there). The stand-ins stop when it exits.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build src/BiHuanClient/BiHuanClient.csproj -nologo -v q
dotnet build stubs/Armband/Armband.csproj -nologo -v q
armband=stubs/Armband/bin/Debug/net48/Armband.exe
mono "$armband" 5001 & first=$!
mono "$armband" 5002 & second=$!
trap 'kill $first $second 2>/dev/null' EXIT
export BLUETOOTH_DEVICES="001A7DDA7101 BiHuan-1 127.0.0.1:5001;001A7DDA7102 BiHuan-2 127.0.0.1:5002"
cd src/BiHuanClient/bin/Debug/net48
mono BiHuanClient.exe
