namespace CommLayerInterface
{
    /// <summary>
    /// Outcome of a message or a status check. Success and Failed are the names the handlers use
    /// for Ok and Fail.
    /// </summary>
    public enum Result
    {
        Error,
        Ok,
        NoStatusAvailable,
        Fail,
        TimeOut,
        Busy,
        NoData,
        Collision,
        ProtocolError,
        DirtyBitError,
        ConnectionError,
        ErrorWithResponse,
        Unknown,
        NotProcessed,
        /// <summary>A message sent that expects no answer, as logged.</summary>
        Sent,
        /// <summary>A message received from the bus, as logged.</summary>
        Received,
        /// <summary>Done, but with a warning to show.</summary>
        Warning,
        Success = Ok,
        Failed = Fail
    }

    /// <summary>
    /// What a feature or a communication session is doing with a device.
    /// </summary>
    public enum ReadWriteStatus
    {
        Idle,
        Read,
        Write,
        Reset,
        Reading,
        Writing,
        Resetting,
        Verifying,
        WritingAndVerifying,
        Recovering,
        WritingNetwork,
        Ready,
        StandAlone,
        /// <summary>Writing the selected features, verified when asked for.</summary>
        Validating,
        /// <summary>Resetting the selected features to their defaults.</summary>
        Purging,
        ReadWrite,
        /// <summary>No document is active, so nothing reads or writes.</summary>
        Stopped,
        /// <summary>The form reads and writes itself; its hosted feature is left out.</summary>
        DoNotForwardToSubFeatures,
        /// <summary>The hosting form reads on behalf of its hosted feature.</summary>
        ReadParent,
        /// <summary>Communication set up for a user action on the node itself, not a feature read or write.</summary>
        Proper,
        /// <summary>A write was asked for and waits on its preconditions and feature selection.</summary>
        TryingToWrite,
        /// <summary>A read was asked for and waits on its preconditions and feature selection.</summary>
        TryingToRead,
        /// <summary>The selected features are saved to the workbench (a file), not to the device.</summary>
        SavingToWorkbench,
        /// <summary>Writing the features and verifying them afterwards.</summary>
        WriteAndVerify,
        /// <summary>A plain write, never verified, even while verifying or recovering.</summary>
        WriteWP,
        /// <summary>Verifying the written features.</summary>
        Verify,
        /// <summary>Only while the device is online: a direct action on the node, not a feature read or write.</summary>
        ONLINE_ONLY,
        /// <summary>A queued diagnostics read whose result has been handled.</summary>
        Ok,
        /// <summary>A queued read that waits for its turn.</summary>
        Pending,
        /// <summary>Reading the emergency diagnostics of a device.</summary>
        ReadEmergencyDiagnostics
    }

    public enum InterfaceConnectionStatus
    {
        NotConnected,
        Connected,
        Disconnected,
        ConnectionFailed,
        FirmwareVersionMissMatchTooLow,
        Running
    }

    /// <summary>
    /// Outcome of a discovery or an identification.
    /// </summary>
    public enum Status
    {
        Ok,
        Failed,
        Aborted
    }

    /// <summary>
    /// Outcome of initializing or finalizing the communication with a device.
    /// </summary>
    public enum StatusResultValue
    {
        Success,
        InitializeSuccessful,
        MaxOneBytesAreUsed,
        PartialWriteProtected,
        DeviceNotResponding,
        DeviceAlreadyInitialized,
        UserActionRequired,
        DeviceMismatchConfirmed,
        StatusServiceToolIncompleted,
        InitializeFinalizeUnexpectedTransactionFinalize
    }

    /// <summary>
    /// Outcome of a commissioning run; the DALI handler reports a finished run as Done.
    /// </summary>
    public enum CommissioningStatus
    {
        Success,
        Failed,
        Aborted,
        Done = Success,
        Failure = Failed
    }

    /// <summary>
    /// How many devices answered on one address.
    /// </summary>
    public enum NumberOfDevices
    {
        None,
        One,
        MoreThanOne,
        Single = One,
        Multiple = MoreThanOne
    }

    /// <summary>
    /// The device type DALI(0) or OWP(1) or None(2); Undefined is None. The ZigBee device kinds follow.
    /// </summary>
    public enum DeviceInfo
    {
        DALI,
        OWP,
        None,
        Undefined = None,
        Actuator,
        ActiLume,
        CombiSensor,
        OccupancySensor,
        Remote
    }

    /// <summary>
    /// Kind of a CommunicationMessage. DataRead and DataWrite are the handlers' names for DcRead
    /// and DcWrite.
    /// </summary>
    public enum MessageType
    {
        DcRead,
        DcWrite,
        CmdRead,
        CmdWrite,
        Control,
        ReadRequest,
        ReadResponse,
        WriteRequest,
        GetHWRequest,
        GetSWRequest,
        ExGetHWRequest,
        ExGetSWRequest,
        Delay,
        Request,
        Response,
        AccessData,
        RemoteAccessData,
        Reactivate,
        DataRead = DcRead,
        DataWrite = DcWrite,
        Read = DcRead,
        Write = DcWrite
    }

    public enum GroupType
    {
        Occupancy,
        MultiWay,
        Zigbee
    }

    /// <summary>
    /// How a settings item is edited.
    /// </summary>
    public enum SettingsType
    {
        SingleValue,
        ValueList,
        // The DALI layer marks its interface and port lists so; the settings window builds such
        // a list as it builds a ValueList, so both are one value.
        SelectEditMultipleChoice = ValueList,
        Text,
        Int,
        SelectionList
    }

    /// <summary>
    /// The step adding a device to an open network had reached.
    /// </summary>
    public enum AddedToNetworkStep
    {
        None,
        Connection,
        GetInfo,
        Discover,
        FatalConnectionError
    }

    public enum DaliDestinationSelection : byte
    {
        BroadCast = 255
    }
}
