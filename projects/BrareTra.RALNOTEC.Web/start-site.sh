#!/usr/bin/env bash
# Starts the admin web site on http://127.0.0.1:${SITE_PORT:-8081}/ : nginx in front of
# fastcgi-mono-server4 (port ${FASTCGI_PORT:-9081}). Build first: dotnet build BrareTra.sln
# Needs sqlite3 (apt-get install -y sqlite3) to create the database.
# Stop: kill the pids in ${RUN_DIR:-/tmp/braretra-web}/*.pid
set -euo pipefail
site="$(cd "$(dirname "$0")" && pwd)"
port="${SITE_PORT:-8081}"; fcgi="${FASTCGI_PORT:-9081}"; run="${RUN_DIR:-/tmp/braretra-web}"
mkdir -p "$run"
# the database of all programs (Web.config), made from the shipped schema when absent
mkdir -p /var/lib/braretra
[ -f /var/lib/braretra/BrareTra.db ] || sqlite3 /var/lib/braretra/BrareTra.db < "$site/bin/BrareTra.sql"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run; fastcgi_temp_path $run; proxy_temp_path $run; uwsgi_temp_path $run; scgi_temp_path $run;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      fastcgi_pass 127.0.0.1:$fcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
echo "admin site: http://127.0.0.1:$port/  (logs in $run)"
