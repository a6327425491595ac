#!/usr/bin/env python3
# Stand-in for the GPS receiver that 004 MisureGps reads (a device on a serial port).
# Start: python3 gps.py COM5  -> a socat pseudo-terminal linked as ./COM5, this script at its other end.
# It sends the NMEA sentences of gps.nmea (CRLF), in a loop, one group (from one $GPGGA to the next) a second.
import os, sys, time

if len(sys.argv) > 1 and sys.argv[1] != "--serve":
    os.execvp("socat", ["socat", "PTY,link=%s,raw,echo=0" % sys.argv[1], "EXEC:%s %s --serve" % (sys.executable, os.path.abspath(__file__))])

groups = []
for line in open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "gps.nmea")).read().split():
    if line.startswith("$GPGGA") or not groups:
        groups.append([])
    groups[-1].append(line)
while True:
    for group in groups:
        os.write(1, "".join(s + "\r\n" for s in group).encode("ascii"))
        time.sleep(1)
