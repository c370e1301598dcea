/*
 * Guards the multi-config-mode feature against a wrong view model. Both public methods throw an
 * ArgumentException for a null FeatureViewModel or one of another type, and only then read the
 * model's IsValid property.
 */
using System;
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using Utility;

namespace FeatureMultiConfigMode
{
    public static class MultiConfigModeModelValidator
    {
        /// <summary>
        /// Valides the provided model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <exception cref="System.ArgumentException">Thrown if the provided model does not match.</exception>
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            // The is check alone would reject null too, since is yields false for null. The
            // message is formatted with the ConfigurationMode key to name this feature.
            if (viewModel == null || !(viewModel is MultiConfigModeViewModelData))
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, FeatureSet.MultiConfigMode.ConfigurationMode));
            }
            var model = viewModel as MultiConfigModeViewModelData;
            var isValid = model.IsValid;
        }

        /// <summary>
        /// Applies the same type guard as ValidateModel, so callers get the same ArgumentException
        /// for a null or foreign view model.
        /// </summary>
        public static void CorrectModel(FeatureViewModel viewModel)
        {
            if (viewModel == null || !(viewModel is MultiConfigModeViewModelData))
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, FeatureSet.MultiConfigMode.ConfigurationMode));
            }
            var model = viewModel as MultiConfigModeViewModelData;
            var isValid = model.IsValid;
             
        }
    }
}
