namespace CommLayerInterface
{
    /// <summary>
    /// Result of initializing the communication with a device; FeatureResult carries the OWP
    /// feature read during the initialization, or null when there is none.
    /// </summary>
    public class OwpInitializeEventArgs : StatusEventArgs
    {
        public OwpInitializeEventArgs(bool result, FeatureResult featureResult, bool cancelled = false)
            : base(result, cancelled)
        {
            FeatureResult = featureResult;
        }

        public FeatureResult FeatureResult { get; }
    }
}
