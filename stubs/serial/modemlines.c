/* Stands in for a serial port's modem lines on a pseudo-terminal (which has none), for Mono's SerialPort.
   Build: cc -shared -fPIC -O2 -o stubs/serial/libmodemlines.so stubs/serial/modemlines.c -ldl
   Use:   LD_PRELOAD=$PWD/stubs/serial/libmodemlines.so mono Driver.exe ... */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int (*real_ioctl)(int, unsigned long, ...);
static int bits[1024]; /* per-fd modem bits set by the program */

int ioctl(int fd, unsigned long req, ...)
{
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, req, arg);
    if (r == 0 || (errno != ENOTTY && errno != EINVAL) || fd < 0 || fd >= 1024)
        return r;
    int *p = arg;
    switch (req) {
    case TIOCMGET: *p = bits[fd] | TIOCM_DSR | TIOCM_CTS | TIOCM_CD; return 0;
    case TIOCMSET: bits[fd] = *p; return 0;
    case TIOCMBIS: bits[fd] |= *p; return 0;
    case TIOCMBIC: bits[fd] &= ~*p; return 0;
    }
    return r;
}
