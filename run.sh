#!/usr/bin/env bash
# Starts the program with what it needs: builds, starts the web-service stand-in on 127.0.0.1:5080
# (the SignInProxy of QBIntegrator/src/App.config), then runs the program under Mono, under Xvfb
# when there is no display. The stand-in stops when the program ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build QBIntegrator.slnx -nologo -v q
(cd stubs/ValravikService/bin/Debug/net48 && exec mono ValravikService.exe 5080) &
stub=$!
trap 'kill $stub 2>/dev/null || true' EXIT
sleep 2
cd QBIntegrator/bin/Debug/net48
export LANG=en_US.UTF-8 MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono QBIntegrator.exe; else xvfb-run -a mono QBIntegrator.exe; fi
