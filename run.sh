#!/usr/bin/env bash
# Starts the shop's API stand-in in the background, runs the app on the stand-in device (args: --storage DIR --data DIR --country CC),
# and stops the server when the app ends. Commands are read from standard input (typed or piped).
set -e
cd "$(dirname "$0")"
for p in stubs/ApiServer/ApiServer.csproj examples/RunApp/RunApp.csproj; do
  dotnet build $p -v q -nologo >/tmp/mirolia-build.log 2>&1 || { cat /tmp/mirolia-build.log >&2; exit 1; }
done
dotnet run --project stubs/ApiServer --no-build >/tmp/mirolia-apiserver.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null || true' EXIT
for _ in $(seq 100); do
  (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null && break
  kill -0 $server 2>/dev/null || { echo "the API server did not start; see /tmp/mirolia-apiserver.log" >&2; exit 1; }
  sleep 0.2
done
dotnet run --project examples/RunApp --no-build -- "$@"
