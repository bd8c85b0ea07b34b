/* Stand-in for the Windows user32.dll, built into libuser32.so beside EigerPcClient.exe so that
 * Mono finds the three functions the program imports: SetProcessDPIAware, ShowWindow and
 * GetLastInputInfo. */
#include <time.h>

typedef struct
{
    unsigned int cbSize;
    unsigned int dwTime;
} LASTINPUTINFO;

int SetProcessDPIAware(void)
{
    return 1;
}

unsigned int ShowWindow(void *hWnd, int nCmdShow)
{
    (void)hWnd;
    (void)nCmdShow;
    return 0;
}

/* No input events reach this process here, so the last input is now, in milliseconds on
 * CLOCK_MONOTONIC, the clock of Mono's Environment.TickCount. */
int GetLastInputInfo(LASTINPUTINFO *plii)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    plii->dwTime = (unsigned int)(now.tv_sec * 1000 + now.tv_nsec / 1000000);
    return 1;
}
