#!/usr/bin/env bash
# Builds, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:14331, runs the example
# under Mono with the culture es-PE and stops the stand-in.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Lanmefen.sln -v q -nologo
export MONO_IOMAP=all LANG=es_PE.UTF-8
coproc SERVIDOR { exec dotnet stubs/SqlServer/bin/Debug/net8.0/SqlServer.dll 14331 Lanmefen.Query.DBSQL/Script; }
trap 'kill $SERVIDOR_PID 2>/dev/null || true' EXIT
read -r listo <&"${SERVIDOR[0]}"
echo "Servidor SQL: $listo"
mono example/bin/Debug/net48/Lanmefen.Ejemplo.exe
