using Utility;

namespace MultiOne.Forms.FeaturesForm
{
    /// <summary>
    /// A diagnostics feature that the diagnostics screen shows as a main page, with the order in
    /// which that page lists its values.
    /// </summary>
    internal class MainDiagnosticsFeature
    {
        internal MainDiagnosticsFeature(IFeatures feature, bool displayOrderedByName, bool displayOrderedByType)
        {
            Feature = feature;
            DisplayOrderedByName = displayOrderedByName;
            DisplayOrderedByType = displayOrderedByType;
        }

        internal IFeatures Feature { get; }

        /// <summary>
        /// The page's values are sorted by their display name.
        /// </summary>
        internal bool DisplayOrderedByName { get; }

        /// <summary>
        /// The page lists all time values, then all single values, then all bit values.
        /// </summary>
        internal bool DisplayOrderedByType { get; }
    }
}
