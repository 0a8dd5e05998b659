/*
 * Stand-in for the Windows Mobile phone library phone.dll, built as libphone.so for the client
 * running under Mono on Linux. This device has no phone line: a call is accepted and goes nowhere.
 */
int PhoneMakeCall(void *ppmci) { return 0; }
