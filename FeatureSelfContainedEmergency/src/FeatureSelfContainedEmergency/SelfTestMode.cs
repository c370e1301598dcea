namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Self-test modes, stored in the view model as a byte. No file gives the codes; they count
    /// from 0.
    /// </summary>
    public enum SelfTestMode
    {
        Automatic,
        CommandBased
    }
}
