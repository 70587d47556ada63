#!/usr/bin/env python3
"""Stand-in for the LED light source, which these machines lack.

It opens a pseudo-terminal, keeps its own slave end open in raw mode (so that the program may
close and reopen the port) and links the slave at a path Mono lists as a serial port. It answers
the commands FxConnection sends, from a state of its own, as ../shared/JOBS.md describes, and
prints each command it receives and each change of its state on a line of its own.

    light_source.py "F5000MED v1.00" [--link /dev/ttyUSB0] [--error TEXT] [--ef N]
                    [--no-light-guide] [--fail-check]

An identification that starts with "BL " is a device waiting in its bootloader.
"""
import argparse
import os
import select
import signal
import sys
import time
import tty

CR = b"\r"
# The basE91 table of MiroNix's BasE91 class.
TABLE = (b"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz"
         b"0123456789!#$%&()*+,./:;<=>?@[]^_`{|}~\"")
DECODE = {c: i for i, c in enumerate(TABLE)}
RECEIVE_BUFFER = 1024
CHECK_STEP = 1024
PROGRAM_STEP = 512
PROGRAM_MILLIS = 20


class BasE91Decoder:
    """Takes a basE91 stream in chunks, as the bootloader does."""

    def __init__(self):
        self.queue = self.bits = 0
        self.value = -1
        self.out = bytearray()

    def feed(self, data):
        for c in data:
            digit = DECODE.get(c)
            if digit is None:
                continue
            if self.value == -1:
                self.value = digit
                continue
            self.value += digit * 91
            self.queue |= self.value << self.bits
            self.bits += 13 if (self.value & 8191) > 88 else 14
            while True:
                self.out.append(self.queue & 0xFF)
                self.queue >>= 8
                self.bits -= 8
                if self.bits <= 7:
                    break
            self.value = -1

    def end(self):
        if self.value != -1:
            self.out.append((self.queue | self.value << self.bits) & 0xFF)
        return bytes(self.out)


def image_type_version(image):
    """The TypeVersion text at the start of an image, up to its first byte that is not text."""
    text = bytearray()
    for b in image:
        if b < 32 or b > 126:
            break
        text.append(b)
    return text.decode("ascii")


