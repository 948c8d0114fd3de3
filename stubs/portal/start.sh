#!/bin/sh
# Starts the stand-in subscription portal (portal.py) in the background.
# Usage: start.sh RUN_DIR [portal.py options, e.g. --port 8765 --last-ver 9.23]
# Writes RUN_DIR/portal.log and RUN_DIR/portal.pid, stops the one named in an old pid file first,
# and returns once the portal answers (exit 1 if it does not within 10 s).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
run_dir="${1:?usage: start.sh RUN_DIR [--port N] [--last-ver V]}"
shift
mkdir -p "$run_dir"
pid_file="$run_dir/portal.pid"
if [ -f "$pid_file" ]; then
    old="$(cat "$pid_file")"
    if [ -n "$old" ] && kill -0 "$old" 2>/dev/null; then
        kill "$old" 2>/dev/null || true
        for _ in 1 2 3 4 5 6 7 8 9 10; do kill -0 "$old" 2>/dev/null || break; sleep 0.2; done
    fi
    rm -f "$pid_file"
fi
port="${PORTAL_PORT:-8765}"
prev=""
for a in "$@"; do [ "$prev" = "--port" ] && port="$a"; prev="$a"; done
nohup python3 -u "$here/portal.py" "$@" >>"$run_dir/portal.log" 2>&1 &
echo $! >"$pid_file"
for _ in $(seq 1 50); do
    if python3 -c "import urllib.request,sys; urllib.request.urlopen('http://127.0.0.1:$port/test/ping', timeout=1)" 2>/dev/null; then
        echo "portal up on http://127.0.0.1:$port (pid $(cat "$pid_file"))"
        exit 0
    fi
    kill -0 "$(cat "$pid_file")" 2>/dev/null || break
    sleep 0.2
done
echo "portal did not start; see $run_dir/portal.log" >&2
exit 1
