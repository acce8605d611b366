#!/usr/bin/env python3
"""Stand-in for the SelraLor timing device: base station, two light barriers and the radio
link to the display board, on pseudo-terminals (protocol: frames "<SS DD CC VVVVVVVV[ text]>\\r",
00 base, 01/02 light barriers, 10/11 transmitters, 20 PC, 80 display, 99 all).

It makes the ports COM7 (base station, for FormWettkampf) and COM8 (radio receiver of the display
board, for Display) as links in --dir, and enters them in Mono's registry where the programs' port
search looks (HKLM\\SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_0403&PID_6001\\...\\PortName): the ring
PC's registry (MONO_REGISTRY_PATH or /etc/mono/registry) gets COM7, the display PC's one
(--display-registry) gets COM8.

Answers the PC: probe (99) with its configuration and the battery voltages, ready (00) to the
start release (03), swap of start/finish barrier (63), radio channel (70, then +++/AT), the
barriers' STATUS poll; logs the rest. Every frame of the PC goes on to the display, as the radio
does; the base's own start/stop go to the PC and the display.

Commands, typed or from --script, one a line:
  start                 start barrier: <00 20 04>, clock starts
  stop [SEC]            finish barrier: <00 20 05 time in 1/100 s>, time SEC or measured since start
  key                   start key of the base: <00 20 03> (save, next starter)
  reset                 <00 20 07>
  volt ADDR CV [low|empty]   battery voltage of device ADDR (0 base, 1/2 barriers) in 1/100 V
  send TEXT             TEXT as it is (+ \\r)
  sleep SEC             wait (scripts)
  quit
The modem-line ioctls of a pty: see ptyctl.c (run the programs with LD_PRELOAD=<this dir>/ptyctl.so).
"""
import argparse
import os
import pty
import re
import select
import subprocess
import sys
import threading
import time
import tty

HERE = os.path.dirname(os.path.abspath(__file__))
FRAME = re.compile(r"<(\d\d) (\d\d) (\d\d) (.{8})([^>]*)>")


def log(text):
    print(text, flush=True)


def build_shim():
    so = os.path.join(HERE, "ptyctl.so")
    src = os.path.join(HERE, "ptyctl.c")
    if not os.path.exists(so) or os.path.getmtime(so) < os.path.getmtime(src):
        subprocess.check_call(["cc", "-shared", "-fPIC", "-o", so, src, "-ldl"])
    return so


def register_port(root, port, instance):
    """Mono's file registry: one folder a key (lower case), values in values.xml."""
    key = os.path.join(root, "LocalMachine", "system", "currentcontrolset", "enum", "usb",
                       "vid_0403&pid_6001", instance, "device parameters")
    os.makedirs(key, exist_ok=True)
    with open(os.path.join(key, "values.xml"), "w") as f:
        f.write('<values>\n<value name="PortName"\ntype="string">%s</value>\n</values>\n' % port)


class Port:
    """A pty whose slave end is reached as DIR/NAME; the stand-in keeps both ends open."""

    def __init__(self, folder, name):
        self.master, self.slave = pty.openpty()
        tty.setraw(self.slave)
        os.set_blocking(self.master, False)
        self.link = os.path.join(folder, name)
        if os.path.lexists(self.link):
            os.remove(self.link)
        os.symlink(os.ttyname(self.slave), self.link)

    def write(self, text):
        try:
            os.write(self.master, text.encode("latin-1", "replace"))
        except BlockingIOError:
            pass  # nobody reads (program not running): lost, as over the radio


