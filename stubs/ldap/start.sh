#!/usr/bin/env bash
# Stand-in for Active Directory: starts Debian's slapd on 127.0.0.1, on the port of the program's setting
# ActiveDirectoryServer in 010_RenviliaInfoCollector/App.config ("host:port"). It serves a RootDSE with
# configurationNamingContext and, under CN=Services of that partition, the product's container
# CN=RENVILIA8.0,CN=DaldarioLab with subsets stored as the product stores them (msDS-App-Configuration objects
# whose msDS-ByteArray is the subset's XML in UTF-16 with a byte-order mark), one of them a sensitive subset,
# and CN=Microsoft Exchange with two children. The schema is ad.schema beside this file. Installs slapd and
# ldap-utils when missing; run it as root. stop.sh stops it. Starting it again serves the data anew.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
run="${LDAP_STAND_IN_RUN:-/tmp/renvilia-ldap-stand-in}"
port="$(sed -n 's/.*key="ActiveDirectoryServer" value="[^:"]*:\([0-9]*\)".*/\1/p' "$here/../../010_RenviliaInfoCollector/App.config")"
domain="DC=corp,DC=renvilia,DC=test"
configuration="CN=Configuration,$domain"
services="CN=Services,$configuration"
product="CN=RENVILIA8.0,CN=DaldarioLab,$services"

if [ ! -x /usr/sbin/slapd ] || ! command -v ldapsearch >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y slapd ldap-utils
fi
export PATH="$PATH:/usr/sbin"

"$here/stop.sh"
mkdir -p "$run/data"

cat > "$run/rootdse.ldif" <<LDIF
dn:
configurationNamingContext: $configuration
LDIF

cat > "$run/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include $here/ad.schema
pidfile $run/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
rootDSE $run/rootdse.ldif
access to * by * read

database mdb
suffix "$configuration"
directory $run/data
maxsize 10485760
CONF

# An object of class "container", or of class msDS-App-Configuration holding the subset's XML (UTF-16 with a
# byte-order mark, as ActiveDirectorySubsetModifier writes it).
container() {
    printf 'dn: %s\nobjectClass: container\ncn: %s\ndistinguishedName: %s\n\n' "$1" "$(sed 's/^CN=\([^,]*\).*/\1/' <<<"$1")" "$1"
}
subset() {
    container "$1" | sed 's/^objectClass: container$/objectClass: msDS-App-Configuration/' | sed '$d'
    printf 'msDS-ByteArray:: %s\n\n' "$( (printf '\xff\xfe'; printf '%s' "$2" | iconv -f UTF-8 -t UTF-16LE) | base64 -w0)"
}
xml='<?xml version="1.0" encoding="utf-16"?>'
{
    container "$configuration"
    container "$services"
    container "CN=DaldarioLab,$services"
    container "$product"
    container "CN=RENVILIAGlobal,$product"
    subset "CN=IDlpScanningSettings_8.0,CN=RENVILIAGlobal,$product" \
        "$xml<IDlpScanningSettings><Enabled>true</Enabled><Comment>Größe ≤ 10 МБ</Comment></IDlpScanningSettings>"
    # A list subset stored as a container with an object an item; this one is sensitive.
    container "CN=IProxyAuthenticationPasswordSubset,CN=RENVILIAGlobal,$product"
    subset "CN=Item1,CN=IProxyAuthenticationPasswordSubset,CN=RENVILIAGlobal,$product" \
        "$xml<Item><Password>Secret-Stand-In-2</Password></Item>"
    container "CN=RENVILIAProfiles,$product"
    container "CN=Default,CN=RENVILIAProfiles,$product"
    subset "CN=IExchangeAuthenticationLoginSubset,CN=Default,CN=RENVILIAProfiles,$product" \
        "$xml<IExchangeAuthenticationLoginSubset><Login>CORP\\renvilia-service</Login></IExchangeAuthenticationLoginSubset>"
    subset "CN=IExchangeAuthenticationPasswordSubset,CN=Default,CN=RENVILIAProfiles,$product" \
        "$xml<IExchangeAuthenticationPasswordSubset><Password>Secret-Stand-In-1</Password></IExchangeAuthenticationPasswordSubset>"
    container "CN=Microsoft Exchange,$services"
    container "CN=Corp Organization,CN=Microsoft Exchange,$services"
    container "CN=Active Directory Connections,CN=Microsoft Exchange,$services"
} > "$run/data.ldif"

slapadd -q -f "$run/slapd.conf" -l "$run/data.ldif"
slapd -f "$run/slapd.conf" -h "ldap://127.0.0.1:$port/"
for _ in $(seq 50); do
    if ldapsearch -x -LLL -H "ldap://127.0.0.1:$port" -b "" -s base configurationNamingContext >/dev/null 2>&1; then
        echo "LDAP stand-in for Active Directory listens on 127.0.0.1:$port ($configuration)."
        exit 0
    fi
    sleep 0.2
done
echo "The LDAP stand-in did not start; see $run." >&2
exit 1
