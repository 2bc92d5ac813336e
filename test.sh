#!/bin/sh
# Builds everything and runs the tests under Mono on a virtual display.
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/tests/TagReaderKeyboard.Tests" || exit 1
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
cd "$here/tests/TagReaderKeyboard.Tests/bin/Debug/net48" || exit 1
export LD_PRELOAD="$PWD/ptyshim.so"
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" TagReaderKeyboard.Tests.dll -parallel none -noshadow "$@"
