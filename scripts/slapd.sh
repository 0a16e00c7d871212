#!/bin/bash
# Starts the test directory: a private Debian slapd on 127.0.0.1:389 holding dc=velvetia,dc=test
# (OUs, a group, users with a card ID in employeeNumber, computers), read anonymously; alice's password is alice-pw.
# Used by scripts/services.sh, the tests and the README. Idempotent: a running instance is reused.
set -e
DIR=${VELVETIA_LDAP_DIR:-/tmp/velvetia-slapd}
if [ -f "$DIR/slapd.pid" ] && kill -0 "$(cat "$DIR/slapd.pid")" 2>/dev/null; then
    exit 0
fi
if ! command -v slapd >/dev/null; then
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q slapd ldap-utils >/dev/null
fi
rm -rf "$DIR" && mkdir -p "$DIR/db"
cat > "$DIR/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
pidfile $DIR/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
database mdb
suffix "dc=velvetia,dc=test"
rootdn "cn=admin,dc=velvetia,dc=test"
rootpw admin
directory $DIR/db
access to * by * read
CONF
slapadd -q -f "$DIR/slapd.conf" <<'LDIF'
dn: dc=velvetia,dc=test
objectClass: dcObject
objectClass: organization
dc: velvetia
o: VelveTia

dn: ou=Sales,dc=velvetia,dc=test
objectClass: organizationalUnit
ou: Sales

dn: ou=Beijing,ou=Sales,dc=velvetia,dc=test
objectClass: organizationalUnit
ou: Beijing

dn: ou=IT,dc=velvetia,dc=test
objectClass: organizationalUnit
ou: IT

dn: ou=Computers,dc=velvetia,dc=test
objectClass: organizationalUnit
ou: Computers

dn: uid=alice,ou=Sales,dc=velvetia,dc=test
objectClass: inetOrgPerson
uid: alice
cn: Alice Smith
sn: Smith
displayName: Alice Smith
mail: alice@velvetia.test
employeeNumber: 10001
userPassword: alice-pw

dn: uid=bob,ou=Sales,dc=velvetia,dc=test
objectClass: inetOrgPerson
uid: bob
cn: Bob Jones
sn: Jones
displayName: Bob Jones
mail: bob@velvetia.test
employeeNumber: 10002

dn: uid=carol,ou=Beijing,ou=Sales,dc=velvetia,dc=test
objectClass: inetOrgPerson
uid: carol
cn: Carol Wang
sn: Wang
displayName: Carol Wang
mail: carol@velvetia.test
employeeNumber: 10003

dn: uid=dave,ou=IT,dc=velvetia,dc=test
objectClass: inetOrgPerson
uid: dave
cn: Dave Brown
sn: Brown
displayName: Dave Brown
mail: dave@velvetia.test
employeeNumber: 10004

dn: cn=Printing,ou=IT,dc=velvetia,dc=test
objectClass: groupOfNames
cn: Printing
member: uid=alice,ou=Sales,dc=velvetia,dc=test
member: uid=dave,ou=IT,dc=velvetia,dc=test

dn: cn=PC01,ou=Computers,dc=velvetia,dc=test
objectClass: device
cn: PC01

dn: cn=PC02,ou=Computers,dc=velvetia,dc=test
objectClass: device
cn: PC02
LDIF
# A slapd that the package started (its own suffix) would hold the port.
service slapd stop >/dev/null 2>&1 || true
slapd -f "$DIR/slapd.conf" -h "ldap://127.0.0.1:389/"
for i in $(seq 50); do
    ldapsearch -x -H ldap://127.0.0.1:389 -b "dc=velvetia,dc=test" -s base dn >/dev/null 2>&1 && exit 0
    sleep 0.1
done
echo "slapd did not start" >&2
exit 1
