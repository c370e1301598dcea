using System;

using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

internal static class DeviceViewModelBinder
{
    #region SceneUpdate
    /// <summary>
    /// Applies the device specific defaults to an ActiLume scene model
    /// </summary>
    /// <param name="properties">Device properties</param>
    /// <param name="model">Scene scene model</param>
    /// <param name="networkNode">Network details of the device for which scene is added</param>
    internal static void ApplyToSceneModel(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        // A null model is reported as ArgumentException, while a non-null model of the wrong type
        // is reported as InvalidCastException below.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        ActiLumeSceneViewModelData sceneModel = model as ActiLumeSceneViewModelData;

        if (sceneModel == null)
        {
            throw new InvalidCastException("Property can be updated only on Scene viewmodel");
        }

        ApplyToSceneModel(sceneModel, networkNode);
    }

    /// <summary>
    /// Defaults depend on the node name and device version, so nodes that are not DeviceNode are
    /// left unchanged with no error.
    /// </summary>
    private static void ApplyToSceneModel(ActiLumeSceneViewModelData model, NetworkNode networkNode)
    {
        DeviceNode device = networkNode as DeviceNode;
        if (device == null)
        {
            return;
        }

        model.ApplyDeviceDefaults(ActiLumeSceneDefaultsFactory.GetDefaults(networkNode.Name, device.Version));
    }
    #endregion
}
