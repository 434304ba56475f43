#!/usr/bin/env bash
# Builds the whole project, brings up the stand-ins (stubs/) on a fresh seed and runs the tests:
# the DorveTec service and the CysaLin library, then ProxyControl's windows under Xvfb.
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build DorveTec.slnx || exit 1
bash stubs/down.sh
rm -rf stubs/run/sqldata
trap 'bash stubs/down.sh' EXIT
bash stubs/up.sh tests/Servicio.Tests/bin/Debug tests/ProxyControl.Tests/bin/Debug || exit 1
status=0
for t in Servicio.Tests ProxyControl.Tests; do
  # The test host loads SQLite's native library from the test folder.
  LD_LIBRARY_PATH="$PWD/tests/$t/bin/Debug" xvfb-run -a dotnet test "tests/$t" --no-build 2>&1 | tee "stubs/run/$t.out" || status=1
done
cat stubs/run/*.Tests.out | sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\1 \2/p' |
  awk '{f += $1; p += $2} END {print p " passed, " f " failed"}'
exit $status
