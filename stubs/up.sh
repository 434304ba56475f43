#!/usr/bin/env bash
# Brings up the stand-ins of the hosts this machine lacks (see README): the SQL Server stand-in
# (127.0.0.1:14330), the licensing server stand-in (127.0.0.1:18080), the Tango install (Mono
# registry key and TANGO.INI) and unq.dat in each folder given as argument (working directories
# of the programs and tests). Needs a build first (dotnet build DorveTec.slnx).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
run="$PWD/stubs/run"
mkdir -p "$run"
mono stubs/Setup/bin/Debug/StandInSetup.exe tango "$run/tango" "127.0.0.1,14330" DICCIONARIO axoft
[ $# -gt 0 ] && mono stubs/Setup/bin/Debug/StandInSetup.exe unq "$@"

start() { # name port command...
  local name=$1 port=$2; shift 2
  if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
    nohup "$@" > "$run/$name.log" 2>&1 &
    echo $! > "$run/$name.pid"
    for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
  fi
  echo "$name: 127.0.0.1:$port"
}
start sqlserver 14330 mono stubs/SqlServer/bin/Debug/SqlServerStandIn.exe 14330 "$run/sqldata"
start licenciamiento 18080 mono stubs/Licenciamiento/bin/Debug/LicenciamientoStandIn.exe 18080
