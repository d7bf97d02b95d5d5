#!/usr/bin/env bash
# Seeds this machine like a server that the program is made for: Exchange with a mailbox role, the product
# installed with its logs, configuration, service and a crash dump, the .NET folder, and the Windows tools
# that the collectors start (stand-ins in stubs/tools). Values go to Mono's registry, files under
# /var/lib/renvilia-machine. It builds the stand-ins of Windows libraries into stubs/tools. Run it as root
# before start.sh; running it again seeds the machine anew.
set -euo pipefail
tools="$(cd "$(dirname "$0")/../tools" && pwd)"
machine=/var/lib/renvilia-machine
install="$machine/Program Files/Daldario Lab/Daldario Security for Microsoft Exchange Server"
configured_logs="$machine/Logs"
framework="$machine/Windows/Microsoft.NET/Framework"

rm -rf "$machine"
mkdir -p "$install/logs" "$install/Configuration" "$configured_logs" "$machine/eventlogs" "$machine/exchange" \
         "$framework/v4.0.30319" "${framework}64/v4.0.30319"

# The product: its installation log, logs of the last days, one log older than the default four weeks, a
# crash dump, and subsets stored in files.
echo "Product installation completed successfully." > "$install/logs/kseinstall.log"
echo "$(date -u +%FT%T) Service started." > "$install/logs/KSCM8.log"
echo "$(date -u +%FT%T) Scan finished." > "$configured_logs/ScanLogic.log"
printf 'Date,Sender,Verdict\n%s,sender@example.com,Clean\n' "$(date -u +%F)" > "$install/logs/Statistics.csv"
echo "Rotated log" > "$install/logs/rotated.log.txt" && (cd "$install/logs" && python3 -c "import zipfile; zipfile.ZipFile('KSCM8.1.zip', 'w').write('rotated.log.txt')") && rm "$install/logs/rotated.log.txt"
echo "Old log" > "$install/logs/Old.log" && touch -d "40 days ago" "$install/logs/Old.log"
head -c 4096 /dev/urandom > "$install/logs/KSCM8.dmp"
for subset in Logging Notifications; do
    printf '<?xml version="1.0" encoding="utf-16"?>\n<%sSettings><Enabled>true</Enabled></%sSettings>\n' "$subset" "$subset" \
        | iconv -t UTF-16 > "$install/Configuration/$subset.config"
done
cat > "$machine/Common.cs" <<'CS'
[assembly: System.Reflection.AssemblyVersion("8.0.0.0")]
[assembly: System.Reflection.AssemblyFileVersion("8.0.4012.0")]
[assembly: System.Reflection.AssemblyInformationalVersion("8.0.4012.0")]
CS
mcs -target:library -out:"$install/Common.dll" "$machine/Common.cs" >/dev/null
rm "$machine/Common.cs"

# .NET's folders, with the data access library of each.
head -c 2048 /dev/urandom > "$framework/v4.0.30319/mscordacwks.dll"
head -c 2048 /dev/urandom > "${framework}64/v4.0.30319/mscordacwks.dll"

# Exchange's mailboxes: one line a mailbox, "database<TAB>server<TAB>mailbox".
server="$(hostname)"
printf 'DB01\t%s\talice\nDB01\t%s\tbob\nDB02\t%s\tcarol\nDB03\tOTHER-SERVER\tdave\n' "$server" "$server" "$server" > "$machine/exchange/mailboxes.tsv"

# Event logs: one XML file a channel; events of the last days and one older than four weeks.
event() { # provider, days ago, level, message
    printf '<Event><System><Provider Name="%s"/><TimeCreated SystemTime="%s"/><Level>%s</Level></System><Data>%s</Data></Event>\n' \
        "$1" "$(date -u -d "$2 days ago" +%Y-%m-%dT%H:%M:%S.000Z)" "$3" "$4"
}
{ echo "<Events>"; event RENVILIA 1 4 "Protection started."; event KSCM8 2 2 "Update failed."
  event MSExchangeIS 3 4 "Store mounted."; event RENVILIA 40 4 "Old event."; echo "</Events>"; } > "$machine/eventlogs/Application.xml"
{ echo "<Events>"; event "Service Control Manager" 1 4 "The KSCM8 service entered the running state."; echo "</Events>"; } > "$machine/eventlogs/System.xml"
{ echo "<Events>"; event "Daldario" 5 3 "License expires soon."; echo "</Events>"; } > "$machine/eventlogs/Daldario Event Log.xml"
{ echo "<Events>"; event "Daldario Security for Exchange Servers" 1 4 "Anti-virus bases updated."; echo "</Events>"; } > "$machine/eventlogs/Daldario Security for Exchange Servers.xml"

# The registry.
csharp >/dev/null <<CS
using Microsoft.Win32;
Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\MMC\SnapIns\FX:{ccf061c4-b4b1-405f-9af6-e04741f5e7e3}", "ApplicationBase", @"$install");
Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Daldario Lab\Daldario Security for Microsoft Exchange Server", "LogsFolder", @"$configured_logs");
Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\ExchangeServer\v15\MailboxRole", "ConfiguredVersion", "15.1.2507.6");
Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\ExchangeServer\v15\FrontendTransportRole", "ConfiguredVersion", "15.1.2507.6");
Registry.SetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\KSCM8", "ObjectName", "LocalSystem");
Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "EnableLUA", 1, RegistryValueKind.DWord);
Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\.NetFramework", "InstallRoot", @"$framework/");
Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion", "InstallationType", "Server");
CS

# PowerShellScript starts "<System folder>\WindowsPowerShell\v1.0\powershell.exe". Mono's System folder is
# empty: it looks that name up on PATH as it stands, then starts the file at the name with '/' for '\'.
mkdir -p "$tools/WindowsPowerShell/v1.0"
ln -sf ../../powershell.exe "$tools/WindowsPowerShell/v1.0/powershell.exe"
ln -sf powershell.exe "$tools/WindowsPowerShell\\v1.0\\powershell.exe"

# Stand-ins of Windows libraries (see kernel32.c and ole32.c).
gcc -shared -fPIC -o "$tools/libkernel32.so" "$(dirname "$0")/kernel32.c"
gcc -shared -fPIC -o "$tools/libole32.so" "$(dirname "$0")/ole32.c"
