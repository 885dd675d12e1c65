#!/usr/bin/env bash
# The job: the program streams 1000 blocks to the device's stand-in, paced by CTS.
root=$(cd "$(dirname "$0")/.." && pwd) passed=0 failed=0
check() { if "${@:2}"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }
dotnet build -v q "$root/src" && gcc -shared -fPIC -o "$root/stubs/cts.so" "$root/stubs/cts.c" -ldl || failed=1
cd "$(mktemp -d)"
timeout 150 python3 "$root/stubs/device.py" > received.bin &
for i in {1..100}; do [ -e COM2 ] && break; sleep 0.1; done
LD_PRELOAD="$root/stubs/cts.so" timeout 150 dotnet "$root/src/bin/Debug/net10.0/ConsoleApplication2.dll" > out.txt &
for i in {1..300}; do grep -q "Cts OFF" out.txt && break; sleep 0.1; done
touch CTS
wait
python3 -c "import sys; sys.stdout.buffer.write(bytes(165 + i // 160 % 10 for i in range(160000)))" > expected.bin
check "held while CTS was off" test "$(uniq out.txt | head -2)" = $'Cts OFF, sleeping 1000ms\nCts ON'
check "1000 blocks" cmp expected.bin received.bin
check "last line" test "$(tail -1 out.txt)" = "Bytes sent: 160000"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
