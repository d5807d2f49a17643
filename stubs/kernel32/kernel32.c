/* Stand-in for the Windows kernel32 clock calls that SyncTimeDevices.SystemTime imports
 * (DllImport "kernel32"). The PC clock belongs to the host, so SetSystemTime changes no clock:
 * it reports the UTC time it was asked to set on standard error and answers success.
 * Built into libkernel32.so beside SyncTimeDevices.dll, where Mono finds it. */
#include <stdio.h>

typedef struct {
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

int SetSystemTime(const SYSTEMTIME *t)
{
    fprintf(stderr, "SetSystemTime UTC %04u-%02u-%02u %02u:%02u:%02u.%03u\n",
            t->wYear, t->wMonth, t->wDay, t->wHour, t->wMinute, t->wSecond, t->wMilliseconds);
    fflush(stderr);
    return 1;
}
