/*
 * Stands in for the Windows library user32.dll, whose GetWindowDC, ReleaseDC, SendMessage and ValidateRect
 * the LordeMex controls (ZentevikTextBox, ZentevikMaskedTextBox, ZentevikComboBox,
 * ZentevikDataGridView) call from WndProc to paint their border. Under Mono a window handle is
 * an X11 window and a device context is a libgdiplus graphics, which Graphics.FromHdc takes.
 * GetWindowDC hands out a graphics on the window's X11 window (Mono draws a control's frame in
 * it, as its parent window is hidden behind it); ReleaseDC frees it and sends the drawing on.
 * No window procedure of the program can be reached from here, so SendMessage delivers nothing
 * and answers 0; Mono's own WndProc has already painted the control by then. Mono keeps no Win32
 * update region, so ValidateRect has nothing to validate and answers success.
 *
 * Build: gcc -shared -fPIC -o <dir>/libuser32.so stubs/User32/User32.c -l:libX11.so.6 -l:libgdiplus.so.0
 * Mono looks up [DllImport("user32")] and [DllImport("user32.dll")] as libuser32.so beside the assembly.
 */
#include <stdint.h>

/* The few Xlib and libgdiplus calls used, declared here so no development headers are needed. */
typedef struct _XDisplay Display;
typedef unsigned long Window;
Display *XOpenDisplay(const char *name);
int XFlush(Display *display);
int GdipCreateFromXDrawable_linux(Window drawable, Display *display, void **graphics);
int GdipDeleteGraphics(void *graphics);

static Display *display;

void *GetWindowDC(intptr_t hWnd)
{
	void *graphics = 0;

	if (!display)
		display = XOpenDisplay(0);
	if (display)
		GdipCreateFromXDrawable_linux((Window)hWnd, display, &graphics);
	return graphics;
}

int ReleaseDC(intptr_t hWnd, void *hDC)
{
	if (!hDC)
		return 0;
	GdipDeleteGraphics(hDC);
	XFlush(display);
	return 1;
}

intptr_t SendMessage(intptr_t hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t SendMessageA(intptr_t hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam) { return 0; }
int ValidateRect(intptr_t hWnd, void *lpRect) { return 1; }
