namespace Traceability
{
    /// <summary>
    /// The kind of traceability session a result is reported for.
    /// </summary>
    public enum TraceabilitySessionMode
    {
        None,
        Start,
        Program,
        Read,
        Verify,
        VerifySessionData
    }

    /// <summary>
    /// The programmer that runs a session; the device record keeps ids 0 to 2, anything else
    /// reads back as Unknown.
    /// </summary>
    public enum TraceabilityProgrammerType
    {
        BASIC,
        EXPERT,
        SRS2,
        Device,
        Wireless,
        Unknown
    }

    /// <summary>
    /// The interface a session runs over; the device record keeps ids 0 to 2, anything else
    /// reads back as Unknown.
    /// </summary>
    public enum TraceabilityInterfaceType
    {
        None,
        Internet,
        Rs232,
        Usb,
        BootloaderComm,
        Wireless,
        DataInterpreter,
        Unknown
    }
}
