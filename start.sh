#!/bin/sh
# Starts TagReaderKeyboard under Mono with what a Windows machine has and Mono lacks: the run
# folder (serial ports and devices.txt of the simulated devices live there), the registry key
# HKCU\SOFTWARE\Microsoft\Windows\CurrentVersion\Run, the pty shim and a display.
here=$(cd "$(dirname "$0")" && pwd)
bin="$here/src/bin/Debug/net48"
[ -f "$bin/TagReaderKeyboard.exe" ] || dotnet build "$here/src" >&2 || exit 1
run="${RUN_DIR:-$here/run}"
mkdir -p "$run" "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
cd "$run" || exit 1
export LD_PRELOAD="$bin/ptyshim.so"
if [ -n "$DISPLAY" ]; then
	exec mono "$bin/TagReaderKeyboard.exe" "$@"
fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$bin/TagReaderKeyboard.exe" "$@"
