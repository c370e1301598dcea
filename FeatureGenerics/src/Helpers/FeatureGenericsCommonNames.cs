namespace FeatureGenerics.Helpers
{
    /// <summary>
    /// Parameter names shared by the feature parts; each matches the feature group's key of the
    /// same value (FeatureSet.LumiStep.DimPeriod, FeatureSet.LumiStep.DimLevel).
    /// </summary>
    public static class FeatureGenericsCommonNames
    {
        public static string DimPeriodName => "DimPeriod";
        public static string DimLevelName => "DimLevel";
    }
}
