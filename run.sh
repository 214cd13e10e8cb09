#!/usr/bin/env bash
# ./run.sh start : builds and serves the bookshop on http://127.0.0.1:8080/book/ until Ctrl-C
# ./run.sh test  : the same on a fresh database, runs the tests, stops, exits with the tests' status
set -eu
cd "$(dirname "$0")"
root=$PWD
mode=${1:-start}

need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
command -v nginx >/dev/null || need="$need nginx-light"
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

dotnet build -v q -nologo book.slnx

mkdir -p .run/tmp
[ "$mode" = test ] && rm -f .run/book.db
pids=()
stop() { [ ${#pids[@]} -eq 0 ] || kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop EXIT
trap 'exit 130' INT TERM

wait_port() {
    for _ in $(seq 1 100); do
        (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "port $1 did not open" >&2; return 1
}

dotnet stubs/sqlserver/bin/Debug/net10.0/sqlserver.dll .run/book.db book/db/schema.sql book/db/seed.sql &
pids+=($!)
wait_port 1433
LANG=zh_CN.UTF-8 fastcgi-mono-server4 /applications=/book:"$root/book/src" /socket=tcp:127.0.0.1:9001 >.run/fastcgi.log 2>&1 &
pids+=($!)
nginx -p "$root/.run/" -c "$root/book/nginx.conf" &
pids+=($!)
wait_port 9001
wait_port 8080

if [ "$mode" = test ]; then
    status=0
    dotnet test tests/Book.Tests --no-build -v q -nologo --logger "trx;LogFileName=$root/.run/tests.trx" || status=$?
    grep -o '<Counters [^>]*' .run/tests.trx | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)".*/\1 passed, \2 failed/'
    exit $status
else
    echo "http://127.0.0.1:8080/book/index.aspx"
    wait
fi
