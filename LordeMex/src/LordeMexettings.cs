namespace LordeMex
{
    /// <summary>
    /// Display settings of the LordeMex widgets.
    /// </summary>
    public static class LordeMexettings
    {
        /// <summary>
        /// Whether status decorators show their message beside the status image. No file gives
        /// the setting; it starts off (false).
        /// </summary>
        public static bool ShowMessage { get; set; }
    }
}
