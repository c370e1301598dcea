namespace FeatureOwp
{
    /// <summary>
    /// The OWP view model the plug-in hands out; screens and the feature factory cast to this type.
    /// </summary>
    public sealed class OwpViewModel : OwpViewModelData
    {
        public OwpViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }
    }
}
