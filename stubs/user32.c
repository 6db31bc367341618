/*
 * Stand-in for the two calls of Windows' user32.dll that PropellerSerialForm makes,
 * on the X display that DISPLAY names. FindWindow finds a window by its title;
 * SendMessage with WM_SYSCOMMAND/SC_CLOSE asks that window to close, as its close
 * button would. Builds libuser32.so.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define WM_SYSCOMMAND 0x0112
#define SC_CLOSE 0xF060

static Display *display;

static Display *openDisplay(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

static Window findByName(Window window, const char *windowName)
{
    char *name = NULL;
    if (XFetchName(display, window, &name) && name)
    {
        int same = strcmp(name, windowName) == 0;
        XFree(name);
        if (same)
            return window;
    }
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    Window found = 0;
    if (XQueryTree(display, window, &root, &parent, &children, &count))
    {
        for (unsigned int i = 0; i < count && !found; ++i)
            found = findByName(children[i], windowName);
        if (children)
            XFree(children);
    }
    return found;
}

int FindWindow(const char *className, const char *windowName)
{
    (void)className;
    if (!windowName || !openDisplay())
        return 0;
    return (int)findByName(DefaultRootWindow(display), windowName);
}

long SendMessage(int hWnd, unsigned int msg, int wParam, int lParam)
{
    (void)lParam;
    if (hWnd == 0 || msg != WM_SYSCOMMAND || wParam != SC_CLOSE || !openDisplay())
        return 0;
    XEvent event;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hWnd;
    event.xclient.message_type = XInternAtom(display, "WM_PROTOCOLS", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long)XInternAtom(display, "WM_DELETE_WINDOW", False);
    event.xclient.data.l[1] = CurrentTime;
    XSendEvent(display, (Window)hWnd, False, NoEventMask, &event);
    XFlush(display);
    return 0;
}
