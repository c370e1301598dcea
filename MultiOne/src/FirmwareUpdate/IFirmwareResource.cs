namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Where the firmware images of an interface are found.
    /// </summary>
    internal interface IFirmwareResource
    {
        string GetPreferredFirmwareFile();
        string GetFallbackLocation();
        string GetFirmwareFileExtension();
    }
}
