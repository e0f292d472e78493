#!/usr/bin/env bash
# Starts the local servers that the programs and the tests use, each only if it isn't running:
# MariaDB on 127.0.0.1:3307 in place of SQL Server, with the stand-in functions and the schema
# loaded into the database vtsuite (user vtsuite, password vtsuite), and the ODBC data source
# Brivotix; an SMTP sink on 127.0.0.1:2525 that prints every mail it gets to .run/smtp.log; and
# slapd on 127.0.0.1:3890 in place of Active Directory, with the entries of stubs/ldap; and two
# vsftpd servers for GarriVio's uploads, plain FTP on 127.0.0.1:2121 and implicit FTPS on
# 127.0.0.1:9990, both for the local user garrivio (password garrivio), whose home holds the
# folders upload, index, digiturf and cheques.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
run=$root/.run
mkdir -p "$run"
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_port() {
  for _ in $(seq 150); do up "$1" && return 0; sleep 0.2; done
  echo "services: nothing listens on port $1, see $run" >&2; return 1
}

if ! up 3307; then
  d=$run/mariadb
  [ -d "$d/mysql" ] || mariadb-install-db --datadir="$d" --user=root --auth-root-authentication-method=normal > "$run/mariadb-install.log" 2>&1
  mariadbd --no-defaults --datadir="$d" --socket="$d/sock" --port=3307 --bind-address=127.0.0.1 --user=root \
    --lower-case-table-names=1 --pid-file="$d/pid" > "$run/mariadb.log" 2>&1 &
  wait_port 3307 || exit 1
  sql() { mariadb --protocol=tcp -h127.0.0.1 -P3307 -uroot "$@"; }
  sql -e "DROP DATABASE IF EXISTS vtsuite; CREATE DATABASE vtsuite; DROP DATABASE IF EXISTS dbo; CREATE DATABASE dbo;
          CREATE USER IF NOT EXISTS vtsuite@'127.0.0.1' IDENTIFIED BY 'vtsuite';
          GRANT ALL ON vtsuite.* TO vtsuite@'127.0.0.1'; GRANT ALL ON dbo.* TO vtsuite@'127.0.0.1';" &&
  sql vtsuite < "$root/stubs/sqlserver.sql" && sql vtsuite < "$root/db/schema.sql" || exit 1
fi

if ! up 2525; then
  /usr/bin/python3 -u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:2525 >> "$run/smtp.log" 2>&1 &
  wait_port 2525 || exit 1
fi

if ! up 3890; then
  rm -rf "$run/ldap" && mkdir -p "$run/ldap"
  sed "s|@STUBS@|$root/stubs/ldap|; s|@DATA@|$run/ldap|" "$root/stubs/ldap/slapd.conf" > "$run/slapd.conf"
  slapd -f "$run/slapd.conf" -h ldap://127.0.0.1:3890/ > "$run/slapd.log" 2>&1 || exit 1
  wait_port 3890 || exit 1
  ldapadd -x -H ldap://127.0.0.1:3890 -D cn=admin,dc=brivotix,dc=local -w secret -f "$root/stubs/ldap/directory.ldif" > "$run/ldapadd.log" || exit 1
fi

id garrivio > /dev/null 2>&1 || useradd -m -s /bin/bash garrivio
echo garrivio:garrivio | chpasswd
for folder in upload index digiturf cheques; do install -d -o garrivio "/home/garrivio/$folder"; done
ftp() { # name port first-passive-port [settings]
  mkdir -p "$run/$1-empty"
  printf '%s\n' listen=YES listen_ipv6=NO listen_address=127.0.0.1 "listen_port=$2" background=NO local_enable=YES \
    write_enable=YES chroot_local_user=YES allow_writeable_chroot=YES pam_service_name=vsftpd "secure_chroot_dir=$run/$1-empty" \
    "pasv_min_port=$3" "pasv_max_port=$(($3 + 9))" pasv_address=127.0.0.1 connect_from_port_20=NO xferlog_enable=NO "${@:4}" > "$run/$1.conf"
  vsftpd "$run/$1.conf" > "$run/$1.log" 2>&1 &
  wait_port "$2"
}
if ! up 2121; then ftp vsftpd 2121 30000 || exit 1; fi
if ! up 9990; then
  [ -f "$run/ftps.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
    -keyout "$run/ftps.pem" -out "$run/ftps.pem" > /dev/null 2>&1
  ftp vsftpd-tls 9990 30010 ssl_enable=YES "rsa_cert_file=$run/ftps.pem" "rsa_private_key_file=$run/ftps.pem" \
    force_local_logins_ssl=YES force_local_data_ssl=YES ssl_tlsv1=YES ssl_sslv2=NO ssl_sslv3=NO require_ssl_reuse=NO \
    ssl_ciphers=HIGH implicit_ssl=YES || exit 1
fi

printf '[Brivotix]\nDriver=MariaDB Unicode\nServer=127.0.0.1\nPort=3307\nDatabase=vtsuite\nInitStmt=SET sql_mode='"'"'MSSQL,NO_BACKSLASH_ESCAPES'"'"'\nOption=2\nCharset=utf8mb4\n' > "$run/dsn.ini"
odbcinst -i -s -l -f "$run/dsn.ini" > /dev/null
