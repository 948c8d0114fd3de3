# Sourced by the README's commands and .ci/run: what the program and the tests need to reach the
# stand-ins started by start.sh. Usage: . stubs/env.sh RUN_DIR
stubs_dir="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
export TSTJWS_RUN="$(cd "${1:-/tmp/tstjws-run}" && pwd)"
export LD_LIBRARY_PATH="$stubs_dir/ole32/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export PATH="$stubs_dir/browser:$PATH"
export XDG_OPEN_LOG="$TSTJWS_RUN/xdg-open.log"
export XDG_DATA_HOME="$TSTJWS_RUN/xdg"
