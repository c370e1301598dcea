/*
 * Checks the fast fade time and dimming curve parameters of a Dali207MCViewModelData and marks
 * each out-of-range one with a Warning status. Both public methods first require that exact model
 * type. CorrectModel only repeats that type check and then runs the same marking as ValidateModel.
 * Neither method ever resets a status back from Warning.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureDali207MC
{
    public static class Dali207MCModelValidator
    {
        /// <summary>
        /// Only marks parameters by setting Status to Warning and clearing StatusMessage; no Value is
        /// ever changed.
        /// </summary>
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            // The as-cast gives null both for a null argument and for any other FeatureViewModel
            // subtype, so both cases raise ArgumentException.
            Dali207MCViewModelData model = viewModel as Dali207MCViewModelData;

            if (model == null)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "Dali207McModelValidator"));

            // A model already flagged invalid is left untouched, so none of its parameters get
            // marked Warning.
            if (!model.IsValid)
                return;

            // A fast fade value passes when it is at most 5 or exactly 255; for example, 6 is
            // marked Warning and 255 is not.
            if (model.FastFadeTime.Value > 5 && model.FastFadeTime.Value != 255)
            {
                model.FastFadeTime.Status = ParameterStatus.Warning;
                // The message is cleared, so the Warning carries no text of its own.
                model.FastFadeTime.StatusMessage = string.Empty;
            }
           
            // Of values below 2, only 0 passes: 1 is marked Warning, while 2 and above are not
            // checked at all.
            if (model.DimmingCurve.Value < 2)
            {
                if(model.DimmingCurve.Value != 0)
                {
                    model.DimmingCurve.Status = ParameterStatus.Warning;
                    model.DimmingCurve.StatusMessage = string.Empty;
                }
            }

            // The second and third sets repeat the same two rules for their own parameters.
            if (model.FastFadeTime2.Value > 5 && model.FastFadeTime2.Value != 255)
            {
                model.FastFadeTime2.Status = ParameterStatus.Warning;
                model.FastFadeTime2.StatusMessage = string.Empty;
            }
            if (model.DimmingCurve2.Value < 2)
            {
                if (model.DimmingCurve2.Value != 0)
                {
                    model.DimmingCurve2.Status = ParameterStatus.Warning;
                    model.DimmingCurve2.StatusMessage = string.Empty;
                }
            }

            if (model.FastFadeTime3.Value > 5 && model.FastFadeTime3.Value != 255)
            {
                model.FastFadeTime3.Status = ParameterStatus.Warning;
                model.FastFadeTime3.StatusMessage = string.Empty;
            }
            if (model.DimmingCurve3.Value < 2)
            {
                if (model.DimmingCurve3.Value != 0)
                {
                    model.DimmingCurve3.Status = ParameterStatus.Warning;
                    model.DimmingCurve3.StatusMessage = string.Empty;
                }
            }

            // The fourth set is checked only when FeatureVersion is 1; for any other version,
            // FastFadeTime4 and DimmingCurve4 keep their current status.
            if (model.FeatureVersion == 1)
            {
                if (model.FastFadeTime4.Value > 5 && model.FastFadeTime4.Value != 255)
                {
                    model.FastFadeTime4.Status = ParameterStatus.Warning;
                    model.FastFadeTime4.StatusMessage = string.Empty;
                }
                if (model.DimmingCurve4.Value < 2)
                {
                    if (model.DimmingCurve4.Value != 0)
                    {
                        model.DimmingCurve4.Status = ParameterStatus.Warning;
                        model.DimmingCurve4.StatusMessage = string.Empty;
                    }
                }
            }            
        }


        public static void CorrectModel(FeatureViewModel viewModel)
        {
            Dali207MCViewModelData model = viewModel as Dali207MCViewModelData;

            if (model == null)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "Dali207McModelValidator"));

            // The cast above has already succeeded, so ValidateModel's own type check passes, and
            // no Value is changed.
            ValidateModel(model);
        }
    }
}
