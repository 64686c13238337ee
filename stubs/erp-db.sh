#!/usr/bin/env bash
# Stand-in for the ERP's SQL Server database: MariaDB on 127.0.0.1 with sql_mode MSSQL, so that it
# takes the bracket-quoted SQL that DataContext writes, holding the Ice tables that the UD Forms
# probe reads and the user of the "ERP" setting in src/App.config. Safe to run again; a server that
# is already running, such as one that the package's install started, is switched to MSSQL too.
set -e
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  mysqld --user=mysql --bind-address=127.0.0.1 >/tmp/erp-db.log 2>&1 &
  for i in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
{
  echo "SET GLOBAL sql_mode = 'MSSQL';"
  echo "CREATE DATABASE IF NOT EXISTS Ice;"
  for t in $(seq -f 'UD%02g' 1 40) $(seq -f 'UD%g' 100 110) $(seq -f 'UD%gA' 100 110); do
    echo "CREATE TABLE IF NOT EXISTS Ice.$t (Key1 INT NOT NULL PRIMARY KEY);"
  done
  echo "CREATE TABLE IF NOT EXISTS Ice.Menu (MenuID VARCHAR(50) NOT NULL DEFAULT '',"
  echo "  MenuDesc VARCHAR(100) NOT NULL DEFAULT '', Program VARCHAR(200) NOT NULL DEFAULT '');"
  echo "CREATE USER IF NOT EXISTS erpanalyser@localhost IDENTIFIED BY 'erpanalyser';"
  echo "GRANT ALL ON Ice.* TO erpanalyser@localhost;"
} | mysql
