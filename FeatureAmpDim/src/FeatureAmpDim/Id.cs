using Utility;

namespace FeatureAmpDim
{
    /// <summary>
    /// Keys of the AMP DIM view model's parameters.
    /// </summary>
    internal static class Id
    {
        internal static string Values => FeatureSet.AmpDim.Values;
    }
}
