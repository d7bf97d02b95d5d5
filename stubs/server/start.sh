#!/usr/bin/env bash
# Stand-in for the product's server as the management console calls it: builds stubs/server (ServerStandIn.exe) when
# it is not built and starts it under Mono in the background. It listens on the console's endpoints,
# net.tcp://localhost:13100/RENVILIA <major.minor>/<contract> (the host name is the setting ServerName of
# ServerStandIn.exe.config), and keeps its subsets in a run folder, seeded anew at each start with the dashboard's
# statistics and state. The subsets that the product keeps in Active Directory are kept in files there too: the
# stand-in names no directory server (see ServerConfiguration.cs). stop.sh stops it.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
run="${SERVER_STAND_IN_RUN:-/tmp/renvilia-server-stand-in}"
exe="$here/bin/Debug/net48/ServerStandIn.exe"

[ -f "$exe" ] || dotnet build "$here/Server.csproj" >/dev/null
"$here/stop.sh"
mkdir -p "$run"
nohup mono "$exe" "$run" >"$run/server.log" 2>&1 &
echo $! >"$run/server.pid"
for _ in $(seq 100); do
    if grep -q "stand-in is ready" "$run/server.log"; then
        cat "$run/server.log"
        exit 0
    fi
    kill -0 "$(cat "$run/server.pid")" 2>/dev/null || break
    sleep 0.2
done
echo "The server's stand-in did not start; see $run/server.log." >&2
cat "$run/server.log" >&2
exit 1
