namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Which firmware update attempt is running.
    /// </summary>
    internal enum FirmwareUpdateState
    {
        Unknown,
        Fallback,
        RegularUpdate,
        Recover
    }
}
