#!/usr/bin/env bash
# Serves one ASP.NET site folder on http://127.0.0.1:<port>/ : nginx in front of
# fastcgi-mono-server4, as start-site.sh and start-api.sh call it.
# Usage: serve-fastcgi.sh <site folder> <port> <fastcgi port> <run folder> [extra nginx server lines]
# Creates the programs' one database (Web.config) from the shipped schema when absent (needs sqlite3).
set -euo pipefail
site="$1"; port="$2"; fcgi="$3"; run="$4"; extra="${5:-}"
mkdir -p "$run"
run="$(cd "$run" && pwd)"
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
    $extra
    location / {
      fastcgi_pass 127.0.0.1:$fcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
# from the site folder: Mono's AppDomain.RelativeSearchPath is "bin", relative to the current folder
# (DirectoryService looks for server.settings.xml from there upwards)
(cd "$site" && exec nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1) &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
