#!/usr/bin/env bash
# Builds every project of Security.sln and runs the xunit tests under Mono.
# The last line is the count alone: "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")/.."
dotnet build Security.sln -nologo -v q -clp:ErrorsOnly || exit 1
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The tests run on a copy of bin/, so that the settings they write stay out of the program's own.
mkdir -p tests/TestResults && rm -rf bin.test && cp -a bin bin.test
cd bin.test
MONO_IOMAP=all timeout 2400 mono "$RUNNER" Security.Tests.dll -noshadow -xml ../tests/TestResults/results.xml | tee ../tests/TestResults/console.txt
python3 - ../tests/TestResults/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    r = ET.parse(sys.argv[1]).getroot()
    a = r.find("assembly")
    passed, failed = int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", "0"))
except Exception:
    passed, failed = 0, 1
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or not passed else 0)
PY
