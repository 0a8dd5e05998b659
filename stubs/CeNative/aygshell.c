/*
 * Stand-in for the Windows Mobile shell library aygshell.dll, built as libaygshell.so for the client
 * running under Mono on Linux. This device has no vibrator motor and no taskbar, and its stylus is the
 * mouse, whose presses are plain taps: no tap-and-hold gesture is recognized (the mouse's own right
 * button and click handlers give the menus).
 */
int Vibrate(int cvn, void *rgvn, int fRepeat, unsigned dwTimeout) { return 0; }

int VibrateStop(void) { return 0; }

int SHRecognizeGesture(void *shrginfo) { return 0; }

int SHFullScreen(void *hwnd, unsigned dwState) { return 1; }
