/* Stand-in for the device's RTS wire (LD_PRELOAD): a pseudo-terminal has no modem lines, so
   TIOCMGET reports CTS while a file CTS exists; the rest goes to the real ioctl. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    va_list args;
    va_start(args, request);
    int *arg = va_arg(args, int *);
    va_end(args);
    if (request != TIOCMGET)
    {
        int (*real)(int, unsigned long, void *) = dlsym(RTLD_NEXT, "ioctl");
        return real(fd, request, arg);
    }
    *arg = access("CTS", F_OK) ? 0 : TIOCM_CTS;
    return 0;
}
