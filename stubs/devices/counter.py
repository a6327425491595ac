#!/usr/bin/env python3
# Stand-in for the frequency counter that 003 MisureFA2 reads (a device on a serial port).
# Start: python3 counter.py COM4 [nominal Hz]  -> a socat pseudo-terminal linked as ./COM4, this script at its
# other end. One line "F:   <frequency>" with CRLF a second; the value wanders a few mHz around the nominal.
import math, os, sys, time

if len(sys.argv) > 1 and sys.argv[1] != "--serve":
    os.execvp("socat", ["socat", "PTY,link=%s,raw,echo=0" % sys.argv[1], "EXEC:%s %s --serve %s" % (sys.executable, os.path.abspath(__file__), " ".join(sys.argv[2:]))])

nominal = float(sys.argv[2]) if len(sys.argv) > 2 and sys.argv[2] else 10000000.0
n = 0
while True:
    freq = nominal + 0.01 + 0.005 * math.sin(n / 5.0) + 0.002 * ((n * 7919) % 11 - 5) / 5.0
    os.write(1, ("F:   %.4f\r\n" % freq).encode("ascii"))
    n += 1
    time.sleep(1)
