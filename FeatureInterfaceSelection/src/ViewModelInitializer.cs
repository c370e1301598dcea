using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;

internal static class ViewModelInitializer
{
    /// <summary>
    /// Sets which interfaces the device offers from its properties. Rejects a null or wrongly typed
    /// model; properties without interface selection data leave the model unchanged.
    /// </summary>
    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        InterfaceSelectionViewModelData viewModelData = model as InterfaceSelectionViewModelData;

        if (viewModelData == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        IPropertiesInterfaceSelection interfaceProperties = properties as IPropertiesInterfaceSelection;
        if (interfaceProperties == null)
        {
            return;
        }

        // The 1-10V interface is the one whose feature is MinDimLevelOneToTenVolt.
        viewModelData.HasAmpDim = interfaceProperties.SupportsAmpDim;
        viewModelData.Has1To10V = interfaceProperties.SupportsMinDimLevel;
        viewModelData.HasLineSwitch = interfaceProperties.SupportsLineSwitch;
    }
}
