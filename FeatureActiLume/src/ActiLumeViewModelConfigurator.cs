/*
 * Fills an ActiLume general view model with defaults for the network node it belongs to. The
 * public entry rejects a null model and any model that is not ActiLumeGeneralViewModelData. The
 * private overload then looks defaults up by the node's name and version and applies them.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using DeviceLayerInterface;
using Utility;
using FeatureActiLume.ViewModel;

internal static class ActiLumeViewModelConfigurator
{
    internal static void Configure(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        // A null model raises ArgumentException here, before the type test below.
        if (model == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        if (model is ActiLumeGeneralViewModelData tmp)
            Configure(tmp, networkNode);
        else
            throw new InvalidCastException("Cast to LedGeneralViewModelData failed");
    }

    private static void Configure(ActiLumeGeneralViewModelData model, NetworkNode networkNode)
    {
        // A node that is not a DeviceNode leaves the model unchanged.
        if (!(networkNode is DeviceNode deviceNode))
            return;

        model.ApplyDeviceDefaults(ActiLumeGeneralDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version));
    }
}
