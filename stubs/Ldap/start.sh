#!/bin/sh
# Stand-in for a Windows domain controller's LDAP directory (Active Directory), for Synchronizer SyncEngine
# (System.DirectoryServices, "LDAP://<group DomainName>"): Debian's slapd on loopback holding the
# computer entries of computers.ldif under the schema of computer-schema.ldif. Anonymous read;
# searches with an empty base DN (what "LDAP://127.0.0.1" sends) go to dc=lab,dc=local.
# Needs: apt-get install -y slapd ldap-utils (no configuration: the instance here is its own).
# Usage: start.sh [folder] [port]   (defaults /tmp/ldapstandin, 389; a group's DomainName
# 127.0.0.1 reaches port 389). Prints "listening on 127.0.0.1:<port>"; stop: kill $(cat <folder>/slapd.pid)
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
DIR=${1:-/tmp/ldapstandin}
PORT=${2:-389}
if [ -f "$DIR/slapd.pid" ]; then kill "$(cat "$DIR/slapd.pid")" 2>/dev/null || true; sleep 1; fi
rm -rf "$DIR"
mkdir -p "$DIR/config" "$DIR/db"
cat > "$DIR/config.ldif" <<CFG
dn: cn=config
objectClass: olcGlobal
cn: config
olcPidFile: $DIR/slapd.pid

dn: cn=module,cn=config
objectClass: olcModuleList
cn: module
olcModulePath: /usr/lib/ldap
olcModuleLoad: back_mdb

dn: cn=schema,cn=config
objectClass: olcSchemaConfig
cn: schema

include: file:///etc/ldap/schema/core.ldif
include: file://$HERE/computer-schema.ldif

dn: olcDatabase={-1}frontend,cn=config
objectClass: olcDatabaseConfig
objectClass: olcFrontendConfig
olcDatabase: {-1}frontend
olcAccess: to * by * read
olcDefaultSearchBase: dc=lab,dc=local

dn: olcDatabase={1}mdb,cn=config
objectClass: olcDatabaseConfig
objectClass: olcMdbConfig
olcDatabase: {1}mdb
olcSuffix: dc=lab,dc=local
olcDbDirectory: $DIR/db
olcRootDN: cn=admin,dc=lab,dc=local
olcAccess: to * by * read
CFG
slapadd -n 0 -F "$DIR/config" -l "$DIR/config.ldif"
slapadd -n 1 -F "$DIR/config" -l "$HERE/computers.ldif"
slapd -F "$DIR/config" -h "ldap://127.0.0.1:$PORT/" </dev/null >/dev/null 2>&1 || { echo "slapd did not start (port $PORT in use?)" >&2; exit 1; }
i=0
until ldapsearch -x -H "ldap://127.0.0.1:$PORT/" -b "dc=lab,dc=local" -s base >/dev/null 2>&1; do
  i=$((i+1)); [ $i -gt 50 ] && { echo "slapd did not start" >&2; exit 1; }; sleep 0.2
done
echo "listening on 127.0.0.1:$PORT"
