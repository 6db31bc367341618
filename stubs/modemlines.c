/*
 * Stand-in for the modem lines of a USB serial adapter, loaded with LD_PRELOAD.
 * Mono's SerialPort.Open sets DTR and RTS through TIOCMGET/TIOCMSET, which a
 * pseudo-terminal refuses with ENOTTY. Only there does this wrapper of ioctl
 * succeed as an adapter would; every other call passes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int fd, unsigned long request, ...)
{
    static ioctl_fn real;
    if (!real)
        real = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);

    int result = real(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS;
        errno = 0;
        return 0;
    }
    return result;
}
