#!/usr/bin/env python3
"""Stand-in for the hardware: the USB dongle and the remote radios and sensors behind it.

Opens a pseudo-terminal, links its far end under a port name (default /dev/ttyACM0) and answers
each frame of the program's serial protocol (start byte 0x7E, command, length, data, checksum =
low byte of the sum of command, length and data) with ACK or NAK. It keeps each upgrade's bytes
and at the end checks their CRC-16/CCITT against the one in the frame.
"""
import os
import sys
import tty

START, ACK, NAK = 0x7E, 0x06, 0x15
DEVICES = {0: "dongle", 1: "radio", 2: "sensor"}
# command byte -> (link, operation)
COMMANDS = {
    0x10: ("over the air", "start"), 0x11: ("over the air", "data"),
    0x12: ("over the air", "end"), 0x13: ("over the air", "bootloader"),
    0x20: ("direct", "start"), 0x21: ("direct", "data"),
    0x22: ("direct", "end"), 0x23: ("direct", "bootloader"),
}


def crc16_ccitt(data):
    crc = 0xFFFF
    for value in data:
        crc ^= value << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021) if crc & 0x8000 else crc << 1
            crc &= 0xFFFF
    return crc


class Device:
    def __init__(self):
        self.received = None  # the upgrade's bytes, between a start and its end

    def answer(self, command, data):
        if command not in COMMANDS:
            return NAK
        link, operation = COMMANDS[command]
        if operation == "start":
            device = DEVICES.get(data[-1], "unknown") if data else "unknown"
            remote = data[0] if link == "over the air" and len(data) == 2 else "none"
            print(f"start: link {link}, device {device}, remote {remote}", flush=True)
            self.received = bytearray()
            return ACK
        if operation == "bootloader":
            print(f"bootloader request: link {link}", flush=True)
            return ACK
        received = self.received
        if received is None or len(data) < 2:
            return NAK
        if operation == "data":
            received.extend(data[2:])
            return ACK
        self.received = None
        expected, crc = (data[0] << 8) | data[1], crc16_ccitt(received)
        ok = expected == crc
        print(f"end: {len(received)} bytes received, CRC {crc:04X}, {'ok' if ok else 'not ok'}", flush=True)
        return ACK if ok else NAK


def read_exactly(fd, count):
    data = b""
    while len(data) < count:
        data += os.read(fd, count - len(data))
    return data


def main():
    port = sys.argv[1] if len(sys.argv) > 1 else "/dev/ttyACM0"
    master, near_end = os.openpty()
    tty.setraw(near_end)  # keep this handle open, so the program can close and reopen the port
    if os.path.lexists(port):
        os.remove(port)
    os.symlink(os.ttyname(near_end), port)
    print(f"device stand-in on {port}", flush=True)
    device = Device()
    while True:
        if read_exactly(master, 1)[0] != START:
            continue
        command, length = read_exactly(master, 2)
        data = read_exactly(master, length)
        checksum = read_exactly(master, 1)[0]
        if (command + length + sum(data)) & 0xFF != checksum:
            answer = NAK
        else:
            answer = device.answer(command, data)
        os.write(master, bytes([answer]))


if __name__ == "__main__":
    main()
