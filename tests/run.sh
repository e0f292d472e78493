#!/usr/bin/env bash
# Builds everything, starts the servers the tests need, runs every test assembly under Mono and
# closes with "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build Brivotix.slnx -nologo -v q || exit 1
bash scripts/services.sh || exit 1
# The configurator's tests open forms: a virtual display when there is none.
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :97 -screen 0 1280x1024x24 > /dev/null 2>&1 &
  export DISPLAY=:97
  sleep 1
fi
# The runner is copied beside each test assembly and run there without an AppDomain of its own, so
# that AppDomain.CurrentDomain.BaseDirectory is the assembly's folder as it is for the programs.
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48
total=0; failed=0; skipped=0; rc=0
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
  cp -n "$runner"/* "$(dirname "$dll")/"
  # The tests host the VTSuite server in the runner's process: the service's legacy unhandled
  # exception policy (its App.config) keeps a throw on the LDAP client's own thread from ending it.
  config="$(dirname "$dll")/xunit.console.exe.config"
  grep -q legacyUnhandledExceptionPolicy "$config" || sed -i 's|<runtime>|&\n    <legacyUnhandledExceptionPolicy enabled="1" />|' "$config"
  out=$(mono "$(dirname "$dll")/xunit.console.exe" "$dll" -noappdomain 2>&1); r=$?
  echo "$out"
  line=$(echo "$out" | grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' | tail -1)
  [ -n "$line" ] || { echo "no summary from $dll"; rc=1; continue; }
  set -- $(echo "$line" | sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/')
  total=$((total + $1)); failed=$((failed + $2 + $3)); skipped=$((skipped + $4))
  [ "$r" -eq 0 ] || rc=1
done
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$rc" -eq 0 ]
