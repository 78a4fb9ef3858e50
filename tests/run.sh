#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono inside Xvfb,
# each test file in a process of its own (the program keeps its state in statics, as one program does).
# Prints "N passed, N failed" and exits non-zero when a test fails.
set -eu
cd "$(dirname "$0")/.."
dotnet build stubs/camera/CameraStub.csproj -nologo -v:q -o stubs/camera/bin
dotnet build stubs/ntp/NtpStub.csproj -nologo -v:q -o stubs/ntp/bin
dotnet build tests/NetworkRecorder.Tests.csproj -nologo -v:q -o tests/bin
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
status=0 passed=0 failed=0
for file in tests/*Tests.cs; do
  name=$(basename "$file" .cs)
  classes=$(grep -oE 'public class \w+' "$file" | awk '{print $3}' | grep -v 'Fixture$' | sed 's/^/-class TALVATO.VASW50.NetworkRecorder.Tests./')
  rm -f "tests/bin/$name.xml"
  # Mono now and then hangs while the runner unloads the tests' domain after they finished:
  # such a run writes no result and is run once more.
  for try in 1 2; do
    [ -f "tests/bin/$name.xml" ] && break
    timeout 600 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/NetworkRecorder.Tests.dll \
      -noshadow -parallel none $classes -xml "tests/bin/$name.xml" || true
  done
  if [ -f "tests/bin/$name.xml" ]; then
    passed=$((passed + $(grep -o 'passed="[0-9]*"' "tests/bin/$name.xml" | head -1 | tr -dc 0-9)))
    failed=$((failed + $(grep -o 'failed="[0-9]*"' "tests/bin/$name.xml" | head -1 | tr -dc 0-9)))
  else
    echo "$name: no result (timed out or crashed)"
    failed=$((failed + $(grep -c '\[Fact' "$file")))
  fi
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] || status=1
exit $status
