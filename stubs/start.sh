#!/usr/bin/env bash
# Starts EigerPcClient under Mono and Xvfb against PaServer, the stand-in telephony web service,
# on 127.0.0.1:${PASERVER_PORT:-18080}. With no saved settings it saves those of PaServer's
# account "yamada" first, since the settings screen is WPF and does not open under Mono.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PASERVER_PORT:-18080}
app="$root/src/bin/Debug/net48"
cd "$root"

dotnet build EigerPcClient.sln -nologo -v quiet
cc -shared -fPIC -o "$app/libuser32.so" stubs/user32/user32.c

cat > "$app/registry-setup.cs" <<CS
using System.Reflection;
using Microsoft.Win32;
Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close();
var registry = Assembly.LoadFrom("$app/EigerPcClient.exe").GetType("EigerPcClient.Service.RegistryService");
var settings = BindingFlags.Static | BindingFlags.NonPublic;
if ((bool)registry.GetProperty("IsFirst", settings).GetValue(null)) {
    registry.GetProperty("HostName", settings).SetValue(null, "127.0.0.1:$port");
    registry.GetProperty("AccountId", settings).SetValue(null, "yamada");
    registry.GetProperty("Password", settings).SetValue(null, "pass1234");
    registry.GetProperty("IsPolling", settings).SetValue(null, true);
    registry.GetMethod("CreateRegistry").Invoke(null, null);
}
CS
csharp "$app/registry-setup.cs"

mono stubs/PaServer/bin/Debug/net48/PaServer.exe "$port" &
server=$!
trap 'kill $server' EXIT
sleep 1
xvfb-run -a mono "$app/EigerPcClient.exe"
