#!/usr/bin/env bash
# Builds everything, lays the site out in out/site as SharePoint deploys the two packages, and
# serves it at http://127.0.0.1:8080/ with the stand-in services, until Ctrl-C.
# `./run.sh test` lays the tests' page in too, runs the tests against the site, and stops.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
site=$root/out/site
state=$root/out/state

dotnet build Garvorix.WebParts.slnx --nologo -v q

rm -rf "$root/out"
twitter=$site/_CONTROLTEMPLATES/Garvorix.WebParts.Twitter/TweetWebPart
remote=$site/_CONTROLTEMPLATES/Garvorix.WebParts.RemoteAccess/RemoteAccessWebPart
css=$site/_layouts/Garvorix.WebParts.Twitter/css
mkdir -p "$site/bin" "$twitter" "$remote" "$css" "$state/tmp"
cp stubs/SharePoint/Default.aspx stubs/SharePoint/web.config "$site/"
cp Garvorix.WebParts.Twitter/bin/Debug/net48/Garvorix.WebParts.Twitter.dll \
   Garvorix.WebParts.RemoteAccess/bin/Debug/net48/Garvorix.WebParts.RemoteAccess.dll \
   stubs/SharePoint/bin/Debug/net48/Microsoft.SharePoint.dll "$site/bin/"
cp Garvorix.WebParts.Twitter/TweetWebPart/TweetWebPartUserControl.ascx "$twitter/"
cp Garvorix.WebParts.RemoteAccess/RemoteAccessWebPart/RemoteAccessWebPartUserControl.ascx "$remote/"
cp Garvorix.WebParts.Twitter/css/twitter.css "$css/"
if [ "${1:-}" = test ]; then cp tests/TestPage.aspx "$site/"; fi

cat > "$state/nginx.conf" <<CONF
daemon off;
pid $state/nginx.pid;
error_log $state/nginx-error.log;
events {}
http {
    access_log $state/nginx-access.log;
    client_body_temp_path $state/tmp/body;
    proxy_temp_path $state/tmp/proxy;
    fastcgi_temp_path $state/tmp/fastcgi;
    uwsgi_temp_path $state/tmp/uwsgi;
    scgi_temp_path $state/tmp/scgi;
    server {
        listen 127.0.0.1:8080;
        root $site;
        index Default.aspx;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

pids=()
stop() { if [ ${#pids[@]} -gt 0 ]; then kill "${pids[@]}" 2>/dev/null || true; wait "${pids[@]}" 2>/dev/null || true; fi; }
trap stop EXIT
trap 'exit 130' INT TERM

dotnet stubs/Services/bin/Debug/net10.0/Services.dll > "$state/services.log" 2>&1 & pids+=($!)
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:9000 > "$state/fastcgi.log" 2>&1 & pids+=($!)
nginx -e "$state/nginx-error.log" -p "$state" -c "$state/nginx.conf" & pids+=($!)

for _ in $(seq 120); do
    if curl -sf --noproxy '*' -o /dev/null http://127.0.0.1:8080/; then break; fi
    sleep 1
done
curl -sf --noproxy '*' -o /dev/null http://127.0.0.1:8080/ || { echo "the site did not answer; see $state" >&2; exit 1; }

if [ "${1:-}" = test ]; then
    dotnet test tests/Garvorix.WebParts.Tests.csproj --nologo
else
    echo "The site is at http://127.0.0.1:8080/ (Ctrl-C stops it)"
    wait
fi
