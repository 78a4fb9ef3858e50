#!/usr/bin/env bash
# Starts two stand-in cameras on 127.0.0.1 and the program under Mono (README, "Start").
set -eu
cd "$(dirname "$0")"
dotnet build NetworkRecorder.csproj -nologo -v:q -o bin/app
dotnet build stubs/camera/CameraStub.csproj -nologo -v:q -o stubs/camera/bin
dotnet build stubs/ntp/NtpStub.csproj -nologo -v:q -o stubs/ntp/bin
mkdir -p run/SettingFiles run/Startup
dpkg -s printer-driver-cups-pdf >/dev/null 2>&1 || apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null
# Printing goes through CUPS; a CUPS-PDF printer stands in for the printer (README, "Print").
lpstat -r 2>/dev/null | grep -q "is running" || cupsd
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
# Settings data files the build ships (the buzzer sound) go where the program reads them: .\SettingFiles\ of the folder it runs in.
cp bin/app/SettingFiles/buzzer.wav run/SettingFiles/
# The camera search goes to this machine, where the stand-in answers.
sed -i 's|\(<add key="CameraSearchAddress" value="\)[^"]*"|\1127.0.0.1"|' bin/app/NetworkRecorder.exe.config
# Mono's registry stands in for Windows': the Startup dialog reads the common startup folder there.
csharp -e "Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders\").SetValue(\"Common Startup\", \"$PWD/run/Startup\")"
mono stubs/camera/bin/CameraStub.exe --port 18081 --port 18082 --password secret --log run/camera.log \
  --alarm-file "$PWD/run/alarm-{port}" --search-port 10001 --set model_audio=1 &
camera=$!
# The stand-in NTP server for Options › System › Clock: server 127.0.0.1:10123 (README, "Start").
mono stubs/ntp/bin/NtpStub.exe --port 10123 &
ntp=$!
trap 'kill $camera $ntp' EXIT
# The Browser buttons reach xdg-open, which runs the stand-in browser that BROWSER names (README, "Start").
export BROWSER="$PWD/stubs/browser/browser.sh" NR_BROWSER_LOG="$PWD/run/browser.log"
cd run
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
  mono ../bin/app/NetworkRecorder.exe trace
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono ../bin/app/NetworkRecorder.exe trace
fi
