#!/usr/bin/env bash
# Starts every stand-in under stubs/ for a run folder (default /tmp/tstjws-run): the accounting
# program's SQL Server with its sample data, the tax service, the subscription portal, and builds the
# dongle's native stand-in. It also makes the taxpayer's test key and certificate and writes the
# program's tax settings into Pref_Mng. The program and the tests then run in that folder.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
run="${1:-/tmp/tstjws-run}"
mkdir -p "$run"
run="$(cd "$run" && pwd)"

"$here/sqlserver/start.sh" "$run"
"$here/taxservice/make-keys.sh" "$run" >/dev/null
"$here/taxservice/start.sh" "$run"
"$here/portal/start.sh" "$run"
"$here/ole32/build.sh" >/dev/null

psql -q -h 127.0.0.1 -p 55432 -U postgres -d db -v ON_ERROR_STOP=1 <<SQL
delete from Pref_Mng where akey in ('CLIENTID', 'ECONOMIC', 'PRIVATEKEY', 'CERTIFICATE', 'CURRENCYTYPE');
insert into Pref_Mng (akey, aValue) values ('CLIENTID', 'A11216'), ('ECONOMIC', '10101010101'),
    ('PRIVATEKEY', '$run/keys/private.pem'), ('CERTIFICATE', '$run/keys/certificate.crt'), ('CURRENCYTYPE', '1');
SQL
echo "stand-ins up for $run"
