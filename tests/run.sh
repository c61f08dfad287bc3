#!/usr/bin/env bash
# Builds the uninstaller and drives the real exe under X (run inside xvfb-run -a -s -ac, as root):
# each case gets a scratch home, clicks a button and checks the last box's caption and what is left.
B=$(mktemp -d) && chmod 755 "$B" && dotnet build -o "$B" "$(dirname "$0")/.." >/dev/null || exit 1
N=拼多多商家数据处理中心
ITEMS=".local/share/Programs/PddMerchantCenter Desktop/$N.lnk Programs/$N
  .mono/registry/CurrentUser/software/microsoft/windows/currentversion/uninstall/pddmerchantcenter"
pass=0 fail=0
t() { # name user button installed caption left
  H=$(mktemp -d) && chmod 755 "$H" && cd "$H" || exit 1
  if [ "$4" = 1 ]; then
    mkdir -p $ITEMS && rmdir Desktop/$N.lnk && touch Desktop/$N.lnk .local/share/Programs/PddMerchantCenter/app
  fi
  chown -R "$2" "$H" && chown -R root .local/share/Programs/PddMerchantCenter 2>/dev/null
  timeout 60 runuser -u "$2" -- env -i HOME="$H" DISPLAY="$DISPLAY" mono "$B/Uninstall.exe" &
  timeout 20 xdotool search --sync --onlyvisible --name "^$3\$" mousemove --window %1 9 9 click 1
  cap=
  if [ "$3" = Yes ]; then
    ok=$(timeout 20 xdotool search --sync --onlyvisible --name '^OK$' | head -1)
    cap=$(for w in $(xdotool search --onlyvisible --name .); do xdotool getwindowname "$w"; done | grep -vx OK)
    xdotool mousemove --window "$ok" 9 9 click 1
  fi
  wait
  left=0; for i in $ITEMS; do [ -e "$i" ] && left=$((left + 1)); done
  if [ "$cap" = "$5" ] && [ $left = "$6" ]; then pass=$((pass + 1)); echo "ok: $1"
  else fail=$((fail + 1)); echo "FAIL: $1: box '$cap', $left items left"; fi
}
t "Yes removes all four" root Yes 1 卸载 0
t "No removes nothing" root No 1 "" 4
t "Yes with nothing installed completes" root Yes 0 卸载 0
t "a folder it may not remove" nobody Yes 1 未完成卸载 4
echo "$pass passed, $fail failed"
[ $fail = 0 ]
