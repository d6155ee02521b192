#!/usr/bin/env bash
# Builds everything (the library, NVGClient, the stand-ins, the tests) and runs the tests
# under Mono inside a virtual X display.
set -eu -o pipefail
cd "$(dirname "$0")"
dotnet build NVGClient.sln -nologo -v q
# The runner is run from the tests' folder, as NVGClient finds its files/ beside the running program.
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48"
cp -n "$runner"/* tests/bin/Debug/net48/
xvfb-run -a mono tests/bin/Debug/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll -parallel none "$@" | tee /tmp/xunit-$$.log
# The closing line in the form 'N passed, N failed'.
awk -F'[:,]' '/Tests  Total:/ { t=$2; e=$4; f=$6; s=$8 } END { printf "%d passed, %d failed, %d skipped\n", t-e-f-s, e+f, s }' /tmp/xunit-$$.log
rm -f /tmp/xunit-$$.log
