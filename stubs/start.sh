#!/usr/bin/env bash
# Starts EigerPcClient under Mono against PaServer, the stand-in telephony web service, on
# 127.0.0.1:${PASERVER_PORT:-18080}: on $DISPLAY when it is set, else under Xvfb. With no saved
# settings it saves those of PaServer's account "yamada" first, since the settings screen is WPF
# and does not open under Mono.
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
trap 'kill $server 2>/dev/null || true' EXIT
sleep 1
# The runtime runs under the program's name, so that Program.Main's one-instance check sees a
# running copy; the copy is written only when it differs, since a running copy holds it.
mono=$(readlink -f "$(command -v mono)")
cmp -s "$mono" "$app/EigerPcClient" || cp "$mono" "$app/EigerPcClient"
if [ -n "${DISPLAY:-}" ]; then
  "$app/EigerPcClient" "$app/EigerPcClient.exe"
else
  xvfb-run -a "$app/EigerPcClient" "$app/EigerPcClient.exe"
fi
