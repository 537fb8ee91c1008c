#!/usr/bin/env bash
# Sets up the Globe and Universal databases on the local PostgreSQL, anew on each run:
# installs PostgreSQL where it is missing, starts the cluster on localhost only,
# and creates the login role navigator and the databases globe and universal.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)

if [ -z "$(ls /usr/lib/postgresql 2>/dev/null)" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q postgresql
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main
pg_conftool "$version" main set listen_addresses localhost
pg_ctlcluster "$version" main restart

admin() { (cd / && runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 "$@"); }
admin -c "DROP DATABASE IF EXISTS globe WITH (FORCE)" -c "DROP DATABASE IF EXISTS universal WITH (FORCE)" \
    -c "DROP ROLE IF EXISTS navigator" -c "CREATE ROLE navigator LOGIN PASSWORD 'navigator'" \
    -c "CREATE DATABASE globe OWNER navigator" -c "CREATE DATABASE universal OWNER navigator"

export PGPASSWORD=navigator
psql -q -v ON_ERROR_STOP=1 -h localhost -U navigator -d globe -f "$here/Globe.sql"
psql -q -v ON_ERROR_STOP=1 -h localhost -U navigator -d universal -f "$here/Universal.sql"
echo "Globe and Universal databases ready on localhost"
