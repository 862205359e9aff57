#!/bin/bash
# Once a machine, as root; safe to run again. Installs Firebird 3 and sqlite3, starts the Firebird server,
# makes the user test that DBFactory uses, and creates CCGDB.FDB and CCGDB.mdb fresh beside this script.
set -e
cd "$(dirname "$0")"
DB=$(pwd)
if ! dpkg -s firebird3.0-server firebird3.0-utils sqlite3 >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y firebird3.0-server firebird3.0-utils sqlite3
fi
pgrep -x fbguard >/dev/null || /usr/sbin/fbguard -daemon -forever

rm -f CCGDB.FDB CCGDB.mdb
isql-fb -b -q <<SQL
CREATE DATABASE '$DB/CCGDB.FDB' USER 'test';
INPUT '$DB/employeeinfo.sql';
CREATE SEQUENCE EMPLOYEEINFO_KEY_GEN;
COMMIT;
SQL
. /etc/firebird/3.0/SYSDBA.password
for i in 1 2 3 4 5; do
    echo "CREATE OR ALTER USER test PASSWORD '<password>';" |
        isql-fb -b -q -user "$ISC_USER" -password "$ISC_PASSWORD" "localhost:$DB/CCGDB.FDB" && break
    [ $i -lt 5 ] || exit 1
    sleep 1
done
sqlite3 CCGDB.mdb < employeeinfo.sql
