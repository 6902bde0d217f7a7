#!/usr/bin/env bash
# Starts the admin web site on http://127.0.0.1:${SITE_PORT:-8081}/ : nginx in front of
# fastcgi-mono-server4 (port ${FASTCGI_PORT:-9081}). Build first: dotnet build BrareTra.sln
# Needs sqlite3 (apt-get install -y sqlite3) to create the database; the pages' knockout script
# (/Scripts/knockout.js) is Debian's node-knockout.
# Stop: kill the pids in ${RUN_DIR:-/tmp/braretra-web}/*.pid
set -euo pipefail
site="$(cd "$(dirname "$0")" && pwd)"
port="${SITE_PORT:-8081}"; fcgi="${FASTCGI_PORT:-9081}"; run="${RUN_DIR:-/tmp/braretra-web}"
"$site/../serve-fastcgi.sh" "$site" "$port" "$fcgi" "$run" \
  "location = /Scripts/knockout.js { alias /usr/share/nodejs/knockout/build/output/knockout-latest.js; }"
echo "admin site: http://127.0.0.1:$port/  (logs in $run)"
