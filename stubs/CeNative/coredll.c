/*
 * Stand-in for the Windows CE system library coredll.dll, built as libcoredll.so (and as
 * libCoredll.dll.so, which Mono tries for the callers that write "Coredll.dll") for the client running
 * under Mono on Linux. This "device" runs one
 * program, the client, whose windows are always the ones in front; its OEM name is taken from the
 * environment variable CE_OEMINFO (default "MOTOROLA MC75", the model whose barcode reader stand-in is
 * present), its platform is "PocketPC", and its unique id is derived from this machine's id.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <unistd.h>
#include <sys/syscall.h>

#define SPI_GETPLATFORMTYPE 0x101
#define SPI_GETOEMINFO 0x102

static const char *ce_info(unsigned action)
{
	const char *oem;
	if (action == SPI_GETPLATFORMTYPE)
		return "PocketPC";
	if (action != SPI_GETOEMINFO)
		return NULL;
	oem = getenv("CE_OEMINFO");
	return oem != NULL ? oem : "MOTOROLA MC75";
}

/* The window in front: the client's, as no other program runs on this device. */
void *GetForegroundWindow(void) { return (void *)1; }
void *GetActiveWindow(void) { return (void *)1; }

int IsWindowVisible(void *hwnd) { return hwnd != NULL; }

/* Every window here belongs to this process. */
int GetWindowThreadProcessId(void *hwnd, int *processId)
{
	if (hwnd == NULL) {
		*processId = 0;
		return 0;
	}
	*processId = (int)getpid();
	return (int)syscall(SYS_gettid);
}

/* Mono's windows take no native messages, so there is no window to send to. */
intptr_t SendMessage(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam) { return 0; }

int ShowWindow(void *hwnd, int cmdShow) { return 1; }

/* ANSI text: Mono marshals the StringBuilder as a char buffer of uiParam characters. */
int SystemParametersInfo(unsigned action, unsigned uiParam, char *pvParam, unsigned fWinIni)
{
	const char *s = ce_info(action);
	if (s == NULL || pvParam == NULL || uiParam == 0)
		return 0;
	strncpy(pvParam, s, uiParam - 1);
	pvParam[uiParam - 1] = 0;
	return 1;
}

/* Wide text: a UTF-16 buffer of uiParam characters. */
int SystemParametersInfoW(unsigned action, unsigned uiParam, uint16_t *pvParam, unsigned fWinIni)
{
	const char *s = ce_info(action);
	unsigned i;
	if (s == NULL || pvParam == NULL || uiParam == 0)
		return 0;
	for (i = 0; s[i] != 0 && i < uiParam - 1; i++)
		pvParam[i] = (unsigned char)s[i];
	pvParam[i] = 0;
	return 1;
}

/* The same machine and application data give the same 20 bytes; other application data give others. */
int GetDeviceUniqueID(const unsigned char *appData, int cbAppData, int version, unsigned char *out, unsigned *pcbOut)
{
	char machine[128] = "";
	FILE *f = fopen("/etc/machine-id", "r");
	uint32_t h;
	int i, j;
	if (f != NULL) {
		if (fgets(machine, sizeof machine, f) == NULL)
			machine[0] = 0;
		fclose(f);
	}
	if (machine[0] == 0)
		gethostname(machine, sizeof machine - 1);
	for (i = 0; i < 5; i++) {
		h = 2166136261u ^ (uint32_t)i;
		for (j = 0; machine[j] != 0 && machine[j] != '\n'; j++)
			h = (h ^ (unsigned char)machine[j]) * 16777619u;
		for (j = 0; j < cbAppData; j++)
			h = (h ^ appData[j]) * 16777619u;
		memcpy(out + i * 4, &h, 4);
	}
	*pcbOut = 20;
	return 0;
}

/* Nobody has touched this device since it started: idle time is 0 ms. */
uint32_t GetIdleTime(void) { return 0; }

/* There is no start menu or desktop folder on this device to put a shortcut in. */
int SHCreateShortcut(char *shortcut, char *target) { return 0; }

/* LocalAlloc and LocalFree, imported by ordinal (#33, #36). */
#define LMEM_ZEROINIT 0x40
void *LocalAlloc(int flags, int byteCount) __asm__("\"#33\"");
void *LocalAlloc(int flags, int byteCount)
{
	return (flags & LMEM_ZEROINIT) ? calloc(1, byteCount) : malloc(byteCount);
}
void *LocalFree(void *mem) __asm__("\"#36\"");
void *LocalFree(void *mem)
{
	free(mem);
	return NULL;
}
