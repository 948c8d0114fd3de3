#!/bin/bash
# Stand-in for the accounting program's SQL Server: starts PostgreSQL (port 55432) and the TDS server
# (127.0.0.1:1433, or $TDS_PORT), and writes RUN_DIR/C:\solnoren_shared.ini and RUN_DIR/DataBase.txt.
# Usage: start.sh RUN_DIR. Re-runnable: a running PostgreSQL is kept (schema.sql is loaded only when
# the database is first created), the TDS server is restarted.
set -euo pipefail
RUN=$(realpath -m "${1:?usage: start.sh RUN_DIR}")
HERE=$(cd "$(dirname "$0")" && pwd)
PGBIN=/usr/lib/postgresql/15/bin
PGPORT=55432
TDSPORT=${TDS_PORT:-1433}
SAPASS=Sa123   # the sa password; mixed case, as the accounting program's may be
mkdir -p "$RUN"
RUN_PG=(env)
PGD="$RUN/pg"
if [ "$(id -u)" = 0 ]; then
    # PostgreSQL refuses to run as root: its files belong to the postgres user.
    RUN_PG=(runuser -u postgres --)
    chmod o+x "$RUN"
    if ! runuser -u postgres -- test -x "$RUN"; then
        PGD=/tmp/tstjws-pg-$(printf %s "$RUN" | md5sum | cut -c1-8)   # RUN_DIR not reachable by postgres
    fi
fi

DLL="$HERE/TdsServer/bin/Release/net10.0/TdsServer.dll"
if [ ! -f "$DLL" ] || [ -n "$(find "$HERE/TdsServer" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$DLL")" ]; then
    dotnet build "$HERE/TdsServer" -c Release -nologo -v q >"$RUN/tds-build.log" 2>&1 || { cat "$RUN/tds-build.log"; exit 1; }
fi

if [ ! -f "$PGD/PG_VERSION" ]; then
    mkdir -p "$PGD"
    [ "$(id -u)" = 0 ] && chown postgres: "$PGD"
    "${RUN_PG[@]}" "$PGBIN/initdb" -D "$PGD" -U postgres -A trust -E UTF8 --no-locale >"$RUN/pg-init.log" 2>&1 \
        || { cat "$RUN/pg-init.log"; exit 1; }
fi
if ! "${RUN_PG[@]}" "$PGBIN/pg_ctl" -D "$PGD" status >/dev/null 2>&1; then
    "${RUN_PG[@]}" "$PGBIN/pg_ctl" -D "$PGD" -w -l "$PGD/server.log" \
        -o "-p $PGPORT -k $PGD -c listen_addresses=127.0.0.1" start >/dev/null || { cat "$PGD/server.log"; exit 1; }
fi
PSQL=("$PGBIN/psql" -h 127.0.0.1 -p $PGPORT -U postgres -X -q -v ON_ERROR_STOP=1)
if [ -z "$("${PSQL[@]}" -d postgres -tAc "select 1 from pg_database where datname = 'db'")" ]; then
    "${PSQL[@]}" -d postgres -c "create database db"
    PGOPTIONS='-c client_min_messages=warning' "${PSQL[@]}" -d db -f "$HERE/schema.sql"
fi

if [ -f "$RUN/tds.pid" ]; then
    OLD=$(cat "$RUN/tds.pid")
    kill "$OLD" 2>/dev/null || true
    for _ in $(seq 50); do kill -0 "$OLD" 2>/dev/null || break; sleep 0.1; done
    rm -f "$RUN/tds.pid"
fi
TDS_PASSWORD=$SAPASS TDS_PG="Host=127.0.0.1;Port=$PGPORT;Username=postgres;Database=db;Pooling=false" \
    setsid nohup dotnet "$DLL" "$TDSPORT" >"$RUN/tds.log" 2>&1 </dev/null &
echo $! >"$RUN/tds.pid"
for _ in $(seq 150); do
    kill -0 "$(cat "$RUN/tds.pid")" 2>/dev/null || { cat "$RUN/tds.log"; echo "TDS server did not start" >&2; exit 1; }
    grep -q listening "$RUN/tds.log" && (exec 3<>"/dev/tcp/127.0.0.1/$TDSPORT") 2>/dev/null && break
    sleep 0.2
done

printf '[gen]\napp_folder=%s/\n' "$RUN" >"$RUN/C:\\solnoren_shared.ini"
printf 'data source=127.0.0.1,%s;password=%s;' "$TDSPORT" "$SAPASS" >"$RUN/DataBase.txt"
