namespace CommunicationLayerInterface
{
    /// <summary>
    /// Fixed values of the communication layer, one nested class per feature.
    /// </summary>
    public static class CommunicationLayerConstants
    {
        /// <summary>
        /// Start-up fade time; the value is written to the device as a 16-bit word.
        /// </summary>
        public static class FeatureStartUpFadeTime
        {
            // no file gives these limits; each is the full range of its value
            public const ushort NvMaxAdjustableFadeTime = ushort.MaxValue;
        }
    }
}
