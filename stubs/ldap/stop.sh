#!/usr/bin/env bash
# Stops the LDAP stand-in for Active Directory that start.sh started, by the process id in its pid file,
# and removes its run folder.
set -euo pipefail
run="${LDAP_STAND_IN_RUN:-/tmp/renvilia-ldap-stand-in}"
if [ -f "$run/slapd.pid" ]; then
    pid="$(cat "$run/slapd.pid")"
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 50); do
        kill -0 "$pid" 2>/dev/null || break
        sleep 0.1
    done
fi
rm -rf "$run"
