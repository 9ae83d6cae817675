#!/usr/bin/env bash
# Starts this machine's MariaDB (the message server's database) and loads db/schema.sql when it exists.
set -euo pipefail
cd "$(dirname "$0")"
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
if [ -f schema.sql ]; then mysql < schema.sql; fi
