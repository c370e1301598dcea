namespace DevLayer.Activity
{
    // The steps the activities report with SetCurrentStep, by name.

    public enum AccessLevelActivityStep
    {
        SetAccessLevel,
        ResetAccessLevel
    }

    public enum WaitForDeviceActionActivityStep
    {
        StepWaitForUserInput,
        AwaitReadRequest,
        AwaitStartRequest,
        AwaitWriteRequestOrSignOut,
        WAIT_FOR_CLEANING
    }

    public enum InitializeFinalizeCommunicationActivityStep
    {
        None,
        DDKInitializeCommunication,
        FinalizeCommunication,
        DDKFinalizeCommunication,
        FinalizeCommunicationFailed,
        FINALIZING_COMMUNICATION
    }

    public enum IdentifyDeviceActivityStep
    {
        ReadDevice,
        Devices,
        Individual,
        Processing,
        Neighbor
    }

    public enum CheckIfDevicePresentActivityStep
    {
        WriteDaliAddress,
        NoDeviceFound
    }

    public enum ResetShortAddressActivityStep
    {
        Reset
    }

    public enum IdenticalDeviceComparisonActivityStep
    {
        Default,
        DevicesNotTheSame,
        NoDeviceFound
    }

    public enum LogDevicePropertiesActivityStep
    {
        GetDevicesDetails
    }
}
