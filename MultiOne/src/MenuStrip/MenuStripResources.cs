namespace MultiOne.MenuStrip
{
    /// <summary>
    /// Texts of the menu items that change with the protocol or a setting.
    /// </summary>
    internal static class MenuStripResources
    {
        internal static string GetScanMenuItemText => "Scan DALI network";

        internal static string GetScanZigbeeText => "Scan ZigBee network";

        internal static string GetScanNfCText => "Scan NFC device";

        internal static string GetScanArtNetText => "Scan Art-Net network";

        internal static string AdvancedCommissioningMenuItemTextTurnOn => "Turn on advanced commissioning";

        internal static string AdvancedCommissioningMenuItemTextTurnOff => "Turn off advanced commissioning";
    }
}
