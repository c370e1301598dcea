using System;
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

/// <summary>
/// Applies the device specific defaults to the wired mode view model.
/// </summary>
internal static class ActiLumeWiredDefaultsInitializer
{
    /// <summary>
    /// Applies the defaults of the given network node to the view model.
    /// </summary>
    /// <param name="properties">The device properties.</param>
    /// <param name="model">The view model that receives the defaults.</param>
    /// <param name="networkNode">The network node the view model belongs to.</param>
    internal static void InitializeDefaults(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        // A null model is reported as ArgumentException, while a model of the wrong type is
        // reported separately below as InvalidCastException.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        ActiLumeWiredModeViewModelData wiredModel = model as ActiLumeWiredModeViewModelData;
        if (wiredModel == null)
        {
            throw new InvalidCastException();
        }

        InitializeDefaults(wiredModel, networkNode);
    }

    /// <summary>
    /// Applies the defaults of the given device node to the wired mode view model.
    /// </summary>
    /// <param name="model">The wired mode view model.</param>
    /// <param name="networkNode">The network node the view model belongs to.</param>
    private static void InitializeDefaults(ActiLumeWiredModeViewModelData model, NetworkNode networkNode)
    {
        // Only device nodes carry a version; any other node type leaves the model's defaults
        // unchanged.
        DeviceNode deviceNode = networkNode as DeviceNode;
        if (deviceNode == null)
        {
            return;
        }

        // Applies defaults looked up by the network node's name and the device version, then
        // stores the set looked up by the device node's name as DeviceRealDefaults; both names
        // come from the same object here.
        model.ApplyDeviceDefaults(ActiLumeWiredModeDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version));
        model.DeviceRealDefaults = ActiLumeWiredModeDefaultsFactory.GetDefaults(deviceNode.Name, deviceNode.Version);
    }
}
