/*
 * Stand-in for the Windows Mobile phone library phone.dll, built as libphone.so for the client
 * running under Mono on Linux. This device has no phone line: a call is accepted and goes nowhere,
 * and the number dialled is added as a line to phone-calls.txt beside the program (beside this
 * library), the device's call log.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

/* PHONEMAKECALLINFO: its size, the flags, then the number to dial in UTF-16. */
struct phone_make_call_info {
	intptr_t cbSize;
	intptr_t dwFlags;
	const uint16_t *pszDestAddress;
};

intptr_t PhoneMakeCall(struct phone_make_call_info *ppmci)
{
	Dl_info self;
	char path[4096];
	char *slash;
	const uint16_t *c;
	FILE *log;

	if (!dladdr((void *)PhoneMakeCall, &self) || strlen(self.dli_fname) + 16 > sizeof(path))
		return 0;
	strcpy(path, self.dli_fname);
	slash = strrchr(path, '/');
	strcpy(slash != NULL ? slash + 1 : path, "phone-calls.txt");
	if ((log = fopen(path, "a")) == NULL)
		return 0;
	for (c = ppmci->pszDestAddress; c != NULL && *c != 0; c++)
		fputc(*c < 128 ? *c : '?', log);
	fputc('\n', log);
	fclose(log);
	return 0;
}
