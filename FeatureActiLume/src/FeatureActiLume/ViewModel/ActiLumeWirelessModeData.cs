namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Values of the wireless mode data as the device holds them.
    /// </summary>
    internal static class ActiLumeWirelessModeData
    {
        /// <summary>
        /// The prolong timer value that marks an infinite prolong time (the data handler's sentinel).
        /// </summary>
        internal const int ProlongTimerInfiniteOn = 255;
    }
}
