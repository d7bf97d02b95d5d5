#!/usr/bin/env bash
# Stand-in for Active Directory: starts Debian's slapd on 127.0.0.1, on the port of the program's setting
# ActiveDirectoryServer in 010_RenviliaInfoCollector/App.config ("host:port"). It serves a RootDSE with
# configurationNamingContext and defaultNamingContext; under CN=Services of the configuration partition, the
# product's container CN=RENVILIA8.0,CN=DaldarioLab with subsets stored as the product stores them
# (msDS-App-Configuration objects whose msDS-ByteArray is the subset's XML in UTF-16 with a byte-order mark), one of
# them a sensitive subset, and CN=Microsoft Exchange with two children; in the domain, a database of its own, a group
# and users under CN=Users. The schema is ad.schema beside this file. Installs slapd and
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
mkdir -p "$run/data" "$run/domain"

cat > "$run/rootdse.ldif" <<LDIF
dn:
configurationNamingContext: $configuration
defaultNamingContext: $domain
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

database mdb
suffix "$domain"
directory $run/domain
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

# The domain's group and users, each with a GUID and a SID that end in its number: objectGUID holds the GUID's bytes
# in the order of .NET's Guid.ToByteArray, as AD keeps them, objectSid the SID's binary form
# (S-1-5-21-67305985-134678021-202050057-<1024 + number>). A group lists its members, a user its groups.
users="CN=Users,$domain"
account() {
    local guid sid
    guid="$(printf '5f1e0c2a8d3b4c6e9a7f2b4d6c8e00%02x' "$4" | sed 's/^\(..\)\(..\)\(..\)\(..\)\(..\)\(..\)\(..\)\(..\)/\4\3\2\1\6\5\8\7/; s/../\\x&/g')"
    sid="\\x01\\x05\\x00\\x00\\x00\\x00\\x00\\x05\\x15\\x00\\x00\\x00\\x01\\x02\\x03\\x04\\x05\\x06\\x07\\x08\\x09\\x0a\\x0b\\x0c\\x$(printf %02x "$4")\\x04\\x00\\x00"
    printf 'dn: CN=%s,%s\nobjectClass: top\nobjectClass: %s\ncn: %s\nname: %s\ndistinguishedName: CN=%s,%s\nsAMAccountName: %s\n' \
        "$2" "$users" "$1" "$2" "$2" "$2" "$users" "$3"
    printf 'objectGUID:: %s\nobjectSid:: %s\n' "$(printf "$guid" | base64 -w0)" "$(printf "$sid" | base64 -w0)"
}
user() {
    account user "$1" "$2" "$3"
    printf 'objectCategory: person\ndisplayName: %s\nuserPrincipalName: %s@corp.renvilia.test\n' "$1" "$2"
    shift 3
    for group in "$@"; do
        printf 'memberOf: CN=%s,%s\n' "$group" "$users"
    done
    echo
}
group() {
    account group "$1" "$2" "$3"
    echo 'objectCategory: group'
    shift 3
    for member in "$@"; do
        printf 'member: CN=%s,%s\n' "$member" "$users"
    done
    echo
}
{
    printf 'dn: %s\nobjectClass: top\nobjectClass: domainDNS\ndc: corp\nname: corp\ndistinguishedName: %s\n\n' "$domain" "$domain"
    container "$users"
    group "Finance" finance 10 "Alice Archer" "Bob Baker"
    user "Alice Archer" aarcher 11 Finance
    user "Bob Baker" bbaker 12 Finance
    user "Carol Clark" cclark 13
} > "$run/domain.ldif"

slapadd -q -f "$run/slapd.conf" -b "$configuration" -l "$run/data.ldif"
slapadd -q -f "$run/slapd.conf" -b "$domain" -l "$run/domain.ldif"
slapd -f "$run/slapd.conf" -h "ldap://127.0.0.1:$port/"
for _ in $(seq 50); do
    if ldapsearch -x -LLL -H "ldap://127.0.0.1:$port" -b "" -s base configurationNamingContext >/dev/null 2>&1; then
        echo "LDAP stand-in for Active Directory listens on 127.0.0.1:$port ($configuration, $domain)."
        exit 0
    fi
    sleep 0.2
done
echo "The LDAP stand-in did not start; see $run." >&2
exit 1
