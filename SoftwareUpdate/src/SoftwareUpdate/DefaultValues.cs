namespace SoftwareUpdate
{
    /// <summary>
    /// Fixed sizes of the software update part. No file gives the length of a unique flash id;
    /// 8 is the length of the update file id this part uses (PrepareFileTransfer and the DALI
    /// executor), taken until the real length is known.
    /// </summary>
    internal static class DefaultValues
    {
        internal const int TotalUniqueFlashIdLength = 8;
    }
}
