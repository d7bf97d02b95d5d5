#!/usr/bin/env bash
# Stops the server's stand-in that start.sh started, by the process id in its pid file, and removes its run folder.
set -euo pipefail
run="${SERVER_STAND_IN_RUN:-/tmp/renvilia-server-stand-in}"
if [ -f "$run/server.pid" ]; then
    pid="$(cat "$run/server.pid")"
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 50); do
        kill -0 "$pid" 2>/dev/null || break
        sleep 0.1
    done
fi
rm -rf "$run"
