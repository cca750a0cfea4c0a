#!/usr/bin/env bash
# Serves the student page at http://127.0.0.1:$PORT/Default.aspx (8080 unless set): fastcgi-mono-server4
# on 127.0.0.1:$FCGI_PORT behind nginx, in the foreground; stopping it stops both.
set -e
here=$(cd "$(dirname "$0")" && pwd)
web=$here/OgrenciEklemeUygulamaProjesi.UI
port=${PORT:-8080}
fcgi=${FCGI_PORT:-$((port + 1))}
run=$(mktemp -d)
mkdir -p "$web/App_Data"
[ -f "$web/App_Data/Ogrenci.db" ] || sqlite3 "$web/App_Data/Ogrenci.db" < "$here/OgrenciEklemeUygulamaProjesi.ORM/schema.sql"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$port;
    root $web;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
LD_LIBRARY_PATH=$web/bin fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$fcgi &
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
echo "http://127.0.0.1:$port/Default.aspx"
wait -n
