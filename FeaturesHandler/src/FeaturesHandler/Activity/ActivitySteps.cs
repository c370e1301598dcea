namespace FeaturesHandler.Activity
{
    // The steps the activities report with SetCurrentStep, by name.

    public enum ReadFeatureDataActivityStep
    {
        Other,
        FeaturesReadFromDevice
    }

    public enum WriteFeatureDataActivityStep
    {
        Start,
        Write_feature_information,
        Activate
    }

    public enum VerifyFeatureDataActivityStep
    {
        Unknown,
        BatchHardwareTypeMismatch,
        Failed
    }

    /// <summary>
    /// The message keys the verify activity shows when a result has no message of its own.
    /// </summary>
    public enum VerifyFeatureDataActivityStepGuiMessage
    {
        BatchHardwareTypeMismatch,
        Failed
    }

    public enum InitializeFeaturesToWriteStep
    {
        InitializeFeaturesToWrite,
        Finish
    }

    public enum SetFeatureWriteFlagsActivityStep
    {
        Unknown,
        GetFeatureMemoryBanks,
        WriteFeatureWriteFlags,
        VerifyWriteFeatureFlags
    }

    public enum OpenFileActivityStep
    {
        Initial,
        SelectFile,
        ActivityRunning,
        Aborted
    }

    public enum LoadProjectFileActivityStep
    {
        ActivityRunning,
        Aborted
    }

    public enum FeatureCompletenessValidationStep
    {
        Dimming,
        Done
    }
}
