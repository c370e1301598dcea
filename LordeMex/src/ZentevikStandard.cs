using System.Runtime.InteropServices;

namespace LordeMex
{
    /// <summary>
    /// Standard settings shared by the Zentevik controls.
    /// </summary>
    [ComVisible(false)]
    public static class ZentevikStandard
    {
        /// <summary>
        /// Name of the Windows user interface font.
        /// </summary>
        public const string ZentevikFontWindowsUI = "Segoe UI";
    }
}
