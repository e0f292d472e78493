#!/usr/bin/env bash
# Starts the local servers that the programs and the tests use, each only if it isn't running:
# MariaDB on 127.0.0.1:3307 in place of SQL Server, with the stand-in functions and the schema
# loaded into the database vtsuite (user vtsuite, password vtsuite), and the ODBC data source
# Brivotix; an SMTP sink on 127.0.0.1:2525 that prints every mail it gets to .run/smtp.log; and
# slapd on 127.0.0.1:3890 in place of Active Directory, with the entries of stubs/ldap.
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

printf '[Brivotix]\nDriver=MariaDB Unicode\nServer=127.0.0.1\nPort=3307\nDatabase=vtsuite\nInitStmt=SET sql_mode='"'"'MSSQL,NO_BACKSLASH_ESCAPES'"'"'\nOption=2\nCharset=utf8mb4\n' > "$run/dsn.ini"
odbcinst -i -s -l -f "$run/dsn.ini" > /dev/null
