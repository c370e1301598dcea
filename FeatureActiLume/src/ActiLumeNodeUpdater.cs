/*
 * Refreshes an ActiLume mode view model from a network node. The public overload rejects a null
 * model with ArgumentException and a model of another type with InvalidCastException. It then
 * passes on to the private overload, which applies defaults chosen by the node's name and version;
 * a node that is not a DeviceNode leaves the model unchanged.
 */
using System;

using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

internal static class ActiLumeNodeUpdater
{
    internal static void UpdateFromNode(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        if (model == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        if (!(model is ActiLumeModeViewModelData modeViewModel))
            throw new InvalidCastException("Cast from ViewModel to ActiLumeModeViewModelData was not possible.");

        UpdateFromNode(modeViewModel, networkNode);
    }

    private static void UpdateFromNode(ActiLumeModeViewModelData model, NetworkNode networkNode)
    {
        if (!(networkNode is DeviceNode deviceNode))
            return;

        model.InitializeFromDeviceDefaults(ActiLumeModeDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version));
    }
}
