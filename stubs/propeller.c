/*
 * Stand-in for a board with a Propeller chip on a serial port, which is not to be had here.
 * Started as "propeller /dev/ttyUSB0": opens a pseudo-terminal, links its name at that
 * path and serves until killed. It answers ENQ with the chip version 1, echoes every
 * other byte, and writes each byte it gets to standard output, a carriage return as a
 * newline.
 */
#define _GNU_SOURCE
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <termios.h>
#include <unistd.h>

#define ENQ 0x05
#define CHIP_VERSION 1

static volatile sig_atomic_t stopping;

static void stop(int sig)
{
    (void)sig;
    stopping = 1;
}

int main(int argc, char **argv)
{
    if (argc != 2)
    {
        fprintf(stderr, "usage: %s PORT-PATH\n", argv[0]);
        return 2;
    }
    int master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
    {
        perror("pseudo-terminal");
        return 1;
    }
    const char *slaveName = ptsname(master);
    /* Kept open so that the line stays up while no client has it. */
    int slave = open(slaveName, O_RDWR | O_NOCTTY);
    struct termios tio;
    if (slave < 0 || tcgetattr(slave, &tio) != 0)
    {
        perror(slaveName);
        return 1;
    }
    cfmakeraw(&tio);
    tcsetattr(slave, TCSANOW, &tio);

    unlink(argv[1]);
    if (symlink(slaveName, argv[1]) != 0)
    {
        perror(argv[1]);
        return 1;
    }
    struct sigaction sa = { 0 };
    sa.sa_handler = stop;
    sigaction(SIGTERM, &sa, NULL);
    sigaction(SIGINT, &sa, NULL);
    sigaction(SIGHUP, &sa, NULL);

    unsigned char byte;
    while (!stopping && read(master, &byte, 1) == 1)
    {
        if (byte == ENQ)
        {
            byte = CHIP_VERSION;
            write(master, &byte, 1);
            continue;
        }
        write(master, &byte, 1);
        putchar(byte == '\r' ? '\n' : byte);
        fflush(stdout);
    }
    unlink(argv[1]);
    close(slave);
    return 0;
}
