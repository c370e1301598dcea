/*
 * Fills an ActiLume general feature view model with device-specific default parameter values. The
 * public entry point rejects a null model or a model of any other type. It then passes the model
 * to a private overload. That overload acts only on device nodes: it looks up defaults from the
 * node's name and version and writes them into the model.
 */
using System;

using CommLayerInterface;
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

/// <summary>
/// Initializes the ViewModel with the data model that one needs to connect to the device.
/// </summary>
internal static class ActiLumeViewModelBinder
{
    /// <summary>
    /// Initialize Checker
    /// </summary>
    /// <param name="properties"></param>
    /// <param name="model">model to initialize</param>
    /// <param name="networkNode"></param>
    internal static void ApplyToViewModel(
        IDeviceProperties properties,
        FeatureViewModel model,
        NetworkNode networkNode)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var activeLevelModel = model as ActiLumeGarraNixeneralViewModelData;
        if (activeLevelModel == null)
        {
            throw new InvalidCastException("Invalid Cast to ActiLumeGarraNixeneralViewModelData");
        }

        ActiLumeViewModelBinder.ApplyToViewModel(activeLevelModel, networkNode);
    }

    #region Device level Initialize function

    private static void ApplyToViewModel(
        ActiLumeGarraNixeneralViewModelData model,
        NetworkNode networkNode)
    {
        // Any other node type returns quietly, so the model keeps the defaults its constructor
        // set.
        if (networkNode is DeviceNode == false)
        {
            return;
        }

        var deviceNode = (DeviceNode)networkNode;

        // The node name and the device version together select the defaults, and
        // ApplyDeviceDefaults then overwrites all seven parameter values.
        model.ApplyDeviceDefaults(DeviceDefaultsResolver.ResolveDefaults(networkNode.Name, deviceNode.Version));
    }
    #endregion
}
