#!/bin/bash
# Builds and runs all the tests: starts a throwaway MariaDB server on this machine (its own data
# directory, loopback only, a test login), runs the tests on a virtual X display, then stops it.
set -e
cd "$(dirname "$0")"
export PATH="$PATH:/usr/sbin"
DIR=$(mktemp -d)
PORT=${WHIZ_TEST_PORT:-33071}
cleanup()
{
	[ -f "$DIR/pid" ] && kill "$(cat "$DIR/pid")" && while [ -f "$DIR/pid" ]; do sleep 0.2; done
	rm -rf "$DIR"
}
trap cleanup EXIT
mysql_install_db --user=root --datadir="$DIR/data" > "$DIR/install.log" 2>&1
mysqld --no-defaults --user=root --datadir="$DIR/data" --socket="$DIR/sock" --pid-file="$DIR/pid" \
	--bind-address=127.0.0.1 --port="$PORT" --log-error="$DIR/error.log" &
for i in $(seq 60); do mysql -S "$DIR/sock" -u root -e "SELECT 1" > /dev/null 2>&1 && break; sleep 0.5; done
mysql -S "$DIR/sock" -u root <<SQL
CREATE USER 'whiz'@'localhost' IDENTIFIED BY 'whiz';
CREATE USER 'whiz'@'127.0.0.1' IDENTIFIED BY 'whiz';
GRANT ALL ON *.* TO 'whiz'@'localhost' WITH GRANT OPTION;
GRANT ALL ON *.* TO 'whiz'@'127.0.0.1' WITH GRANT OPTION;
SQL
export WHIZ_SERVER="127.0.0.1:$PORT" WHIZ_LOGIN=whiz WHIZ_PASSWORD=whiz
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test
