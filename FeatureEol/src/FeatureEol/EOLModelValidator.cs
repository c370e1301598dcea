using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureEol
{
    /// <summary>
    /// The end-of-life view model's validate and correct delegates. Range and clipping
    /// are done by the generic validator; ValidateModel marks a value that is not a multiple of the step
    /// size, the same value the script refuses to write.
    /// </summary>
    internal static class EOLModelValidator
    {
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            EOLViewModelData model = CheckModel(viewModel);

            if (model.IsValid && model.EOLValue.Value % model.StepSize != 0)
            {
                model.EOLValue.Status = ParameterStatus.Invalid;
                model.EOLValue.StatusMessage = string.Format(Strings.LocalizedText2, model.StepSize);
            }
        }

        /// <summary>
        /// Correcting only re-runs the checks; the value itself is left as it is.
        /// </summary>
        internal static void CorrectModel(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }

        private static EOLViewModelData CheckModel(FeatureViewModel viewModel)
        {
            if (viewModel == null)
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

            EOLViewModelData model = viewModel as EOLViewModelData;
            if (model == null)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(EOLViewModelData)));

            return model;
        }
    }
}
