#!/usr/bin/env python3
"""Device simulator standing in for an Active Box (RFID timing box) on a USB serial port.

It opens a pty, links it as COMn in the current folder, adds the box to devices.txt (the device
list that the WMI stand-in reads) and removes both on exit. It speaks the box's line protocol as
src/Reader.cs expects it (ReaderActive and its subclasses), its boot loader (SNIFF, LOAD=, pages)
and, with --binary, the binary timing mode that the rractiveLib stand-in reaches. Each line typed
on its standard input is a tag passing the box: "ID [volts [temperature]]", e.g. "AAA123 2v20 21".
It prints each command it receives.
"""
import argparse
import os
import select
import signal
import sys
import threading
import time
import tty

DEVICES = "devices.txt"
PAGE_SIZE = 256
REPLY_DELAY = 0.05
AUTOBOOT_DELAY = 1.5
BOOT_IDLE = 2.0


class Box:
    def __init__(self, args):
        self.args = args
        self.port = "COM%d" % args.port
        self.start = time.time()
        self.lock = threading.Lock()
        self.mode = "boot" if args.boot else ("binary" if args.binary else "text")
        self.stay_in_boot = args.boot
        self.power = 50
        self.beep = True
        self.autoshutdown = True
        self.live = False
        self.stored = ["pass id=STORED%d #%d 0 1~ -60db 21c 2v73 loop1" % (i + 1, i + 1)
                       for i in range(args.unread)]
        self.counter = len(self.stored)
        self.buffer = b""
        self.load = None          # (size, sum, received bytes) while an image comes in
        self.idle_since = time.time()
        self.autoboot_at = None

    # --- output ---
    def write(self, data, delay=REPLY_DELAY):
        if delay:
            time.sleep(delay)
        if isinstance(data, str):
            data = data.encode("ascii")
        with self.lock:
            os.write(self.master, data)

    def reply(self, line, delay=REPLY_DELAY):
        self.write(line + "\n", delay)

    def ticks(self):
        return int((time.time() - self.start) * 256)

    # --- tags from standard input ---
    def passing(self, text):
        parts = text.split()
        if not parts:
            return
        volts = parts[1].replace(".", "v") if len(parts) > 1 else "2v73"
        temp = parts[2] if len(parts) > 2 else "21"
        self.counter += 1
        line = "pass id=%s #%d %d 1~ -60db %sc %s loop1" % (parts[0], self.counter, self.ticks(), temp, volts)
        if self.mode == "text" and self.live:
            self.reply(line, 0)
            print("sent:", line, flush=True)
        else:
            self.stored.append(line)
            print("stored:", line, flush=True)

    # --- input from the program ---
    def received(self, data):
        self.buffer += data
        self.idle_since = time.time()
        while True:
            if self.load is not None:
                if not self.page():
                    return
                continue
            if b"\n" not in self.buffer:
                return
            line, self.buffer = self.buffer.split(b"\n", 1)
            line = line.decode("ascii", "replace").strip()
            if line:
                print("command:", line, flush=True)
                getattr(self, "command_" + self.mode)(line)

    def command_binary(self, line):
        if line == "?IDENTIFY":
            self.reply("!IDENTITY %s %d %s %d" % (self.args.name, self.args.hw, self.args.decoder, len(self.stored)))
        elif line == "?RESTART":
            self.reply("!RESTARTING")
            self.mode = "text"
            self.live = False

    def command_text(self, line):
        a = self.args
        cmd, _, value = line.partition("=")
        if cmd == "GETVERSION":
            self.live = False
            svn = " svn-build-version=%d" % a.svn if a.svn else ""
            self.reply("fw=%d hw=%d %s%s" % (a.fw, a.hw, a.name, svn))
        elif cmd in ("GETCONFIG", "HELP"):
            self.reply("config decoderid=%s %s in timing power=%d%% channel=1 loopid=1" % (a.decoder, a.name, self.power))
        elif cmd == "TOGGLEBEEP":
            self.beep = not self.beep
            self.reply("(Beep) %s" % ("enabled" if self.beep else "disabled"))
        elif cmd == "BEEP":
            self.beep = value == "1"
        elif cmd == "POWER":
            self.power = int(value)
        elif cmd == "AUTOSHUTDOWN":
            self.autoshutdown = value == "1"
        elif cmd == "SCAN":
            self.live = True
        elif cmd == "DUMPPASSINGS":
            self.live = value == "1"
        elif cmd == "DUMPPASSINGSBUFFER":
            stored, self.stored = self.stored, []
            for passing in stored:
                self.reply(passing)
        elif cmd == "GETTIMESTAMP":
            self.reply("ts=%d" % self.ticks())
        elif cmd == "RESET":
            self.restart()
        else:
            self.reply("COMMANDNOTEXISTING;" + line)

    def command_boot(self, line):
        a = self.args
        cmd, _, value = line.partition("=")
        if cmd == "SNIFF":
            self.reply("active_extension;boot;%d;%d;ok" % (a.fw, a.hw))
        elif cmd == "LOAD":
            size, checksum = (int(v) for v in value.split(","))
            self.load = (size, checksum, bytearray())
            self.write(bytes([PAGE_SIZE >> 8, PAGE_SIZE & 0xFF]))
        elif cmd == "DEBUG312":
            self.reply("debug 312")
        elif cmd == "RESET":
            self.restart()

    def restart(self):
        """RESET: the box restarts into its boot loader, which boots the firmware soon after."""
        self.reply("restarting")
        self.reply("rractive", 0)
        self.mode = "boot"
        self.live = False
        self.autoboot_at = None if self.stay_in_boot else time.time() + BOOT_IDLE

    def page(self):
        """Takes one page and its XOR byte; returns False while the page is not complete."""
        size, checksum, image = self.load
        length = min(PAGE_SIZE, size - len(image))
        if len(self.buffer) < length + 1:
            return False
        data, xor, self.buffer = self.buffer[:length], self.buffer[length], self.buffer[length + 1:]
        number = len(image) // PAGE_SIZE + 1
        expected = 0xAA
        for b in data:
            expected ^= b
        if expected != xor or number == self.args.refuse_page:
            print("page %d refused" % number, flush=True)
            self.write(b"\x00", 0)
            return True
        image += data
        self.write(b"\x01", 0)
        if len(image) == size:
            self.load = None
            good = sum(image) == checksum
            print("image of %d bytes %s" % (size, "written" if good else "refused"), flush=True)
            self.write(b"\x02" if good else b"\x03")
            if good:
                self.stay_in_boot = False
                self.autoboot_at = time.time() + AUTOBOOT_DELAY + BOOT_IDLE
        return True

    def tick(self):
        now = time.time()
        if self.load is not None and now - self.idle_since > 1.0:
            print("image transfer abandoned", flush=True)
            self.load = None
            self.buffer = b""
        if self.mode == "boot" and self.autoboot_at is not None and self.load is None:
            if now >= max(self.autoboot_at, self.idle_since + AUTOBOOT_DELAY):
                self.autoboot_at = None
                self.mode = "text"
                self.reply("AUTOBOOT", 0)

    # --- pty and device list ---
    def device_line(self):
        return "FTDIBUS\\VID_0403+PID_6001+RR%04dA\\0000\tUSB Serial Port (%s)" % (self.args.port, self.port)

    def open(self):
        self.master, slave = os.openpty()
        tty.setraw(slave)
        self.slave = slave
        name = os.ttyname(slave)
        if self.args.held:
            # Another program holds the port: the pty stays locked, so nobody else can open it.
            self.master = os.open("/dev/ptmx", os.O_RDWR | os.O_NOCTTY)
            import fcntl, struct
            number = struct.unpack("I", fcntl.ioctl(self.master, 0x80045430, b"\0\0\0\0"))[0]
            name = "/dev/pts/%d" % number
        if os.path.lexists(self.port):
            os.remove(self.port)
        os.symlink(name, self.port)
        with open(DEVICES, "a") as f:
            f.write(self.device_line() + "\n")
        print("%s on %s (%s), %s mode" % (self.args.name, self.port, name, self.mode), flush=True)

    def close(self):
        try:
            os.remove(self.port)
        except OSError:
            pass
        try:
            with open(DEVICES) as f:
                lines = [l for l in f.read().splitlines() if l and l != self.device_line()]
            with open(DEVICES, "w") as f:
                f.write("".join(l + "\n" for l in lines))
        except OSError:
            pass

    def run(self):
        threading.Thread(target=self.read_stdin, daemon=True).start()
        while True:
            ready, _, _ = select.select([self.master], [], [], 0.05)
            if ready:
                try:
                    data = os.read(self.master, 4096)
                except OSError:
                    data = b""
                if data:
                    self.received(data)
            self.tick()

    def read_stdin(self):
        for line in sys.stdin:
            self.passing(line)


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--port", type=int, default=3, help="the n of COMn (default 3)")
    p.add_argument("--name", default="USBTimingBox", help="USBTimingBox, ManagementBox, CTExtension or any other")
    p.add_argument("--fw", type=int, default=22, help="firmware number, 22 is 2.2")
    p.add_argument("--hw", type=int, default=20, help="hardware number")
    p.add_argument("--svn", type=int, default=9967, help="svn build (0: not reported)")
    p.add_argument("--decoder", default="12345", help="decoder id")
    p.add_argument("--boot", action="store_true", help="in its boot loader until it gets a good image")
    p.add_argument("--binary", action="store_true", help="in binary timing mode")
    p.add_argument("--unread", type=int, default=0, help="passings stored in the box at start")
    p.add_argument("--refuse-page", type=int, default=0, help="refuse this page (from 1) of a firmware image")
    p.add_argument("--held", action="store_true", help="the port is held open by another program")
    box = Box(p.parse_args())
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    box.open()
    try:
        box.run()
    except (KeyboardInterrupt, SystemExit):
        pass
    finally:
        box.close()


if __name__ == "__main__":
    main()
