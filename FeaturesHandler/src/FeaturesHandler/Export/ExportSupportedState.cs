namespace FeaturesHandler.Export
{
    /// <summary>
    /// Whether a device can be exported; only Supported and NotSupported count as a finished check.
    /// </summary>
    public enum ExportSupportedState
    {
        Ok,
        Supported,
        NotSupported,
        Unsupported,
        VersionMismatch
    }
}
