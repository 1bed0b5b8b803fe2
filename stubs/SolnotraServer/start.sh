#!/bin/sh
# Starts the stand-in for the SOLNOTRA server (stubs/SolnotraServer). The client keeps the addresses of
# Tool/InternetUrlList.cs; their host names are mapped to 127.0.0.1 here (hosts lines added once), and the
# server listens on 127.0.0.1 on the ports those addresses name (80, 10000, 1976).
# Usage: sh stubs/SolnotraServer/start.sh [server arguments]
set -e
here=$(cd "$(dirname "$0")" && pwd)
for host in www.portal.example ec.portal.example download.example downloads.example www.vendor.example; do
    grep -qE "^127\.0\.0\.1[[:space:]](.*[[:space:]])?$host([[:space:]]|\$)" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
done
[ -f "$here/bin/Debug/SolnotraServer.exe" ] || dotnet build "$here/SolnotraServer.csproj"
exec mono "$here/bin/Debug/SolnotraServer.exe" "$@"
