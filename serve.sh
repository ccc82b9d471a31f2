#!/usr/bin/env bash
# Builds and starts the web application at http://127.0.0.1:8080/ (fastcgi-mono-server4 behind
# nginx), or stops it: bash serve.sh start | bash serve.sh stop
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
webroot="$root/Presentation"
run="$root/run"
stop() {
    [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
    [ -f "$run/mono.pid" ] && kill "$(cat "$run/mono.pid")" 2>/dev/null || true
    rm -f "$run/nginx.pid" "$run/mono.pid"
}
case "${1:-start}" in
    stop)
        stop
        ;;
    start)
        stop
        dotnet build "$webroot/Presentation.csproj"
        mkdir -p "$run"
        sed -e "s|@WEBROOT@|$webroot|g" -e "s|@RUN@|$run|g" "$webroot/nginx.conf" > "$run/nginx.conf"
        MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$webroot" /socket=tcp:127.0.0.1:9000 > "$run/mono.log" 2>&1 &
        echo $! > "$run/mono.pid"
        nginx -c "$run/nginx.conf"
        echo "Started: http://127.0.0.1:8080/"
        ;;
esac
