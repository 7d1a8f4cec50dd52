#!/usr/bin/env bash
# The test command: builds the service, the stub and the tests, starts the service with start.sh,
# runs the tests under Mono with xunit's net48 console runner, then stops by process id what
# start.sh started.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/CoreSystemStub.csproj
dotnet build tests/GethospitalDetails.Tests.csproj
trap 'kill $(cat .run/pids)' EXIT
bash start.sh
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/GethospitalDetails.Tests.dll
