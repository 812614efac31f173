#!/usr/bin/env bash
# nginx on 127.0.0.1:$PORT in front of Mono's FastCGI server on PORT+1, serving src/CMS
set -eu
PORT=${PORT:-8080}
SITE=$(cd "$(dirname "$0")/src/CMS" && pwd)
RUN=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
cat > "$RUN/nginx.conf" <<CONF
daemon off; pid $RUN/nginx.pid; error_log stderr;
events {}
http {
access_log off;
server {
listen 127.0.0.1:$PORT; root $SITE;
location / {
fastcgi_pass 127.0.0.1:$((PORT + 1)); include /etc/nginx/fastcgi_params;
fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
}}}
CONF
fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -p "$RUN" -c "$RUN/nginx.conf" &
wait -n
