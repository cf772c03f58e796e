#!/usr/bin/env bash
# Builds the module, its stand-ins, the example host and the tests, then runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build examples/EditorHost -v q -nologo
dotnet build stubs/SqlServer -v q -nologo
dotnet build tests/ModuleTests -v q -nologo
results=$(mktemp)
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
	tests/ModuleTests/bin/Debug/net48/ModuleTests.dll -parallel none -noshadow -xml "$results"
count() { grep -o "<assembly [^>]*" "$results" | grep -o " $1=\"[0-9]*\"" | tr -dc 0-9; }
echo "$(count passed) passed, $(count failed) failed"
