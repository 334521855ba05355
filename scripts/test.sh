#!/usr/bin/env bash
# Builds dp and runs its tests under Xvfb against the database dp_test on 127.0.0.1.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test dp.slnx
