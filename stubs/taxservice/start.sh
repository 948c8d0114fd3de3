#!/bin/bash
# Stand-in for the Iranian tax service ("Moadian" API): builds and starts it on http://localhost/Php/TaxTst/.
# Usage: start.sh RUN_DIR -> log in RUN_DIR/taxservice.log, pid in RUN_DIR/taxservice.pid.
# Port 80 needs root (or CAP_NET_BIND_SERVICE).
set -euo pipefail
run_dir=$(mkdir -p "${1:?usage: start.sh RUN_DIR}" && cd "$1" && pwd)
here=$(cd "$(dirname "$0")" && pwd)
project=$here/TaxService
dll=$project/bin/Release/net10.0/TaxService.dll
pid_file=$run_dir/taxservice.pid
log=$run_dir/taxservice.log
url=http://localhost/Php/TaxTst/nonce.php

# Build when there is no build yet or a source is newer than it.
if [ ! -f "$dll" ] || [ -n "$(find "$project" -maxdepth 1 -type f -newer "$dll" -print -quit)" ]; then
    dotnet build "$project" -c Release -nologo -v q >"$run_dir/taxservice-build.log" 2>&1 \
        || { cat "$run_dir/taxservice-build.log" >&2; exit 1; }
fi

# Stop the instance this RUN_DIR started before, if it still runs.
if [ -f "$pid_file" ]; then
    old=$(cat "$pid_file")
    if [ -n "$old" ] && grep -q TaxService.dll "/proc/$old/cmdline" 2>/dev/null; then
        kill "$old"
        for _ in $(seq 50); do kill -0 "$old" 2>/dev/null || break; sleep 0.1; done
    fi
    rm -f "$pid_file"
fi

nohup dotnet "$dll" >"$log" 2>&1 </dev/null &
echo $! >"$pid_file"

for _ in $(seq 300); do
    if curl -sf -o /dev/null "$url"; then
        echo "tax service stand-in running, pid $(cat "$pid_file"), log $log"
        exit 0
    fi
    kill -0 "$(cat "$pid_file")" 2>/dev/null || break
    sleep 0.1
done
echo "tax service stand-in did not answer at $url; its log:" >&2
cat "$log" >&2
exit 1
