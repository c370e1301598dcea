/*
 * Checks that a view-model is ComBoxViewModelData and throws ArgumentException if it is not. When
 * the model is already valid, it marks Switching invalid if its value is not a key of the allowed
 * switching options.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureComBox
{
    public static class ComBoxModelValidator
    {
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            var model = viewModel as ComBoxViewModelData;
            if ((model == null))
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                    ResourceStrings.mn(23473)));
            }

            if ((model.IsValid))
            {
                if ((!ComBoxViewModelDefaults.SwitchingOptions.ContainsKey(model.Switching.Value)))
                {
                    model.Switching.Status = ParameterStatus.Invalid;
                    model.Switching.StatusMessage = Strings.IvComBoxSwitchingOutOfAllowedRange;
                }
            }
        }

        /// <summary>
        /// Delegates to ValidateModel, so both entry points apply the same check.
        /// </summary>
        internal static void ValidateViewModel(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }
    }
}
