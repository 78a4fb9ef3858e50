#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono inside Xvfb.
# Prints "N passed, N failed" and exits non-zero when a test fails.
set -eu
cd "$(dirname "$0")/.."
dotnet build stubs/camera/CameraStub.csproj -nologo -v:q -o stubs/camera/bin
dotnet build tests/NetworkRecorder.Tests.csproj -nologo -v:q -o tests/bin
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
status=0
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/NetworkRecorder.Tests.dll -noshadow -parallel none -xml tests/bin/result.xml || status=$?
passed=$(grep -o 'passed="[0-9]*"' tests/bin/result.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' tests/bin/result.xml | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
