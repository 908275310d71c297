#!/usr/bin/env bash
# Builds the program, its Aspose stand-in and the tests, then runs the tests under Mono (and Xvfb where no
# display is set). Prints "N passed, N failed" and fails when a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/RenbeRix.Tests/RenbeRix.Tests.csproj -nologo -v q
runner="$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe | head -n 1)"
export MONO_IOMAP=all
# What the program opens (folders, links) goes to xdg-open, which opens nothing during the tests.
export BROWSER=true
# The tests write the usage record under HKLM: give them a registry of their own.
export MONO_REGISTRY_PATH="$(mktemp -d)"
display=()
[ -n "${DISPLAY:-}" ] || display=(xvfb-run -a)
set +e
"${display[@]}" mono "$runner" tests/RenbeRix.Tests/bin/Debug/net48/RenbeRix.Tests.dll -noshadow -parallel none | tee /tmp/renberix-tests.log
rc=${PIPESTATUS[0]}
set -e
summary=$(grep -E 'Total: [0-9]+' /tmp/renberix-tests.log | tail -n 1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit "$rc"
