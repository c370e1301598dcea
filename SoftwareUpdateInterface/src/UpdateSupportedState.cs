namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Whether a device can take the loaded update; Unknown until its check starts, Checking while
    /// its information is read, Checked once the update details have been written to it.
    /// </summary>
    public enum UpdateSupportedState
    {
        Unknown,
        Checking,
        Checked,
        Supported,
        NotSupported,
        Unreachable,
        LosesConfiguration,
        DeviceRequiresForcedProcedure,

        CRC,
        InitializingDevice,
        Inverifying,
        NotInBootloader,
        NotResponding,
        ResumeDevice,
        RetrieveDeviceInformation,
        Unquantified,
        UpdateAlreadyInProgress,
        WrongDeviceHwVersion
    }
}
