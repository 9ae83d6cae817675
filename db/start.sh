#!/usr/bin/env bash
# Starts this machine's MariaDB (the message server's database) and loads db/schema.sql when the paris database
# doesn't exist yet (the schema drops and remakes it: reload on purpose with `mysql < db/schema.sql`).
set -euo pipefail
cd "$(dirname "$0")"
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
if [ -f schema.sql ]; then mysql -e 'use paris' 2>/dev/null || mysql < schema.sql; fi
