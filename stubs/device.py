# Stand-in for the device on COM2: links ./COM2 to a pseudo-terminal and writes all it receives
# to standard output until the program closes the port.
import os, pty, sys

master, slave = pty.openpty()
os.symlink(os.ttyname(slave), "COM2")
try:
    while data := os.read(master, 4096):
        sys.stdout.buffer.write(data)
        if slave:  # the program has the port
            os.close(slave)
            slave = 0
except OSError:  # EIO once the program has closed the port
    pass
finally:
    os.remove("COM2")
