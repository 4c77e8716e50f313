#!/bin/bash
# Builds the whole solution and runs all tests under Mono (inside Xvfb, so that forms have a display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ProcessMap.sln -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mkdir -p tests/results
rm -f tests/results/results.xml
xvfb-run -a mono "$RUNNER" tests/ProcessMap.Tests/bin/Debug/ProcessMap.Tests.dll -noshadow -parallel none -xml tests/results/results.xml "$@" || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('tests/results/results.xml').getroot().find('assembly')
print(f"{int(a.get('passed'))} passed, {int(a.get('failed'))} failed, {int(a.get('skipped'))} skipped")
exit(1 if int(a.get('failed')) or int(a.get('errors')) or not int(a.get('total')) else 0)
PY
# The results decide: Mono may still crash in a finalizer at shutdown, after every test has reported.
[ "${status:-0}" = 0 ] || echo "(the test runner exited with $status after writing its results)"
