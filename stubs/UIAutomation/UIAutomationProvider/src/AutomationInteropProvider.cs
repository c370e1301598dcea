// Stands in for the .NET Framework UI Automation assembly UIAutomationProvider, which Mono lacks.
// No UI Automation client or screen reader is present here: a window has no host provider, and a
// provider handed back for WM_GETOBJECT reaches no one, so the message result stays zero.
namespace System.Windows.Automation.Provider
{
    public static class AutomationInteropProvider
    {
        public const int RootObjectId = -25;

        public static IRawElementProviderSimple HostProviderFromHandle(IntPtr hwnd)
        {
            return null;
        }

        public static IntPtr ReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple el)
        {
            return IntPtr.Zero;
        }
    }
}
