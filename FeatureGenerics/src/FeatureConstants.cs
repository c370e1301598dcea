namespace FeatureGenerics
{
    /// <summary>
    /// Names shared by the feature parts.
    /// </summary>
    public static class FeatureConstants
    {
        public static string FeatureDynadimmerDualChannelName => "FeatureDynadimmerDualChannel";
    }
}
