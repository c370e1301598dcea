using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System.Collections.Generic;

/// <summary>
/// Checks stored tunable white data against the two versions of the feature: 1 (with DALI 209)
/// and 2 (without). The data handlers refuse a change between them before ConvertData runs.
/// </summary>
internal class FeatureDataConverter : IFeatureConversion
{
    internal const int Version1 = 1;

    internal const int Version2 = 2;

    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return data.FeatureVersion >= Version1 && data.FeatureVersion <= Version2
            && targetVersion >= Version1 && targetVersion <= Version2;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Only equal versions get here, so the data is kept as it is.
        if (data.FeatureVersion == targetVersion)
        {
            data.FeatureVersion = targetVersion;
        }
    }
}