class Basis:
    def __init__(self, pc, anzeige):
        self.pc = pc
        self.anzeige = anzeige
        self.ls = [1, 2]          # address of start and finish barrier
        self.zub = [10, 11]       # transmitters
        self.volt = {0: 742, 1: 815, 2: 790}
        self.t0 = None
        self.lock = threading.Lock()

    def to_pc(self, frame):
        log("PC  < " + frame)
        self.pc.write(frame + "\r")

    def to_both(self, cmd, value):
        self.to_pc("<00 20 %02d %08d>" % (cmd, value))
        self.anzeige.write("<00 80 %02d %08d>\r" % (cmd, value))

    def config(self):
        return "<00 20 99 0%d%02d%02d%d%d>" % (len(self.ls), self.zub[1], self.zub[0], self.ls[1], self.ls[0])

    def voltages(self):
        for adr, cv in sorted(self.volt.items()):
            self.to_pc("<%02d 20 10 %08d>" % (adr, cv))

    def elapsed(self):
        return int(round((time.time() - self.t0) * 100)) if self.t0 else 0

    # ---------------- from the PC ----------------
    def from_pc(self, text):
        log("PC  > " + text)
        m = FRAME.fullmatch(text)
        if not m:
            if text.endswith("<STATUS>"):
                self.to_pc(text[:4] + "OK")          # the barrier answers its poll
            elif text.startswith("+++"):
                self.to_pc("OK")                      # radio module in command mode
            elif text.startswith("ATCH"):
                log("Funkkanal " + str(int(text[4:], 16) - 12))
            return
        self.anzeige.write(text + "\r")               # radio: the display hears the PC
        src, dst, cmd, val = m.group(1), m.group(2), int(m.group(3)), m.group(4)
        if dst not in ("00", "99"):
            return
        with self.lock:
            if cmd == 99:
                self.to_pc(self.config())
                self.voltages()
            elif cmd == 3:
                self.t0 = None
                self.to_pc("<00 20 00 00000000>")     # ready
            elif cmd == 4:
                self.t0 = time.time()
                self.anzeige.write("<00 80 04 00000000>\r")
            elif cmd == 5 and self.t0:
                self.anzeige.write("<00 80 05 %08d>\r" % self.elapsed())
                self.t0 = None
            elif cmd == 8:
                self.t0 = None
            elif cmd == 63:
                self.ls.reverse()
                self.to_pc(self.config())

    # ---------------- commands ----------------
    def command(self, line):
        words = line.split()
        if not words or words[0].startswith("#"):
            return True
        c = words[0]
        with self.lock:
            if c == "start":
                self.t0 = time.time()
                self.to_both(4, 0)
            elif c == "stop":
                t = int(round(float(words[1].replace(",", ".")) * 100)) if len(words) > 1 else self.elapsed()
                if self.t0:
                    self.to_both(5, t)
                else:
                    self.to_pc("<00 20 05 %08d>" % t)   # barrier without a start: the display's clock is not running
                self.t0 = None
            elif c == "key":
                self.to_both(3, 0)
            elif c == "reset":
                self.t0 = None
                self.to_both(7, 0)
            elif c == "volt":
                adr, cv = int(words[1]), int(words[2])
                state = {"low": 11, "empty": 12}.get(words[3] if len(words) > 3 else "", 10)
                self.volt[adr] = cv
                self.to_pc("<%02d 20 %02d %08d>" % (adr, state, cv))
            elif c == "send":
                self.to_pc(line.split(None, 1)[1].strip())
            elif c == "quit":
                return False
            elif c != "sleep":
                log("? " + line)
        if c == "sleep":
            time.sleep(float(words[1]))
        return True


def read_pc(basis):
    buf = b""
    while True:
        select.select([basis.pc.master], [], [], 1.0)
        try:
            buf += os.read(basis.pc.master, 4096)
        except (BlockingIOError, OSError):
            continue
        if b"+++" in buf:
            buf = buf.replace(b"+++", b"+++\r")
        while re.search(rb"[\r\n]", buf):
            text, buf = re.split(rb"[\r\n]", buf, 1)
            text = text.replace(b"\0", b"").decode("latin-1").strip()
            if text:
                basis.from_pc(text)


def main():
    ap = argparse.ArgumentParser(description=__doc__, formatter_class=argparse.RawDescriptionHelpFormatter)
    ap.add_argument("--dir", default=os.getcwd(), help="folder for the port links (the programs' working folder)")
    ap.add_argument("--port", default="COM7")
    ap.add_argument("--display-port", default="COM8")
    ap.add_argument("--registry", default=os.environ.get("MONO_REGISTRY_PATH", "/etc/mono/registry"))
    ap.add_argument("--display-registry", help="registry of the display PC (default DIR/registry-display)")
    ap.add_argument("--script", help="file of commands, run after the start")
    args = ap.parse_args()

    shim = build_shim()
    os.makedirs(args.dir, exist_ok=True)
    disp_reg = args.display_registry or os.path.join(args.dir, "registry-display")
    basis = Basis(Port(args.dir, args.port), Port(args.dir, args.display_port))
    register_port(args.registry, args.port, "ttbasis")
    register_port(disp_reg, args.display_port, "ttanzeige")
    log("Basisstation an %s, Anzeige an %s (in %s)" % (args.port, args.display_port, args.dir))
    log("Ring:    LD_PRELOAD=%s mono CydeFen.exe" % shim)
    log("Anzeige: LD_PRELOAD=%s MONO_REGISTRY_PATH=%s mono CydeFen.exe -display" % (shim, disp_reg))
    threading.Thread(target=read_pc, args=(basis,), daemon=True).start()

    lines = open(args.script).read().splitlines() if args.script else []
    for line in lines:
        if not basis.command(line):
            return
    for line in sys.stdin:
        if not basis.command(line):
            return
    while True:                                  # no more input: keep serving the PC
        time.sleep(3600)


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        pass
