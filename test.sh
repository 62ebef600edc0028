#!/usr/bin/env bash
# Installs the emulator, starts it on 127.0.0.1:5001, runs the tests, then stops it.
set -euo pipefail
cd "$(dirname "$0")"
(cd emulator && npm ci --no-audit --no-fund && cd functions && npm ci --no-audit --no-fund)
setsid bash -c 'cd emulator && exec npm start' > emulator.log 2>&1 &
emulator=$!
trap 'kill -- -$emulator 2>/dev/null || true' EXIT
# Ready once echo answers with a result, not merely once the port is open.
for _ in $(seq 120); do
	if curl -s -H 'Content-Type: application/json' -d '{"data":1}' http://127.0.0.1:5001/demo-test/us-central1/echo | grep -q '"result"'; then
		break
	fi
	sleep 1
done
dotnet test tests
