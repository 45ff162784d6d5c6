#!/usr/bin/env bash
# Starts the example site at http://127.0.0.1:$PORT/ (default 8080): builds, lays the site out in example/site,
# starts the sign-on stand-in, fastcgi-mono-server4 and nginx, and stops all three on Ctrl-C.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
top=$(dirname "$here")
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SSO_PORT=${SSO_PORT:-8081}
site=$here/site
run=$here/site/run

dotnet build "$top/Calmenex.sln"

rm -rf "$site"
mkdir -p "$site/bin" "$run"
cp "$here"/*.aspx "$site/"
sed "s#127.0.0.1:8081#127.0.0.1:$SSO_PORT#" "$here/web.config" > "$site/web.config"
cp "$top/Calmenex.Web/UI/Error.aspx" "$top/Calmenex.Web/UI/WebControls/PageSizeViewer.ascx" "$site/"
cp "$top/Calmenex.Web/bin/Debug/net48/Calmenex.Web.dll" \
   "$top/SSOServiceAdapter/bin/Debug/net48/Calmenex.SSOServiceLayoutsAdapter.dll" "$site/bin/"
sed -e "s#@RUN@#$run#g" -e "s#@SITE@#$site#g" -e "s#@PORT@#$PORT#g" -e "s#@FASTCGI_PORT@#$FASTCGI_PORT#g" \
    "$here/nginx.conf" > "$run/nginx.conf"

pids=()
stop() {
    trap - EXIT INT TERM
    kill "${pids[@]}" 2>/dev/null || true
    wait 2>/dev/null || true
}
trap stop EXIT INT TERM

mono "$top/stubs/SSOService/bin/Debug/net48/SSOService.exe" "http://127.0.0.1:$SSO_PORT/SSOService" &
pids+=($!)
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
pids+=($!)
nginx -c "$run/nginx.conf" -g 'daemon off;' &
pids+=($!)

echo "Calmenex example: http://127.0.0.1:$PORT/ (users of stubs/SSOService/users.txt, e.g. alice / secret)"
wait -n
