/*
 * Stands in for the Windows library user32.dll, whose GetWindowDC, ReleaseDC and SendMessage
 * the LordeMex controls (ZentevikTextBox, ZentevikMaskedTextBox, ZentevikComboBox,
 * ZentevikDataGridView) call from WndProc to paint their border. Under Mono a window handle is
 * an X11 window and a device context is a libgdiplus graphics, which Graphics.FromHdc takes.
 * GetWindowDC hands out a graphics on the whole window (the client window's parent, which holds
 * the non-client area); ReleaseDC frees it and sends the drawing to the X server.
 * No window procedure of the program can be reached from here, so SendMessage delivers nothing
 * and answers 0; Mono's own WndProc has already painted the control by then.
 *
 * Build: gcc -shared -fPIC -o <dir>/libuser32.so stubs/User32/User32.c -lX11 /usr/lib/libgdiplus.so.0
 * Mono looks up [DllImport("user32")] and [DllImport("user32.dll")] as libuser32.so beside the assembly.
 */
#include <stdint.h>
#include <X11/Xlib.h>

int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
int GdipDeleteGraphics(void *graphics);

static Display *display;

void *GetWindowDC(intptr_t hWnd)
{
	Window root, parent, *children;
	unsigned int count;
	void *graphics = 0;

	if (!display)
		display = XOpenDisplay(0);
	if (!display || !XQueryTree(display, (Window)hWnd, &root, &parent, &children, &count))
		return 0;
	if (children)
		XFree(children);
	GdipCreateFromXDrawable_linux(parent != root ? parent : (Window)hWnd, display, &graphics);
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
