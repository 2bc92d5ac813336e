#!/bin/sh
# Builds everything and runs the tests under Mono on a virtual display, with a home folder of
# their own (the Mono registry and the program's data folder live there).
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/tests/TagReaderKeyboard.Tests" || exit 1
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
HOME=$(mktemp -d) || exit 1
export HOME
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
cd "$here/tests/TagReaderKeyboard.Tests/bin/Debug/net48" || exit 1
export LD_PRELOAD="$PWD/ptyshim.so"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" TagReaderKeyboard.Tests.dll -parallel none -noshadow -noappdomain "$@"
result=$?
rm -rf "$HOME"
exit $result
