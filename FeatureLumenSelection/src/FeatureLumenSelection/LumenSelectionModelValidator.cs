/*
 * Runs two step-size checks on LumenSelectionViewModelData. Both act only when the model is valid
 * and StepSize is above 1, and both test whether the level's offset from Min is a whole number of
 * steps. ValidateLumenLevel only marks a misaligned level with a warning. CopyWithRoundedLevel
 * snaps it to the nearest step on a clone, validates the clone and copies it back into the model.
 * Both throw ArgumentException when given any other view model type.
 */
using System;
using System.Linq;
using Utility;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureLumenSelection
{
    ///<summary>
    /// <c>LumenSelectionModelValidator</c> validates the model with custom logic.
    /// </summary>
    public static class LumenSelectionModelValidator
    {
        /// <summary>
        /// Static method to validate the model
        /// </summary>
        /// <param name="viewModel"></param>
        internal static void ValidateLumenLevel(FeatureViewModel viewModel)
        {
            LumenSelectionViewModelData model = viewModel as LumenSelectionViewModelData;
            // The as-cast yields null both for a null argument and for a different view model
            // type, so either case throws below.
            if (model == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(LumenSelectionViewModelData)));
                
            }

            if (model.IsValid)
            {
                // A StepSize of 0 or 1 allows every integer level, and skipping it keeps the
                // modulo from dividing by zero.
                if (model.StepSize > 1)
                {
                    // Example: Min 100, StepSize 50, Value 275 gives (275-100)%50 = 25, so a
                    // warning is set; the value itself stays 275.
                    if ((model.LumenLevel.Value - model.LumenLevel.Min) % model.StepSize != 0)
                    {
                        model.LumenLevel.Status = ParameterStatus.Warning;
                        model.LumenLevel.StatusMessage = string.Format(Strings.LocalizedText, model.StepSize);
                    }
                }
            }
        }

        /// <summary>
        /// Rounds the lumen level to the nearest multiple of the step size
        /// </summary>
        /// <param name="viewModel"></param>
        internal static void CopyWithRoundedLevel(FeatureViewModel viewModel)
        {
            LumenSelectionViewModelData model = viewModel as LumenSelectionViewModelData;
            if (model == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(LumenSelectionViewModelData)));

            }

            if (model.IsValid)
            {
                if (model.StepSize > 1)
                {
                    if ((model.LumenLevel.Value - model.LumenLevel.Min) % model.StepSize != 0)
                    {
                        // A level sitting at Max is kept even when it is off the step grid, since
                        // rounding it could give a value above Max.
                        if (model.LumenLevel.Value != model.LumenLevel.Max)
                        {
                            // The rounded value goes onto a clone, is validated there and only
                            // then copied into the model.
                            LumenSelectionViewModelData tempData = (LumenSelectionViewModelData)model.Clone();
                            // Math.Round uses round-half-to-even. Example: Min 100, StepSize 50,
                            // Value 275 gives 175/50 = 3.5, which rounds to 4, so 4*50+100 = 300.
                            // Value 225 gives 2.5, which rounds to 2, so 200.
                            tempData.LumenLevel.Value = (int)Math.Round((double)(model.LumenLevel.Value - model.LumenLevel.Min) / model.StepSize)*model.StepSize + model.LumenLevel.Min;
                            tempData.LumenLevel.Validate();
                            model.Copy(tempData);
                        }
                    }
                }
            }
        }
    }
}
