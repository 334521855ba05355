#!/usr/bin/env bash
# Sets up (scripts/setup.sh), builds dp and starts it from the folder that holds dp.exe and DPHelp.chm; F1 opens the help in xchm.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build src/dp.csproj -nologo -v q
cd src/bin/Debug/net48
export MONO_HELP_VIEWER=xchm
exec mono dp.exe
