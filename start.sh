#!/bin/sh
# Builds the site and serves it on http://127.0.0.1:8080/ until stopped.
cd "$(dirname "$0")"
dotnet build src || exit 1
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
nginx -p "$PWD" -c nginx.conf -g "daemon off; error_log stderr;"
