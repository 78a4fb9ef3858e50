#!/usr/bin/env bash
# Starts two stand-in cameras on 127.0.0.1 and the program under Mono (README, "Start").
set -eu
cd "$(dirname "$0")"
dotnet build NetworkRecorder.csproj -nologo -v:q -o bin/app
dotnet build stubs/camera/CameraStub.csproj -nologo -v:q -o stubs/camera/bin
mkdir -p run/SettingFiles run/Startup
# The camera search goes to this machine, where the stand-in answers.
sed -i 's|<add key="CameraSearchAddress" value="[^"]*"/>|<add key="CameraSearchAddress" value="127.0.0.1"/>|' bin/app/NetworkRecorder.exe.config
# Mono's registry stands in for Windows': the Startup dialog reads the common startup folder there.
csharp -e "Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders\").SetValue(\"Common Startup\", \"$PWD/run/Startup\")"
mono stubs/camera/bin/CameraStub.exe --port 18081 --port 18082 --password secret --log run/camera.log \
  --alarm-file "$PWD/run/alarm-{port}" --search-port 10001 &
camera=$!
trap 'kill $camera' EXIT
cd run
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
  mono ../bin/app/NetworkRecorder.exe trace
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono ../bin/app/NetworkRecorder.exe trace
fi
