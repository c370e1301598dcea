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
}
