/*
 * Stand-in for the Windows Mobile shell library aygshell.dll, built as libaygshell.so for the client
 * running under Mono on Linux. This device has no vibrator motor and no taskbar, and its stylus is the
 * mouse: the left button held down in place for half a second is a tap-and-hold, read from the X
 * display the client runs on (through the libX11 that Mono's WinForms loads).
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <unistd.h>

#define GN_CONTEXTMENU 1000
#define Button1Mask (1 << 8)
#define HOLD_MS 500
#define MOVE_PIXELS 5

int Vibrate(int cvn, void *rgvn, int fRepeat, unsigned dwTimeout) { return 0; }

int VibrateStop(void) { return 0; }

/* Follows the pointer from the press: GN_CONTEXTMENU once the left button has stayed down without moving
 * for HOLD_MS, 0 when it is released or moved before. */
int SHRecognizeGesture(void *shrginfo)
{
	void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
	void *(*openDisplay)(const char *) = x11 ? dlsym(x11, "XOpenDisplay") : NULL;
	unsigned long (*rootWindow)(void *) = x11 ? dlsym(x11, "XDefaultRootWindow") : NULL;
	int (*queryPointer)(void *, unsigned long, unsigned long *, unsigned long *, int *, int *, int *, int *,
		unsigned *) = x11 ? dlsym(x11, "XQueryPointer") : NULL;
	int (*closeDisplay)(void *) = x11 ? dlsym(x11, "XCloseDisplay") : NULL;
	void *display = openDisplay ? openDisplay(NULL) : NULL;
	unsigned long root, child;
	int x, y, x0 = 0, y0 = 0, wx, wy, ms, gesture = 0;
	unsigned mask;

	if (display == NULL)
		return 0;
	for (ms = 0; queryPointer(display, rootWindow(display), &root, &child, &x, &y, &wx, &wy, &mask); ms += 20) {
		if (ms == 0) {
			x0 = x;
			y0 = y;
		}
		if (!(mask & Button1Mask) || abs(x - x0) > MOVE_PIXELS || abs(y - y0) > MOVE_PIXELS)
			break;
		if (ms >= HOLD_MS) {
			gesture = GN_CONTEXTMENU;
			break;
		}
		usleep(20000);
	}
	closeDisplay(display);
	return gesture;
}

int SHFullScreen(void *hwnd, unsigned dwState) { return 1; }
