namespace FeatureTouchAndDim
{
    /// <summary>
    /// Mask values handed to a parameter's constructor.
    /// </summary>
    internal static class ParameterCapabilities
    {
        /// <summary>
        /// Every bit of the value is used: the same mask a parameter gets when none is given.
        /// </summary>
        internal const ulong All = 65535;
    }
}
