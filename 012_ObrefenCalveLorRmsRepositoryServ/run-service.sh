#!/bin/bash
# Starts or stops the repository service (part 012) on 127.0.0.1: nginx hands every request by
# FastCGI to fastcgi-mono-server4, which hosts this folder as the ASP.NET site (RepositoryService.asmx,
# Global.asax, web.config and the build's bin/).
#   run-service.sh start <install> [port]   port 8090 by default; returns once the WSDL answers
#   run-service.sh stop <install>
# <install> is the install folder: rms/config/RMSConfig.xml, rms/bin/ with the connector DLLs.
# Unless MONO_REGISTRY_PATH is set, a registry of the run's own names it (A_XDODDIR). Run files,
# host logs and the two PIDs go to <install>/rms/run.
set -eu
SITE=$(cd "$(dirname "$0")" && pwd)
ACTION=${1:-}
if [ $# -lt 2 ] || [ ! -d "$2" ] || { [ "$ACTION" != start ] && [ "$ACTION" != stop ]; }; then
    echo "usage: $0 start|stop <install folder> [port]" >&2
    exit 2
fi
INSTALL=$(cd "$2" && pwd)
PORT=${3:-8090}
RUN=$INSTALL/rms/run

listening() {
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

if [ "$ACTION" = stop ]; then
    [ -f "$RUN/pids" ] || { echo "not running" >&2; exit 1; }
    PIDS=$(cat "$RUN/pids")
    kill $PIDS 2>/dev/null || true
    for _ in $(seq 50); do kill -0 $PIDS 2>/dev/null || break; sleep 0.2; done
    rm -f "$RUN/pids"
    exit 0
fi

[ -f "$SITE/bin/Obrefen.CalveLor.Rms.RepositoryService.dll" ] || { echo "build $SITE first" >&2; exit 1; }
if listening "$PORT"; then echo "port $PORT is in use" >&2; exit 1; fi
# The FastCGI port: one the system gives as free.
FCGI=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
mkdir -p "$RUN" "$INSTALL/Logs"

export MONO_IOMAP=all
export MONO_EVENTLOG_TYPE=${MONO_EVENTLOG_TYPE:-local:$INSTALL/Logs/eventlog}
if [ -z "${MONO_REGISTRY_PATH:-}" ]; then
    export MONO_REGISTRY_PATH=$RUN/registry
    KEY="$MONO_REGISTRY_PATH/LocalMachine/software/obrefen/documents on demand/currentversion/installation"
    mkdir -p "$KEY"
    printf '<values>\n<value name="A_XDODDIR"\ntype="string">%s</value>\n<value name="Version"\ntype="string">1.0</value>\n</values>\n' \
        "$INSTALL" > "$KEY/values.xml"
fi

cat > "$RUN/nginx.conf" <<CONF
daemon off;
worker_processes 1;
error_log $RUN/nginx-error.log;
pid $RUN/nginx.pid;
events { worker_connections 64; }
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    scgi_temp_path $RUN/scgi;
    uwsgi_temp_path $RUN/uwsgi;
    client_max_body_size 16m;
    client_body_buffer_size 16m;
    fastcgi_buffering off;
    fastcgi_read_timeout 600s;
    fastcgi_send_timeout 600s;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI;
        }
    }
}
CONF

cd "$SITE"
fastcgi-mono-server4 --applications="/:$SITE" --socket="tcp:127.0.0.1:$FCGI" \
    > "$RUN/fastcgi.log" 2>&1 < /dev/null &
FCGI_PID=$!
nginx -c "$RUN/nginx.conf" -p "$RUN" > "$RUN/nginx.log" 2>&1 < /dev/null &
echo "$! $FCGI_PID" > "$RUN/pids"

# The first request starts the application (Global.Application_Start).
for _ in $(seq 120); do
    if listening "$PORT" && listening "$FCGI"; then
        exec 3<>"/dev/tcp/127.0.0.1/$PORT"
        printf 'GET /RepositoryService.asmx?wsdl HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n' >&3
        if head -1 <&3 | grep -q ' 200 '; then
            echo "http://127.0.0.1:$PORT/RepositoryService.asmx"
            exit 0
        fi
        exec 3<&-
    fi
    sleep 0.5
done
echo "the service did not answer; see $RUN" >&2
"$0" stop "$INSTALL"
exit 1
