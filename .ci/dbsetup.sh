#!/bin/bash
# Starts PostgreSQL and MariaDB on loopback and creates the small schema the database metadata
# tests read (user maptest, password maptest, database maptest on both).
set -euo pipefail
service postgresql start >/dev/null
service mariadb start >/dev/null
until pg_isready -q -h 127.0.0.1; do sleep 1; done

su postgres -c "psql -q" <<'SQL'
SET client_min_messages = warning;
DROP DATABASE IF EXISTS maptest;
DROP ROLE IF EXISTS maptest;
CREATE ROLE maptest LOGIN PASSWORD 'maptest';
CREATE DATABASE maptest OWNER maptest;
SQL
PGPASSWORD=maptest psql -q -h 127.0.0.1 -U maptest maptest <<'SQL'
CREATE TABLE customers (id integer PRIMARY KEY, name varchar(40), balance real, created timestamp, photo bytea);
CREATE TABLE orderlines (orderid integer, line integer, qty integer, PRIMARY KEY (orderid, line));
CREATE TABLE readings (id integer PRIMARY KEY, weight double precision);
SQL

mysql <<'SQL'
DROP DATABASE IF EXISTS maptest;
DROP USER IF EXISTS 'maptest'@'localhost', 'maptest'@'127.0.0.1';
CREATE DATABASE maptest;
CREATE USER 'maptest'@'localhost' IDENTIFIED BY 'maptest';
CREATE USER 'maptest'@'127.0.0.1' IDENTIFIED BY 'maptest';
GRANT ALL ON maptest.* TO 'maptest'@'localhost', 'maptest'@'127.0.0.1';
USE maptest;
CREATE TABLE customers (id integer PRIMARY KEY, name varchar(40), balance double, created datetime, photo blob);
CREATE TABLE orderlines (orderid integer, line integer, qty integer, PRIMARY KEY (orderid, line));
CREATE TABLE readings (id integer PRIMARY KEY, weight double);
SQL
