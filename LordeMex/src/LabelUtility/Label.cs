namespace LabelUtility
{
    /// <summary>
    /// Control names and the unit caption used by ZentevikTxPowerControl's layout. Each name is
    /// the one of the field it names, as the Windows Forms designer gives it.
    /// </summary>
    internal static class Label
    {
        internal const string TableLayoutPanel = "tableLayoutPanel";
        internal const string slrTxPower = "slrTxPower";
        internal const string ZentevikTxPowerControl = "ZentevikTxPowerControl";

        /// <summary>Unit of the transmit power slider.</summary>
        internal const string Unit = "dBm";
    }
}
