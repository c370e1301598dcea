using System;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureLumiStep;
using NetworkLayout;

internal static class ViewModelInitializer
{
    /// <summary>
    /// Rejects a null or wrongly typed model. The defaults are chosen by the read node's name;
    /// without a read node the model is left unchanged.
    /// </summary>
    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model, NetworkNode readNode)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        LumiStepViewModelData lumiStepViewModelData = model as LumiStepViewModelData;

        if (lumiStepViewModelData == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        if (readNode == null)
        {
            return;
        }

        lumiStepViewModelData.DeviceDefaults = LumiStepDefaultsFactory.GetStepDefaults(readNode.Name);
    }
}
