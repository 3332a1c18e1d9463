#!/bin/bash
# [folder] [port] [fastcgi port]
d=$(realpath ${1:-src}); p=${2:-8080}; f=${3:-9000}; c=$(mktemp -d); b=$d/App_Data
[ -f $b/site.db ] || sqlite3 $b/site.db < $b/schema.sql
fastcgi-mono-server4 /applications=/:$d /socket=tcp:127.0.0.1:$f &> $c/log &
a=$!
sed "s/@P/$p/;s/@F/$f/" $(dirname $0)/nginx.conf > $c/conf
nginx -p $c -c conf &>> $c/log &
echo "Open http://127.0.0.1:$p/left.aspx; stop: kill $a $!"