class LightSource:
    def __init__(self, args, write):
        self.write_bytes = write
        ident = args.identification
        self.in_bootloader = ident.startswith("BL ")
        self.type = ident.split()[1 if self.in_bootloader else 0]
        self.firmware_id = self.type + " v1.00" if self.in_bootloader else ident
        self.bootloader_id = ident if self.in_bootloader else "BL " + self.type + " v1.10"
        self.fail_check = args.fail_check
        self.state = {
            "brightness": 50, "on": True, "panel lock": 0, "strobe mode": 0, "strobe run": 1,
            "strobe level": 50, "pulse": 2.5, "period": 20.0, "ical": 3993, "saved ical": 3993,
            "error flags": args.ef, "light guide": 0 if args.no_light_guide else 1,
            "error text": args.error,
        }
        self.line = bytearray()
        self.decoder = None      # set while the bootloader takes the update stream
        self.image = b""
        self.checked = None      # bytes checked so far, once CHECK1 came
        self.programmed = None   # bytes programmed so far, once UPDATE1 came
        self.next_program = 0.0
        self.say("identifies as " + self.identification())

    def identification(self):
        return self.bootloader_id if self.in_bootloader else self.firmware_id

    def say(self, text):
        print(text, flush=True)

    def set(self, key, value):
        if self.state[key] != value:
            self.say("%s: %s -> %s" % (key, self.state[key], value))
            self.state[key] = value

    def reply(self, text):
        self.write_bytes(text.encode("ascii") + CR)

    # --- input ---
    def received(self, data):
        for b in data:
            if self.decoder is not None:
                if b == CR[0]:
                    self.image = self.decoder.end()
                    self.decoder = None
                    self.say("update stream ended: %d bytes, \"%s\"" % (len(self.image), image_type_version(self.image)))
                else:
                    self.decoder.feed(bytes([b]))
            elif b == CR[0]:
                command = self.line.decode("ascii", "replace")
                self.line = bytearray()
                self.say("> " + command)
                self.command(command)
            else:
                self.line.append(b)

    def command(self, cmd):
        if cmd.startswith("BTLOADER"):
            return self.bootloader_switch(cmd[8:])
        if cmd == "V?":
            return self.reply(self.identification())
        if self.in_bootloader:
            return self.bootloader_command(cmd)
        for name in ("ICALSAV", "ICAL", "PWR", "LG", "EF", "SM", "SS", "SL", "SP", "SE", "B", "S", "L", "E", "R"):
            if cmd.startswith(name):
                return self.firmware_command(name, cmd[len(name):])
        self.say("unknown command, no answer")

    def firmware_command(self, name, arg):
        s = self.state
        query = arg == "?"
        number = None
        if not query:
            try:
                number = float(arg)
            except ValueError:
                return self.say("bad value, no answer")
        if name == "E":
            return self.reply(s["error text"]) if query else None
        if name == "R":
            return self.reply(name + arg)
        if name == "B":
            if not query:
                self.set("brightness", min(100, max(0, int(number))))
            return self.reply("B%d" % s["brightness"] if query else name + arg)
        if name in ("S", "PWR"):
            if not query:
                self.set("on", (number == 0) if name == "S" else (number == 1))
            return self.reply(name + ("%d" % ((not s["on"]) if name == "S" else s["on"])))
        keys = {"L": "panel lock", "SM": "strobe mode", "SS": "strobe run", "ICAL": "ical"}
        if name in keys:
            if not query:
                self.set(keys[name], int(number))
            return self.reply("%s%d" % (name, s[keys[name]]) if query else name + arg)
        if name == "SL":
            if not query:
                self.set("strobe level", min(100, max(0, int(number))))
            return self.reply("SL%d" % s["strobe level"])
        if name in ("SP", "SE"):
            key, low = ("pulse", 0.1) if name == "SP" else ("period", 0.2)
            if not query:
                self.set(key, min(5000.0, max(low, round(number, 1))))
            return self.reply("%s%.1f" % (name, s[key]) if query else name + arg)
        if name == "ICALSAV":
            if not query and number == 1:
                self.set("saved ical", s["ical"])
            return self.reply(name + arg)
        if name == "LG":
            return self.reply("LG%d" % s["light guide"]) if query else None
        if name == "EF":
            if not query:
                self.set("error flags", int(number))
            return self.reply("EF%d" % s["error flags"])

    # --- bootloader ---
    def bootloader_switch(self, arg):
        if arg == "?":
            return self.reply("BTLOADER%d" % self.in_bootloader)
        self.reply("BTLOADER" + arg)
        if (arg == "1") != self.in_bootloader:
            self.in_bootloader = arg == "1"
            if not self.in_bootloader and self.programmed is not None and self.programmed >= len(self.image):
                self.firmware_id = image_type_version(self.image)
            self.checked = self.programmed = None
            self.say(("restarts into its bootloader, " if self.in_bootloader else "restarts its firmware, ")
                     + "identifies as " + self.identification())

    def bootloader_command(self, cmd):
        if cmd.startswith("DATA") and cmd[4:].isdigit():
            self.reply(cmd)
            self.decoder = BasE91Decoder()
            self.image = b""
            return self.say("takes the update stream at BRG %s" % cmd[4:])
        if cmd == "CHECK1":
            self.checked = 0
            return self.reply(cmd)
        if cmd == "CHECK?":
            return self.reply("CHECK%d" % self.check_step())
        if cmd == "UPDATE1" and self.checked is not None and self.checked >= len(self.image):
            self.reply(cmd)
            self.programmed = 0
            self.next_program = time.monotonic()
            return self.say("programs %d bytes" % len(self.image))
        self.say("unknown command, no answer")

    def check_step(self):
        """0 when the check failed, else the percent of the received image checked so far."""
        if self.checked is None or not self.image or self.fail_check:
            return 0
        if not image_type_version(self.image).startswith(self.type + " v"):
            self.say("the image is not one for " + self.type)
            return 0
        self.checked = min(len(self.image), self.checked + CHECK_STEP)
        return max(1, self.checked * 100 // len(self.image))

    def tick(self):
        """Sends what the bootloader sends by itself: free room while it takes the stream,
        progress while it programs."""
        if self.decoder is not None:
            self.reply("BUFSIZE%d" % RECEIVE_BUFFER)
        elif self.programmed is not None and self.programmed < len(self.image) and time.monotonic() >= self.next_program:
            self.programmed = min(len(self.image), self.programmed + PROGRAM_STEP)
            self.next_program += PROGRAM_MILLIS / 1000.0
            self.reply("UPDATE%d" % max(1, self.programmed * 100 // len(self.image)))


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the LED light source on a pseudo-terminal.")
    parser.add_argument("identification", help='e.g. "F5000 v2.1", "F5000MED v1.00", "BL F5000MED v1.10"')
    parser.add_argument("--link", default="/dev/ttyUSB0", help="where the serial port appears")
    parser.add_argument("--error", default="-", help="the error text E? answers")
    parser.add_argument("--ef", type=int, default=0, help="the error flags EF? answers")
    parser.add_argument("--no-light-guide", action="store_true", help="LG? answers 0")
    parser.add_argument("--fail-check", action="store_true", help="the bootloader's data check fails")
    args = parser.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)

    def end(*_):
        if os.path.islink(args.link):
            os.remove(args.link)
        sys.exit(0)
    signal.signal(signal.SIGTERM, end)
    signal.signal(signal.SIGINT, end)

    device = LightSource(args, lambda data: os.write(master, data))
    print("serial port " + args.link, flush=True)
    try:
        while True:
            busy = device.decoder is not None or device.programmed is not None
            if select.select([master], [], [], 0.005 if busy else 0.1)[0]:
                device.received(os.read(master, 4096))
            device.tick()
    finally:
        end()


if __name__ == "__main__":
    main()
