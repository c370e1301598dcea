namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// The occupancy and daylight view model the plug-in hands out; screens cast to this type.
    /// </summary>
    public sealed class OccupancyDaylightViewModel : OccupancyDaylightViewModelData
    {
        public OccupancyDaylightViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }
    }
}
