#!/usr/bin/env bash
# Builds the whole solution and runs every test assembly (tests/*/bin/Debug/*.Tests.dll, or the ones given)
# with xunit's console runner under Mono, inside Xvfb for the WinForms tests. Ends with "N passed, N failed".
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
bash scripts/services.sh
dotnet build VelveTia.sln -v q -nologo || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
if [ $# -gt 0 ]; then dlls=("$@"); else dlls=(tests/*/bin/Debug/*.Tests.dll); fi
export MONO_IOMAP=all
passed=0 failed=0 rc=0
for dll in "${dlls[@]}"; do
    out=$(xvfb-run -a mono "$runner" "$dll" -parallel none -noshadow -noappdomain 2>&1)
    code=$?
    echo "$out"
    line=$(echo "$out" | grep -E "Total: [0-9]+" | tail -1)
    total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
    errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
    fail=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
    skip=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
    if [ -z "$line" ] || [ "$code" != 0 ]; then rc=1; fi
    if [ -n "$line" ]; then
        passed=$((passed + total - fail - skip)); failed=$((failed + fail + errors))
    else
        failed=$((failed + 1))
    fi
done
echo "$passed passed, $failed failed"
[ "$failed" = 0 ] && exit $rc || exit 1
