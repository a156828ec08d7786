#!/usr/bin/env bash
# Stand-in for Windows' service control manager and the C:\helpdesk_service folder, run as root:
# /helpdesk_service plays C:\helpdesk_service (see ../shared/mono-notes.md) and mono-service plays
# the service control manager. Stop the service with: kill $(cat /tmp/HelpdeskMonitorEmailService.exe.lock)
set -e
cd "$(dirname "$0")/.."
dotnet build src -o build/service
dotnet build stubs/MonitorEmail -o build/MonitorEmail
mkdir -p /helpdesk_service
cd /helpdesk_service
cp "$OLDPWD/build/MonitorEmail/MonitorEmail.exe" .
[ -e MonitorEmail.exe.config ] || cp "$OLDPWD/stubs/MonitorEmail/MonitorEmail.exe.config" .
for f in MonitorEmail.exe MonitorEmail.exe.config servicelog.log; do ln -sfn "$f" "C:\\helpdesk_service\\$f"; done
mono-service -d:/helpdesk_service "$OLDPWD/build/service/HelpdeskMonitorEmailService.exe"
