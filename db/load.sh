#!/bin/sh
# Starts PostgreSQL if it is not running, creates the role and the database if missing and loads schema, seed
# and procedures into a new database. Usage: db/load.sh [database [fresh]]   (default: syvitor; "fresh" drops it first).
# Runs psql as the postgres system user.
set -e
db=${1:-syvitor}
cd "$(dirname "$0")"
pg_isready -q -h 127.0.0.1 || service postgresql start >/dev/null
until pg_isready -q -h 127.0.0.1; do sleep 1; done
psql_pg() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q "$@"; }
[ "$2" = fresh ] && psql_pg -c "SET client_min_messages=warning" -c "DROP DATABASE IF EXISTS $db"
psql_pg -tc "SELECT 1 FROM pg_roles WHERE rolname='syvitor'" | grep -q 1 ||
  psql_pg -c "CREATE ROLE syvitor LOGIN PASSWORD 'syvitor'"
if ! psql_pg -tc "SELECT 1 FROM pg_database WHERE datname='$db'" | grep -q 1; then
  psql_pg -c "CREATE DATABASE $db OWNER syvitor"
  cat schema.sql seed.sql procedures.sql | runuser -u postgres -- env PGPASSWORD=syvitor psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U syvitor -d "$db"
fi
