#!/usr/bin/env bash
# Starts RenviliaInfoCollector.exe under Mono on the machine that setup.sh seeded, with the stand-ins of the
# Windows tools on PATH and the stand-ins of ole32 and kernel32 where Mono looks for them. Arguments go to the
# program; INFOCOLLECTOR_EXE names another copy of the exe.
set -euo pipefail
repository="$(cd "$(dirname "$0")/../.." && pwd)"
exe="$(realpath "${INFOCOLLECTOR_EXE:-$repository/010_RenviliaInfoCollector/bin/Debug/net48/RenviliaInfoCollector.exe}")"
tools="$repository/stubs/tools"
PATH="$tools:$PATH" LD_LIBRARY_PATH="$tools" LD_PRELOAD="$tools/libkernel32.so" exec mono "$exe" "$@"
