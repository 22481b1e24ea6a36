#!/bin/bash
# 启动站点：数据库不存在时由 App_Data/schema.sql 生成，然后在 127.0.0.1:$PORT（默认 8080）上
# 由 nginx 接收请求、交给 fastcgi-mono-server4。SITE_ROOT 可指定另一份站点目录（测试用）。
set -e
cd "$(dirname "$0")"
ROOT=$(realpath "${SITE_ROOT:-src/FENDEDOR}")
PORT=${PORT:-8080}
FCGIPORT=$((PORT + 1000))
[ -f "$ROOT/App_Data/BYYHDB.db" ] || sqlite3 "$ROOT/App_Data/BYYHDB.db" < "$ROOT/App_Data/schema.sql"

RUN=$(mktemp -d)
mkdir "$RUN/tmp"
sed -e "s|@PORT@|$PORT|; s|@FCGIPORT@|$FCGIPORT|; s|@ROOT@|$ROOT|" nginx.conf > "$RUN/nginx.conf"

fastcgi-mono-server4 /applications=/:"$ROOT"/ /socket=tcp:127.0.0.1:$FCGIPORT &
trap 'kill $! 2>/dev/null; rm -rf "$RUN"' EXIT
nginx -p "$RUN" -c "$RUN/nginx.conf"
