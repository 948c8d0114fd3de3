#!/bin/sh
# Builds the stand-in for Windows' ole32.dll (see ole32.c) into stubs/ole32/bin/libole32.so.
# Mono then needs LD_LIBRARY_PATH to contain that folder (printed at the end).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$here/bin"
gcc -shared -fPIC -O2 -Wall -Wextra -o "$here/bin/libole32.so" "$here/ole32.c"
echo "$here/bin"
