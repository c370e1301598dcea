namespace SoftwareUpdate
{
    /// <summary>
    /// Record format of the lines of a HexFile: Ihex16 lines are read by HexRecord, Ihex32 lines
    /// by IntelHexRecord.
    /// </summary>
    public enum HexFileFileType
    {
        Ihex16,
        Ihex32
    }
}
