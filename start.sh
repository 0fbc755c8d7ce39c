#!/usr/bin/env bash
# Starts the shop on this machine: the SQL Server stand-in, fastcgi-mono-server4, nginx and the
# mail sink, then prints the URL. Builds first when a build is missing or older than its sources.
# PRJSTART_DB names the database file (created from db/prjstart.sql when missing);
# PRJSTART_MAIL_SINK=0 leaves out the mail sink. Ctrl-C stops everything.
set -e
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
server=stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll
if [ ! -f src/bin/prjstart.dll ] || [ ! -f $server ] ||
   [ -n "$(find src stubs -name '*.cs' -newer src/bin/prjstart.dll -o -name '*.cs' -newer $server | head -1)" ]; then
    dotnet build src/prjstart.csproj -nologo -v q
    dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q
fi
trap 'trap - EXIT INT TERM; kill $(jobs -p) 2>/dev/null; wait' EXIT INT TERM
mkdir -p /tmp/prjstart-nginx data
dotnet $server db/prjstart.sql "${PRJSTART_DB:-$root/data/prjstart.db}" &
if [ "${PRJSTART_MAIL_SINK:-1}" != 0 ]; then
    python3 -m smtpd -n -c DebuggingServer 127.0.0.1:25 2>/dev/null &
fi
fastcgi-mono-server4 /applications=/prjstart:"$root/src/" /socket=tcp:127.0.0.1:9000 &
nginx -c "$root/conf/nginx.conf" &
for i in $(seq 120); do curl -sf -o /dev/null http://localhost/prjstart/login.aspx && break; sleep 1; done
curl -sf -o /dev/null http://localhost/prjstart/login.aspx || { echo "the site did not start" >&2; exit 1; }
echo "prjstart is running: http://localhost/prjstart/login.aspx"
wait
