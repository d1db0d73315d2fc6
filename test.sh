#!/usr/bin/env bash
# Builds everything and runs the tests under Mono, in a virtual display when there is none.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/RenreNor.Tests.csproj -nologo -v q -clp:ErrorsOnly
out=tests/bin/Debug/net48
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/* "$out"/
cd "$out"
export MONO_IOMAP=all PATH="$PWD/../../../../stubs/bin:$PATH" STUB_BIN_LOG="$PWD/stub-programs.log"
run=(mono xunit.console.exe RenreNor.Tests.dll -noappdomain "$@")
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1600x900x24" "${run[@]}")
set +e
"${run[@]}" | tee test-output.txt
rc=${PIPESTATUS[0]}
set -e
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' test-output.txt | tail -n 1 |
  while read -r total errors failed skipped; do echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"; done
exit "$rc"
