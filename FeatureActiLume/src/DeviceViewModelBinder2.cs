using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

/// <summary>
/// Applies the information of a <see cref="NetworkNode"/> to the wired ActiLume general view model.
/// </summary>
internal static class DeviceViewModelBinder2
{
    #region Internal Methods

    /// <summary>
    /// Updates the data on the <see cref="FeatureViewModel"/> based on the information in this
    /// <see cref="NetworkNode"/>.
    /// </summary>
    /// <param name="networkNode">The node whose information is applied.</param>
    /// <exception cref="ArgumentException"><paramref name="model"/> is null.</exception>
    /// <exception cref="InvalidCastException"><paramref name="model"/> is not of the expected type.</exception>
    internal static void BindDeviceNode(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
    {
        // A null model is rejected with ArgumentException rather than ArgumentNullException, so
        // callers catching the latter will not see it.
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        ActiLumeWiredGeneralViewModelData castedModel = model as ActiLumeWiredGeneralViewModelData;

        // Any view model other than the wired general type is rejected here, before any node data
        // is read.
        if (castedModel is null)
        {
            throw new InvalidCastException(StringTable.aro(27896));
        }

        BindDeviceNode(castedModel, networkNode);
    }

    #endregion Internal Methods

    #region Private Methods

    /// <summary>
    /// Updates the data on the <see cref="ActiLumeWiredGeneralViewModelData"/> based on the information in this
    /// <see cref="NetworkNode"/>.
    /// </summary>
    private static void BindDeviceNode(ActiLumeWiredGeneralViewModelData model, NetworkNode networkNode)
    {
        // Nodes that are not device nodes carry no version, so the model is left unchanged instead
        // of being given defaults.
        DeviceNode deviceNode = networkNode as DeviceNode;
        if (deviceNode == null)
        {
            return;
        }

        // Defaults depend on both the node name and the device version, so a renamed or updated
        // node can receive different defaults.
        model.ApplyDeviceDefaults(WiredDefaultsSelector.SelectWiredDefaults(networkNode.Name, deviceNode.Version));
    }

    #endregion Private Methods
}
