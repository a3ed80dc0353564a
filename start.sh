#!/bin/sh
# Starts Syvitor on this machine: PostgreSQL (the database is loaded on first use), a build if needed, Debian's
# Mono FastCGI server with the application at /syvitor, and nginx in front of it, all on 127.0.0.1.
# "./start.sh stop" stops the FastCGI server and nginx again. SYVITOR_PORT (default 8080) and SYVITOR_DB (default
# syvitor) let a second copy run beside the first on a database of its own.
set -e
cd "$(dirname "$0")"
port=${SYVITOR_PORT:-8080}
db=${SYVITOR_DB:-syvitor}
run=/tmp/syvitor-$port
if [ "$1" = stop ]; then
  [ -f $run/nginx.pid ] && kill "$(cat $run/nginx.pid)" 2>/dev/null || true
  [ -f $run/fastcgi.pid ] && kill "$(cat $run/fastcgi.pid)" 2>/dev/null || true
  rm -f $run/*.pid
  exit 0
fi
mkdir -p $run
db/load.sh $db
[ $db = syvitor ] || export SYVITOR_CONNECTION="Host=127.0.0.1;Database=$db;Username=syvitor;Password=syvitor"
flock /tmp/syvitor-build.lock dotnet build 004_Web/Web.csproj -v q -nologo >$run/build.log || { cat $run/build.log; exit 1; }
www=$(pwd)/004_Web/www
cat >$run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$port;
    location /syvitor/ {
      root $www;
      charset utf-8;
      fastcgi_index Default.aspx;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((port + 1000));
    }
  }
}
CONF
nohup fastcgi-mono-server4 /applications=/syvitor:$www /socket=tcp:127.0.0.1:$((port + 1000)) >$run/fastcgi.log 2>&1 &
echo $! >$run/fastcgi.pid
nginx -c $run/nginx.conf
echo "Syvitor: http://127.0.0.1:$port/syvitor/Default.aspx"
