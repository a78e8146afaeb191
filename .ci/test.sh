#!/usr/bin/env bash
# Builds both parts and the tests, then runs the tests under Mono and Xvfb.
set -eo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/LicenseServer/LicenseServer.csproj -nologo -v:q
dotnet build tests/ExPrD.Tests/ExPrD.Tests.csproj -nologo -v:q
export MONO_IOMAP=all
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/ExPrD.Tests/bin/Debug/ExPrD.Tests.dll -noshadow "$@"
