using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureZenmetix
{
    /// <summary>
    /// Checks that a view model is the Zenmetix type before it is validated or corrected; the
    /// parameters check their own ranges.
    /// </summary>
    public static class ZenmetixModelValidator
    {
        /// <summary>
        /// Validates the provided model.
        /// </summary>
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            if (!(viewModel is ZenmetixViewModelData))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "ZenmetixModelValidator"));
            }
        }

        /// <summary>
        /// Corrects the provided model: the same type check; nothing is changed.
        /// </summary>
        public static void CorrectModel(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }
    }
}
