/* Stand-in for a serial driver's modem lines, loaded with LD_PRELOAD: Mono's SerialPort sets RTS and
 * DTR when it opens a port, and Linux refuses those ioctls on a pseudo-terminal (ENOTTY). Here they
 * succeed on a pseudo-terminal, with no line raised; every other call goes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *argument = va_arg(args, void *);
    va_end(args);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, argument);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET) *(int *)argument = 0;
        return 0;
    }
    return result;
}
