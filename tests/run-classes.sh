#!/usr/bin/env bash
# Builds the tests and runs each test class in a process of its own, as each is a start of the game against a new run
# of the stand-in server. One process cannot be made fresh again: the game's statics (UI_Buttons' button maps,
# Main.stageType, ...) and the stand-in server's per-run state (accounts by user id, monsters, parties, the event's
# kill count, ...) are static fields that .NET initializes once a process, so what one class leaves there would reach
# the next. Exits 1 when a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Game.Tests
passed=0; failed=0
taken() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null || { cat /proc/net/tcp /proc/net/tcp6 2>/dev/null || true; } | awk -v p="$(printf ':%04X$' "$1")" '$2 ~ p { f = 1 } END { exit !f }'; }
for class in $(grep -l '\[Fact' tests/Game.Tests/*.cs | xargs -n1 basename | sed 's/\.cs$//' | sort); do
  # The class before may still hold the stand-in's fixed ports a moment after its run ends, and a connection that the system
  # gave one of them as its own end (they lie in its range for connections) keeps it a minute after it closes (TIME-WAIT),
  # when no listener may take it: wait (at most 70 s) till no socket holds them.
  for port in 15000 40051 40052 40053; do
    for i in $(seq 350); do taken $port || break; sleep 0.2; done
    taken $port && echo "port $port is still taken before $class"
  done
  out=$(dotnet test tests/Game.Tests --no-build --filter "FullyQualifiedName~Game.Tests.$class." 2>&1) || true
  echo "$out" | grep -E -A3 '^\s+Failed |Passed!|Failed!|No test' || true
  p=$(echo "$out" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p' | tail -1); f=$(echo "$out" | sed -n 's/.*Failed: *\([0-9]*\),.*/\1/p' | tail -1)
  if [ -z "$p" ]; then echo "$out" | tail -20; failed=$((failed + 1)); continue; fi
  passed=$((passed + p)); failed=$((failed + ${f:-0}))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
