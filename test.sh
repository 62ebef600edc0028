#!/usr/bin/env bash
# Installs the emulator, starts it on 127.0.0.1:5001, runs the tests, then stops it.
set -euo pipefail
cd "$(dirname "$0")"
(cd emulator && npm ci --no-audit --no-fund && cd functions && npm ci --no-audit --no-fund)
setsid bash -c 'cd emulator && exec npm start' > emulator.log 2>&1 &
emulator=$!
# Stops the emulator's whole process group and waits until it has let its ports go.
trap 'kill -- -$emulator 2>/dev/null; while kill -0 -- -$emulator 2>/dev/null; do sleep 1; done' EXIT
# Ready once echo answers with a result, not merely once the port is open.
for _ in $(seq 120); do
	if curl -s -H 'Content-Type: application/json' -d '{"data":1}' http://127.0.0.1:5001/demo-test/us-central1/echo | grep -q '"result"'; then
		break
	fi
	sleep 1
done
dotnet test tests
