#!/bin/sh
# Prepares <dir> for CalcHost: <dir>/server/Protocol (EditDriver.dll and the WELDAVIO driver, as the
# server installs them) and <dir>/registry, the registry folder (MONO_REGISTRY_PATH) whose value
# HKLM\SOFTWARE\Peltetro\Pro-Server EX\Environment\Dir names <dir>/server/. Run from the repo root.
set -e
D=$(cd "$1" && pwd)
K="$D/registry/LocalMachine/software/peltetro/pro-server ex/environment"
mkdir -p "$K" "$D/server"
printf '<values>\n<value name="Dir" type="string">%s/server/</value>\n</values>\n' "$D" > "$K/values.xml"
cp -r UpdatePlcInfo/bin/Debug/net48/Protocol "$D/server/"
