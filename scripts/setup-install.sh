#!/usr/bin/env bash
# Prepares a VelveTia install on this machine: copies the template install/ to <installDir>, builds the
# database <dbName> (default PrintUsage) from install/Data/Script on the local MariaDB, writes its ODBC
# connection string into <installDir>/bin/SysConfig.ini and the registry value InstallPath (Mono's registry,
# in $MONO_REGISTRY_PATH when set). MariaDB must be running (scripts/services.sh).
set -euo pipefail
dir=${1:?usage: setup-install.sh <installDir> [dbName]}
db=${2:-PrintUsage}
root=$(cd "$(dirname "$0")/.." && pwd)
mkdir -p "$dir"
dir=$(cd "$dir" && pwd)
cp -r "$root/install/." "$dir/"
mkdir -p "$dir/Avalon"

# The code names the ODBC driver "MySQL ODBC 5.1 Driver": register that name for the MariaDB driver.
if ! grep -q '^\[MySQL ODBC 5.1 Driver\]' /etc/odbcinst.ini 2>/dev/null; then
    printf '[MySQL ODBC 5.1 Driver]\nDriver=libmaodbc.so\nDescription=MariaDB Connector/ODBC\n' >> /etc/odbcinst.ini
fi

scripts="$root/install/Data/Script"
mysql -uroot -e "CREATE USER IF NOT EXISTS 'velvetia'@'localhost' IDENTIFIED BY 'velvetia';
    GRANT ALL ON *.* TO 'velvetia'@'localhost'; DROP DATABASE IF EXISTS \`$db\`;"
sed "s/PrintUsage/$db/" "$scripts/MySql_CreateDB.sql" | mysql -uroot
mysql -uroot "$db" < "$scripts/MySql_CreateTable.sql"
mysql -uroot "$db" < "$scripts/MySql_InsertData.sql"

conn="Driver={MySQL ODBC 5.1 Driver};Server=localhost;Database=$db;Uid=velvetia;Pwd=velvetia;Option=3;"
sed -i "s|^ConnectString=.*|ConnectString=$conn|" "$dir/bin/SysConfig.ini"

csharp -e "Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\Wow6432Node\\PrintUsage\").SetValue(\"InstallPath\", \"$dir\");"
echo "install ready: $dir (database $db)"
