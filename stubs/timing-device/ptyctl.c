/* Stand-in helper for the timing device (stubs/timing-device): here the device's serial port is
   a pseudo-terminal, which has no modem control lines, and Linux answers the modem-line ioctls on
   it with ENOTTY. Mono 6.8's SerialPort.Open sets DTR and RTS through those ioctls and fails with
   "Inappropriate ioctl for device". Loaded with LD_PRELOAD, this answers them on a pty as a port
   whose lines are all low; every other ioctl, and every real serial port, is left as it is.
   Build: cc -shared -fPIC -o ptyctl.so ptyctl.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real_ioctl(fd, request, arg);
    if (r == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        errno = 0;
        r = 0;
    }
    return r;
}
