using DeviceLayerInterface.FeatureProperties;
using FeatureClo;

/// <summary>
/// The generic feature properties step of <see cref="ViewModelInitializer"/>.
/// </summary>
internal static partial class ViewModelInitializer
{
    // No file holds this step's body, and IPropertiesClo gives no feature properties beyond the
    // two Populate applies, so the call applies nothing.
    static partial void PopulateIPropertiesFeature(IPropertiesClo properties, CLOViewModelData model);
}
