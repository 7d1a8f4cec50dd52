#!/usr/bin/env bash
# Starts the service as its users run it, after the build (README): MariaDB with db/schema.sql,
# the core-system stub from stubs/, fastcgi-mono-server4 serving src/ as application "/", and
# nginx on 127.0.0.1:8080 in front of it. Logs and data go to .run/; the process ids go to
# .run/pids, so `kill $(cat .run/pids)` stops them all.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
run=$root/.run
mkdir -p "$run"
: > "$run/pids"

if [ ! -d "$run/mysql" ]; then
    mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$run/mysql" --auth-root-authentication-method=normal > "$run/mariadb-install.log" 2>&1
fi
mariadbd --no-defaults --user="$(id -un)" --datadir="$run/mysql" --socket="$run/mysql.sock" \
    --bind-address=127.0.0.1 --port=3306 > "$run/mariadb.log" 2>&1 &
echo $! >> "$run/pids"
for _ in $(seq 60); do
    mariadb-admin --no-defaults --socket="$run/mysql.sock" -uroot ping > /dev/null 2>&1 && break
    sleep 1
done
mariadb --no-defaults --socket="$run/mysql.sock" -uroot < db/schema.sql

mono stubs/bin/CoreSystemStub.exe stubs/parties > "$run/stub.log" 2>&1 &
echo $! >> "$run/pids"

fastcgi-mono-server4 --applications=/:"$root/src" --socket=tcp:127.0.0.1:9000 --printlog > "$run/fastcgi.log" 2>&1 &
echo $! >> "$run/pids"

nginx -p "$root/" -c host/nginx.conf &
echo $! >> "$run/pids"

# The first request compiles the application; wait for it, so the service answers once this ends.
for _ in $(seq 120); do
    curl -sf -o /dev/null http://127.0.0.1:8080/Service1.svc && break
    sleep 1
done
echo "Service at http://127.0.0.1:8080/Service1.svc/ESB_Gethospitaldetails"
