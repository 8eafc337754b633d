#!/bin/bash
# Installs what is missing, starts the loopback mail services (services.sh), builds the solution
# and runs its tests.
set -e
cd "$(dirname "$0")"
need=()
for p in mono-devel xvfb libsqlite3-0; do dpkg -s "$p" >/dev/null 2>&1 || need+=("$p"); done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
bash services.sh
dotnet test EmailVerify.sln
