#!/usr/bin/env bash
# Starts the client web API (ClientServices) on http://127.0.0.1:${API_PORT:-8000}/ : nginx in front
# of fastcgi-mono-server4 (port ${FASTCGI_PORT:-9000}). Build first: dotnet build BrareTra.sln
# Needs sqlite3 (apt-get install -y sqlite3) to create the database.
# Stop: kill the pids in ${RUN_DIR:-/tmp/braretra-api}/*.pid
set -euo pipefail
site="$(cd "$(dirname "$0")" && pwd)"
port="${API_PORT:-8000}"; fcgi="${FASTCGI_PORT:-9000}"; run="${RUN_DIR:-/tmp/braretra-api}"
"$site/../serve-fastcgi.sh" "$site" "$port" "$fcgi" "$run" "client_max_body_size 100m;"
echo "client web API: http://127.0.0.1:$port/printapi/  (logs in $run)"
