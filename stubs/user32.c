/*
 * Stand-in for the Windows user32.dll on Linux, built as libuser32.so beside the program. It
 * exports only the functions that the program's own DllImports use. No other Windows program
 * runs here, so a broadcast reaches nobody, no device notification ever arrives and no foreign
 * window is in the foreground.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

#define MAX_MESSAGES 256

static uint16_t *names[MAX_MESSAGES];
static int count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static size_t wlen(const uint16_t *s)
{
	size_t n = 0;
	while (s[n]) n++;
	return n;
}

/* Window message ids for names, from 0xC000 on; the same name always gets the same id. */
unsigned int RegisterWindowMessageW(const uint16_t *name)
{
	unsigned int id = 0;
	size_t len;
	int i;
	if (!name) return 0;
	len = wlen(name);
	pthread_mutex_lock(&lock);
	for (i = 0; i < count; i++)
		if (wlen(names[i]) == len && memcmp(names[i], name, len * 2) == 0) { id = 0xC000 + i; break; }
	if (!id && count < MAX_MESSAGES)
	{
		names[count] = malloc((len + 1) * 2);
		memcpy(names[count], name, (len + 1) * 2);
		id = 0xC000 + count++;
	}
	pthread_mutex_unlock(&lock);
	return id;
}

unsigned int RegisterWindowMessage(const uint16_t *name)
{
	return RegisterWindowMessageW(name);
}

/* No other process's windows are reachable here: nobody answers. */
intptr_t SendMessage(intptr_t hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
	return 0;
}

/* A handle is given, but no WM_DEVICECHANGE is ever sent. */
void *RegisterDeviceNotification(void *recipient, void *filter, int flags)
{
	static int handle;
	return &handle;
}

/* No foreign window is known. */
intptr_t GetForegroundWindow(void)
{
	return 0;
}

unsigned int GetWindowThreadProcessId(intptr_t hwnd, unsigned int *processId)
{
	if (processId) *processId = 0;
	return 0;
}
