#!/usr/bin/env bash
# Builds the whole solution, then runs every test assembly under Mono, under Xvfb (TagChecker's
# tests create Windows Forms objects).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build TagChecker.slnx
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$runner" \
  Torrorex.Reader/tests/bin/Debug/net48/Torrorex.Reader.Tests.dll \
  TagChecker/tests/bin/Debug/net48/TagChecker.Tests.dll
