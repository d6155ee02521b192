#!/usr/bin/env bash
# Starts NVGClient from its working folder together with the stand-ins of the hosts it talks to
# (stubs/): the NVG server, serving the layers of the folder given (stubs/NvgServer/layers by default),
# the 3D view, logging what it receives to run/view3d.log and keeping unit bitmaps in run/view3d-bitmaps,
# and SQL Server, serving the LTDB tables of stubs/SqlServer/LTDB on port 1433.
# Run it on an X display; with none, as 'xvfb-run -a ./start.sh'.
set -eu
cd "$(dirname "$0")"
layers=$(realpath "${1:-stubs/NvgServer/layers}")
dotnet build NVGClient.sln -nologo -v q
mkdir -p run
mono stubs/NvgServer/bin/Debug/net48/NvgServer.exe "$layers" &
pids=$!
mono stubs/View3D/bin/Debug/net48/View3D.exe run/view3d.log run/view3d-bitmaps &
pids="$pids $!"
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe stubs/SqlServer/LTDB 1433 &
pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT
sleep 2
cd 002_NVGClient/bin/Debug/net48
mono NVGClient.exe
