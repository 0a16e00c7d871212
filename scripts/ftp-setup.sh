#!/bin/bash
# Local FTP server for the schedule service's report-summary exchange (006): vsftpd on
# 127.0.0.1:21, user velvetiaftp / velvetiaftp with a writable home. Started by scripts/services.sh.
set -e
id velvetiaftp >/dev/null 2>&1 || useradd -m -d /srv/velvetia-ftp -s /bin/bash velvetiaftp
echo 'velvetiaftp:velvetiaftp' | chpasswd
mkdir -p /var/run/vsftpd/empty
cat > /etc/vsftpd-velvetia.conf <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=21
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
connect_from_port_20=YES
pasv_min_port=40000
pasv_max_port=40100
seccomp_sandbox=NO
CONF
if ! pgrep -f "vsftpd /etc/vsftpd-velvetia.conf" >/dev/null; then
    # A vsftpd that the package started (its own settings) would hold the port.
    service vsftpd stop >/dev/null 2>&1 || true
    vsftpd /etc/vsftpd-velvetia.conf
fi
