using System.Collections.Generic;
using FeatureGenerics.Interfaces;
using FeatureGenerics.DataHandler;

internal class FeatureVersionConverter : IFeatureConversion {
    /// <summary>
    /// Any pair of versions 0 and 1 reports true here. Any other source or target version falls
    /// through to false.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion) {
        switch (data.FeatureVersion) {
        case 0:
            switch (targetVersion) {
            case 0:
                return true;
            case 1:
                return true;
            }
            break;
        case 1:
            switch (targetVersion) {
            case 0:
                return true;
            case 1:
                return true;
            }
            break;
        }
        return false;
    }

    /// <summary>
    /// Versions 0 and 1 hold the same items, so a conversion between them only sets the target
    /// version; same-version pairs are left as they are. The warnings list is never added to.
    /// </summary>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings) {
        if (data.FeatureVersion == 1 && targetVersion == 0) {
            data.FeatureVersion = 0;
        }
        else if (data.FeatureVersion == 0 && targetVersion == 1) {
            data.FeatureVersion = 1;
        }
    }
}
