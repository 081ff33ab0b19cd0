/* Stand-in for the Windows calls of user32.dll and shcore.dll (Dpi.cs, Index.cs) under Mono on Linux.
   Built into libshcore.so and libuser32.so; each function does nothing and returns success. */

int SetProcessDpiAwareness(int value) { return 0; }            /* S_OK */
int SetProcessDPIAware(void) { return 1; }                      /* TRUE */
int ReleaseCapture(void) { return 1; }                          /* TRUE */
void *SendMessage(void *hWnd, int msg, void *wParam, void *lParam) { return 0; }
