/* Stand-in for a serial port's modem lines on a pseudo-terminal. Mono's SerialPort.Open sets
 * DTR/RTS, which a pty refuses with ENOTTY ("Inappropriate ioctl for device"), so a receiver or
 * device simulated on a socat pty pair could not be opened. Loaded with LD_PRELOAD, this library
 * answers the modem-line ioctls (TIOCMBIS, TIOCMBIC, TIOCMGET, TIOCMSET) with success when the
 * real call fails with ENOTTY; every other call goes through unchanged. */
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
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET || request == TIOCMSET)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}
