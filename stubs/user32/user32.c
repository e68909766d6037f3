// Stand-in for the Windows window manager (user32.dll): the two entry points the program
// imports, answering as Windows does when there is nothing to do.
#include <stdint.h>

// SendMessage: no window manager handles the message, so the result is 0.
int SendMessage(intptr_t hWnd, int msg, int wParam, int lParam)
{
    return 0;
}

// ReleaseCapture: nothing holds the capture; nonzero reports success.
int ReleaseCapture(void)
{
    return 1;
}
