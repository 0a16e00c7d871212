#!/usr/bin/env bash
# Starts the local services the programs and tests use: MariaDB.
set -e
if ! mysqladmin -uroot status >/dev/null 2>&1; then
    service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 30); do mysqladmin -uroot status >/dev/null 2>&1 && break; sleep 1; done
fi
# The test directory of the user import (007): slapd on 127.0.0.1:389.
bash "$(dirname "$0")/slapd.sh"
# The FTP server of the schedule service's report summary (006): vsftpd on 127.0.0.1:21.
bash "$(dirname "$0")/ftp-setup.sh"
