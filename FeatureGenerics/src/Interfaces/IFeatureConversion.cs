using System.Collections.Generic;
using FeatureGenerics.DataHandler;

namespace FeatureGenerics.Interfaces
{
    /// <summary>
    /// Converts loaded FeatureData in place from its own feature version to the version a model
    /// expects.
    /// </summary>
    public interface IFeatureConversion
    {
        bool ConversionPossible(FeatureData data, int targetVersion);

        /// <summary>
        /// Notices about values that could not be carried over are added to warnings.
        /// </summary>
        void ConvertData(FeatureData data, int targetVersion, List<string> warnings);
    }
}
