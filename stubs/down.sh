#!/usr/bin/env bash
# Stops the stand-ins that stubs/up.sh started.
cd "$(dirname "$0")/run" 2>/dev/null || exit 0
for f in *.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"; done
exit 0
