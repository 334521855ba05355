#!/usr/bin/env bash
# Installs what dp needs on Debian (Mono, Xvfb, PostgreSQL, unixODBC with the Access stand-in,
# xchm, chmcmd), compiles the help file src/help/DPHelp.chm, starts PostgreSQL on 127.0.0.1 and
# loads src/schema.sql into the databases DP and dp_test. Run as root; safe to run again.
set -euo pipefail
cd "$(dirname "$0")/.."
: "${DP_PGPASSWORD:=postgres}"

packages="mono-complete xvfb xauth unixodbc unixodbc-dev libsqliteodbc sqlite3 postgresql xchm gcc"
missing=""
for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
dpkg -s fp-utils >/dev/null 2>&1 || missing="$missing fp-utils"
if [ -n "$missing" ]; then
    apt-get update -q
    export DEBIAN_FRONTEND=noninteractive
    apt-get install -y -q ${missing/ fp-utils/}
    # chmcmd compiles the help file; the Free Pascal compiler it recommends is not needed.
    apt-get install -y -q --no-install-recommends fp-utils
fi

(cd src/help && chmcmd DPHelp.hhp >/dev/null)

# The Access stand-in: SQLite's ODBC driver under the name the code uses (stubs/access_odbc.c).
odbcdir="/usr/lib/$(gcc -print-multiarch)/odbc"
gcc -shared -fPIC -O2 -o "$odbcdir/libaccessodbc.so" stubs/access_odbc.c \
    -Wl,--no-as-needed "$odbcdir/libsqlite3odbc.so" -Wl,-rpath,"$odbcdir" -ldl
printf '[Microsoft Access Driver (*.mdb)]\nDescription=Access stand-in (SQLite)\nDriver=%s\nSetup=%s\n' \
    "$odbcdir/libaccessodbc.so" "$odbcdir/libsqlite3odbc.so" > /tmp/dp-odbc-driver.ini
odbcinst -i -d -f /tmp/dp-odbc-driver.ini >/dev/null

# PostgreSQL on 127.0.0.1:5432.
version=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main >/dev/null
pg_ctlcluster "$version" main start 2>/dev/null || true
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 1; done
pg() { su postgres -c "psql -q -v ON_ERROR_STOP=1 $*"; }
pg "-c \"ALTER USER postgres PASSWORD '$DP_PGPASSWORD'\""
for db in DP dp_test; do
    [ "$(su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = '$db'\"")" = 1 ] || pg "-c 'CREATE DATABASE \"$db\"'"
    su postgres -c "PGOPTIONS=--client-min-messages=warning psql -q -v ON_ERROR_STOP=1 -d $db" < src/schema.sql
done
