/*
 * Accepts only version-1 data with a version-1 target, so the conversion it performs just re-sets
 * version 1. Any other source or target version counts as not convertible.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System.Collections.Generic;

internal class DefaultFeatureConverter : IFeatureConversion
{
    internal const int Version1 = 1;

    internal const int Version2 = 2;

    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == Version1)
            return targetVersion == Version1;
        return false;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Both versions must be 1 here, so the data is left as it is.
        if (data.FeatureVersion == Version1 && targetVersion == Version1)
        {
            data.FeatureVersion = Version1;
        }
    }
}
