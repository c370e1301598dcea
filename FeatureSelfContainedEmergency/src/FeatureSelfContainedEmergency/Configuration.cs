namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Settings of the self-contained emergency feature.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// Put in front of every parameter key. No file gives a prefix, so the keys are the plain
        /// parameter names.
        /// </summary>
        public const string PARAM_PREFIX = "";
    }
}
