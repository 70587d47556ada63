/*
 * Stand-in for the USB serial line, loaded with LD_PRELOAD.
 *
 * Mono's SerialPort.Open sets DTR and RTS with the modem-line ioctls (TIOCMGET, TIOCMBIS,
 * TIOCMBIC). A pseudo-terminal, on which the light source stand-in answers, has no modem lines
 * and answers ENOTTY, so Mono could not open it. Here those three calls succeed on a terminal
 * that lacks them: the lines are kept per descriptor, as a USB serial adapter keeps them.
 * A pseudo-terminal whose other end is gone reads as empty, where a serial line that is gone
 * fails its reads; here such a read fails with EIO, as the line's would.
 *
 *     gcc -shared -fPIC -o serial_line.so serial_line.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <unistd.h>

#define MAX_FDS 4096

static int modem_lines[MAX_FDS];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && fd >= 0 && fd < MAX_FDS && isatty(fd)) {
        switch (request) {
        case TIOCMGET:
            *(int *)arg = modem_lines[fd];
            return 0;
        case TIOCMBIS:
            modem_lines[fd] |= *(int *)arg;
            return 0;
        case TIOCMBIC:
            modem_lines[fd] &= ~*(int *)arg;
            return 0;
        }
        errno = ENOTTY;
    }
    return result;
}

ssize_t read(int fd, void *buffer, size_t count)
{
    static ssize_t (*real_read)(int, void *, size_t);
    struct pollfd line = { fd, POLLIN, 0 };
    struct stat status;
    ssize_t result;

    if (!real_read)
        real_read = (ssize_t (*)(int, void *, size_t))dlsym(RTLD_NEXT, "read");

    result = real_read(fd, buffer, count);
    /* A terminal that is hung up no longer answers isatty, so its kind is taken from fstat. */
    if (result == 0 && count > 0 && fstat(fd, &status) == 0 && S_ISCHR(status.st_mode)
            && poll(&line, 1, 0) == 1 && (line.revents & POLLHUP)) {
        errno = EIO;
        return -1;
    }
    return result;
}
