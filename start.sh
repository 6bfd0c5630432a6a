#!/usr/bin/env bash
# Starts the spreadsheet web service replacement, runs the example on the console, and stops the replacement when it ends.
cd "$(dirname "$0")"
dotnet build stubs/SheetService -v q -nologo && dotnet build example -v q -nologo || exit 1
dotnet stubs/SheetService/bin/Debug/net10.0/SheetService.dll --contentRoot "$PWD/stubs/SheetService" &
service=$!
trap 'kill $service' EXIT
for try in $(seq 60); do
	curl -sf http://127.0.0.1:5080/ >/dev/null && break
	sleep 0.5
done
dotnet example/bin/Debug/net10.0/Example.dll "$@"
