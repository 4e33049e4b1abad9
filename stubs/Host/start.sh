#!/usr/bin/env bash
# The program's start (stand-in for the phone's launcher): builds and starts the backend
# stand-in (stubs/Server) on 127.0.0.1, points the app at it, then runs the app on the phone
# stand-in (stubs/Host), which shows the screen as text and reads commands from stdin. The
# arguments go to the host (a deep link, e.g. jalvaria://deeplink.example/savings).
# Settings: OBDETEC_SERVER_PORT (5080), ANDROID_LINE1_NUMBER (the SIM's number, 5551234567),
# ANDROID_DATA_DIR (the phone's storage, ~/.android-data), OBDETEC_SERVER_DATA (the server's
# state, $ANDROID_DATA_DIR/server). Server output goes to $ANDROID_DATA_DIR/server.log.
set -e
cd "$(dirname "$0")/../.."
port=${OBDETEC_SERVER_PORT:-5080}
export ANDROID_DATA_DIR=${ANDROID_DATA_DIR:-$HOME/.android-data}
export ANDROID_LINE1_NUMBER=${ANDROID_LINE1_NUMBER-5551234567}
export OBDETEC_SERVER_DATA=${OBDETEC_SERVER_DATA:-$ANDROID_DATA_DIR/server}
export OBDETEC_SERVICE_URL=http://127.0.0.1:$port
export OBDETEC_METRICS_URL=http://127.0.0.1:$port/v1/events
mkdir -p "$ANDROID_DATA_DIR" "$OBDETEC_SERVER_DATA"
dotnet build stubs/Server/Server.csproj -nologo -v q >/dev/null
dotnet build stubs/Host/Host.csproj -nologo -v q >/dev/null
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls=http://127.0.0.1:$port >"$ANDROID_DATA_DIR/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (echo >/dev/tcp/127.0.0.1/$port) 2>/dev/null; do
	kill -0 $server 2>/dev/null || { cat "$ANDROID_DATA_DIR/server.log"; exit 1; }
	sleep 0.2
done
dotnet stubs/Host/bin/Debug/net10.0/Host.dll "$@"
