using System;
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

/// <summary>
///     Helper class with ActiLume specific communication functions
/// </summary>
internal static class ViewModelNodeBinder
{
    /// <summary>
    ///     Applies the settings to the view model data.
    /// </summary>
    /// <param name="properties">The properties.</param>
    /// <param name="model">The model.</param>
    /// <param name="networkNode">The network node.</param>
    /// <exception cref="ArgumentException">model</exception>
    /// <exception cref="InvalidCastException">model</exception>
    internal static void ApplyToViewModel(IDeviceProperties properties, FeatureViewModel model,
        NetworkNode networkNode)
    {
        // A null model gives ArgumentException, not ArgumentNullException, matching the documented
        // exception.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // Only the wireless mode view model is accepted; any other feature view model gets an
        // InvalidCastException.
        if (!(model is ActiLumeWirelessModeViewModelData wirelessModel))
        {
            throw new InvalidCastException(StringTable.aro(21108));
        }

        ApplySettingsToMainViewModelData(wirelessModel, networkNode);
    }

    /// <summary>
    ///     Applies the settings to the view model data.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="networkNode">The network node.</param>
    private static void ApplySettingsToMainViewModelData(ActiLumeWirelessModeViewModelData model,
        NetworkNode networkNode)
    {
        // Nodes that are not DeviceNode carry no version, so the model keeps its current values
        // and no defaults are applied.
        if (networkNode is DeviceNode node)
        {
            // apply the device specific wireless defaults
            model.ApplyDeviceDefaults(
                WirelessDefaultsSelector.SelectWirelessDefaults(networkNode.Name,
                    node.Version));
        }
    }
}
