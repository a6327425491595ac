#!/usr/bin/env python3
# Stand-in for the GPS receiver that 004 MisureGps reads (a device on a serial port).
# Start: python3 gps.py COM5  -> a socat pseudo-terminal linked as ./COM5, this script at its other end.
# It sends the NMEA sentences of gps.nmea (CRLF), in a loop, one group (from one $GPGGA to the next) at the start
# of each second, each sentence on its own at the speed of a 9600 baud line (960 characters a second); each $GPGGA
# carries the UTC time of that second, as a receiver's fix does.
import os, sys, time

if len(sys.argv) > 1 and sys.argv[1] != "--serve":
    os.execvp("socat", ["socat", "PTY,link=%s,raw,echo=0" % sys.argv[1], "EXEC:%s %s --serve" % (sys.executable, os.path.abspath(__file__))])

def stamped(sentence):
    fields = sentence[1:sentence.index("*")].split(",")
    if fields[0] == "GPGGA":
        fields[1] = time.strftime("%H%M%S.00", time.gmtime(round(time.time())))   # the second that has just begun
    body = ",".join(fields)
    check = 0
    for c in body:
        check ^= ord(c)
    return "$%s*%02X\r\n" % (body, check)

groups = []
for line in open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "gps.nmea")).read().split():
    if line.startswith("$GPGGA") or not groups:
        groups.append([])
    groups[-1].append(line)
while True:
    for group in groups:
        time.sleep(1 - time.time() % 1)
        for sentence in group:
            line = stamped(sentence)
            os.write(1, line.encode("ascii"))
            time.sleep(len(line) / 960.0)
