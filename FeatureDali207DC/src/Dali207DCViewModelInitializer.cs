/*
 * Checks that a generic feature view model is present and is a Dali207DCViewModelData. It then
 * passes that model, together with the device properties, to the DALI 207 setup step.
 */
using System;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using DeviceLayerInterface.FeatureProperties;

namespace FeatureDali207DC
{
    public static class Dali207DCViewModelInitializer
    {
        /// <summary>
        /// Initializing the Dali207DC ViewModel.
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="model"></param>
        public static void Init(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            // The as cast turns a model of the wrong type into null. That lets it be reported as
            // an InvalidCastException naming the feature id.
            var vm = model as Dali207DCViewModelData;
            if (vm == null)
            {
                throw new InvalidCastException(string.Format(FeatureGenericStrings.
                    Validator_ViewModelTypeIncorrect, model.FeatureId));
            }

            // Properties are also cast with as, so a null argument, or one that does not implement
            // IPropertiesDali207DC, arrives as null rather than raising an error.
            InitializeModel(properties as IPropertiesDali207DC, vm);
        }

        private static void InitializeModel(IPropertiesDali207DC properties, Dali207DCViewModelData model)
        {
        }
    }
}
