#!/usr/bin/env bash
# Builds the provider, the HBase REST stand-in, the example and the tests, then runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Example.csproj -nologo -v q
dotnet build tests/ApacheHBase.Tests.csproj -nologo -v q
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" tests/bin/Debug/net48/ApacheHBase.Tests.dll --noresult
