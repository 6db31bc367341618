/*
 * Stand-in for the Propellent library (Propellent.dll), which is not to be had here.
 * Builds libPropellent.so with only the calls that PropellerSerialForm makes.
 * GetPropellerVersion searches the serial ports for a chip that answers the
 * enquiry byte ENQ with its version byte; the stand-in shows no windows.
 */
#include <errno.h>
#include <fcntl.h>
#include <glob.h>
#include <poll.h>
#include <stdio.h>
#include <termios.h>
#include <unistd.h>

#define ENQ 0x05

static char versionText[256];

/* The stand-in keeps no preferences and shows no windows, so these calls change nothing. */
void InitPropellent(void *winHandle, int storePrefs, const char *regPath)
{
    (void)winHandle;
    (void)storePrefs;
    (void)regPath;
}

void FinalizePropellent(void)
{
}

void SetGUIMode(int mode)
{
    (void)mode;
}

/* Returns the chip version (0-255) of a Propeller on the port, or -1. */
static int queryPort(const char *path)
{
    int fd = open(path, O_RDWR | O_NOCTTY | O_NONBLOCK);
    if (fd < 0)
        return -1;
    struct termios tio;
    if (tcgetattr(fd, &tio) == 0)
    {
        cfmakeraw(&tio);
        tcsetattr(fd, TCSANOW, &tio);
    }
    tcflush(fd, TCIOFLUSH);
    int version = -1;
    unsigned char byte = ENQ;
    if (write(fd, &byte, 1) == 1)
    {
        struct pollfd p = { fd, POLLIN, 0 };
        int ready;
        /* The signals Mono sends its threads, e.g. for garbage collection, can cut the wait short. */
        while ((ready = poll(&p, 1, 500)) < 0 && errno == EINTR)
            ;
        if (ready > 0 && read(fd, &byte, 1) == 1)
            version = byte;
    }
    close(fd);
    return version;
}

const char *GetPropellerVersion(void)
{
    static const char *patterns[] = { "/dev/ttyUSB*", "/dev/ttyACM*" };
    snprintf(versionText, sizeof versionText, "No Propeller found");
    for (size_t i = 0; i < sizeof patterns / sizeof patterns[0]; ++i)
    {
        glob_t found;
        if (glob(patterns[i], 0, NULL, &found) != 0)
            continue;
        for (size_t j = 0; j < found.gl_pathc; ++j)
        {
            int version = queryPort(found.gl_pathv[j]);
            if (version >= 0)
            {
                snprintf(versionText, sizeof versionText, "%s : %d", found.gl_pathv[j], version);
                globfree(&found);
                return versionText;
            }
        }
        globfree(&found);
    }
    return versionText;
}
