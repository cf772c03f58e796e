#!/usr/bin/env bash
# Builds the module, its stand-ins, the example host and the tests, then runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build examples/EditorHost -v q -nologo
dotnet build tests/ModuleTests -v q -nologo
mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
	tests/ModuleTests/bin/Debug/net48/ModuleTests.dll -parallel none -noshadow
