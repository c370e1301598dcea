using System;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;

namespace FeatureDtlLock
{
    /// <summary>
    /// Initializer of the DTL lock view model. The device properties hold no DTL lock values, so
    /// only the model is checked; its defaults stay.
    /// </summary>
    internal static class DtlLockInitializer
    {
        internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            if (!(model is DtlLockViewModelData))
            {
                throw new InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }
        }
    }
}
