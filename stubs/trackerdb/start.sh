#!/usr/bin/env bash
# Stand-in tracker database: installs PostgreSQL from Debian's packages, starts the cluster on
# 127.0.0.1 only, and (re)creates role "tracker" and database "trackerdb" from schema.sql and data.sql.
# Run as root. The program finds the database through cnfgtool.ini beside this file.
set -euo pipefail
cd "$(dirname "$0")"
command -v pg_ctlcluster >/dev/null || apt-get install -y -qq postgresql >/dev/null
read -r ver cluster _ < <(pg_lsclusters -h | head -1)
pg_ctlcluster "$ver" "$cluster" status >/dev/null 2>&1 ||
    pg_ctlcluster "$ver" "$cluster" start -o "-c listen_addresses=127.0.0.1"
su postgres -c "PGOPTIONS='-c client_min_messages=warning' psql -q -v ON_ERROR_STOP=1" <<'SQL'
DROP DATABASE IF EXISTS trackerdb;
DROP ROLE IF EXISTS tracker;
CREATE ROLE tracker LOGIN PASSWORD 'tracker';
CREATE DATABASE trackerdb OWNER tracker;
SQL
PGPASSWORD=tracker psql -h 127.0.0.1 -U tracker -d trackerdb -q -v ON_ERROR_STOP=1 -f schema.sql -f data.sql
