namespace SoftwareUpdate
{
    /// <summary>
    /// How a transfer round starts: from setting a new update id, or by resending only the packets
    /// the devices reported missing.
    /// </summary>
    internal enum ProgrammingState
    {
        StartSetUpdateId,
        ResumeTransmitPackets,

        Flash,
        Resume,
        Success,
        FirmwareUpdateFailure
    }
}
