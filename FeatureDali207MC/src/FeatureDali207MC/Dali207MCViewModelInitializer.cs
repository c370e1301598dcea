using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureDali207MC
{
    /// <summary>
    /// ViewModel initializer for Dali207MC
    /// </summary>
    public static class Dali207MCViewModelInitializer
    {
        /// <summary>
        /// Initialize model with properties.
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="model">View model</param>
        public static void Init(IDeviceProperties properties, FeatureViewModel model)
        {
            // Verify model
            if (model == null)
            {
                // The null check must come first. A null model fails the type test below, and
                // building that message reads model.FeatureId, which would throw
                // NullReferenceException instead.
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            // Once this check passes, the cast to Dali207MCViewModelData below cannot give null.
            // The properties cast can still give null if they do not implement
            // IPropertiesDali207MC.
            if (!(model is Dali207MCViewModelData))
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            }

            // Init
            InitManualInput(properties as IPropertiesDali207MC, model as Dali207MCViewModelData);
        }

        /// <summary>
        /// Initialize manual input model with properties.
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="model">Manual input model</param>
        private static void InitManualInput(IPropertiesDali207MC properties, Dali207MCViewModelData model)
        {

        }
    }
}
