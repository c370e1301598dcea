using FeatureGenerics.ViewModel;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Moves a feature's settings between its view model and the FeatureData of a saved file.
    /// </summary>
    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();

        FeatureData GetFeatureData(bool allowSaving);

        /// <summary>
        /// Returns a new model holding the loaded values, or null when the data cannot be loaded.
        /// </summary>
        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
    }
}
