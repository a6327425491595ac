#!/usr/bin/env python3
# Stand-in for the power meter that 002 MisureAVW polls (a device, Modbus RTU over a serial port).
# Start: python3 powermeter.py COM4  -> a socat pseudo-terminal linked as ./COM4, this script at its other end.
# It answers each request 01 03 00 0C 00 06 05 CB with 01 03 0C + six big-endian registers
# (V x10, A x100, two unused, power factor x1000, Hz x100) + Modbus CRC16, cycling through READINGS.
import os, struct, sys

if len(sys.argv) > 1 and sys.argv[1] != "--serve":
    os.execvp("socat", ["socat", "PTY,link=%s,raw,echo=0" % sys.argv[1], "EXEC:%s %s --serve" % (sys.executable, os.path.abspath(__file__))])

# A load that switches between a few tenths of an ampere and 10-12 A (the voltage drops with it), and one
# reply out of the meter's range (275 V) that the program must count as failed.
READINGS = [(230.0, 0.20, 0.800, 50.00), (227.5, 10.00, 0.950, 49.98), (230.2, 0.30, 0.900, 50.02),
            (227.0, 12.00, 0.850, 49.95), (275.0, 1.00, 0.900, 50.00)]
REQUEST = bytes([0x01, 0x03, 0x00, 0x0C, 0x00, 0x06, 0x05, 0xCB])


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return struct.pack("<H", crc)


def reply(volt, amp, pf, hz):
    body = bytes([0x01, 0x03, 0x0C]) + struct.pack(">6H", round(volt * 10), round(amp * 100), 0, 0, round(pf * 1000), round(hz * 100))
    return body + crc16(body)


n, pending = 0, b""
while True:
    data = os.read(0, 64)
    if not data:
        break
    pending += data
    while len(pending) >= 8:
        if pending[:8] == REQUEST:
            os.write(1, reply(*READINGS[n % len(READINGS)]))
            n += 1
            pending = pending[8:]
        else:
            pending = pending[1:]
