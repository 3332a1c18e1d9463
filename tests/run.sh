#!/bin/bash
# Each job through the host, on a copy of src/
cd $(dirname $0)/..
d=$(mktemp -d); cp -r src/. $d; b=$d/App_Data/site.db; rm -f $b
p=18080; while (: >/dev/tcp/127.0.0.1/$p) 2>/dev/null; do p=$((p+2)); done
s=$(bash start.sh $d $p $((p+1))); trap "kill ${s##*kill }" EXIT
sqlite3 $b "INSERT INTO Users VALUES(1,'u1','/''f1.png');INSERT INTO MisInfo VALUES(1,'1|本人');INSERT INTO Comment VALUES(1,1,3,2,'c1','2026-01-01'),(2,1,3,1,'c2','2026-01-02'),(3,1,3,1,'c3','2026-01-03'),(4,2,3,1,'c4','2026-01-01')"
t() { grep -q "$2" <<<"$3" && ((++n)) || { ((++f)); echo "FAIL: $1"; }; }
c() { grep -o '[^/]*\.gif\|#39;f1.png\|>u1\|>c.<\|查看更多评论(.)' | tr -d '\n<>'; }
u=127.0.0.1:$p/; w=${u}ComList.aspx?pid=1
post() { curl -s $w $(curl -s $w | grep -o '__[A-Z]*" id="[^"]*" value="[^"]\+' | sed 's/" id.*="/=/;s/^/--data-urlencode /') "$@"; }
t left 'action="left.aspx"' "$(curl -s --retry 60 --retry-connrefused --retry-delay 1 ${u}left.aspx)"
t list '^InitHead.gifc1#39;f1.pngu1c2查看更多评论(1)$' "$(curl -s $w | c)"
t 'pid not a number' '^$' "$(curl -s ${u}ComList.aspx?pid=x | c)"
t more 'c1.*c2.*c3$' "$(post -d __EVENTTARGET=LinkMore | c)"
t delete '^#.*c2.*c3$' "$(post -d '__EVENTTARGET=Repeater1$ctl00$ctl00' | c)"
t edit "修改成功.*MemoDetail.aspx?MID=1'" "$(post -d HidID=2 -d Txtcos=e -d BtnSub=1)"
t 'edit unknown id' 修改失败 "$(post -d HidID=9 -d BtnSub=1)"
t 'edit and warn everyone' '^w|1|本人,所有人$' "$(post -d HidID=3 -d Txtcos=w -d Chk=on -d BtnSub=1 >/dev/null; sqlite3 $b 'SELECT Contents, IsWarn FROM Comment, MisInfo WHERE CommentID=3')"
echo "$((n)) passed, $((f)) failed"
((!f))
