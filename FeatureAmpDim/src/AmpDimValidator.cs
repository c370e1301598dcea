/*
 * Checks and repairs the AMP DIM view model's two cross-field rules: the start voltage must lie at
 * least MinvaluesDistance above the stop voltage, and the stop level must not exceed the start
 * level. Both entry points reject a null or wrongly typed model with an ArgumentException. If any
 * single parameter is already invalid, they only copy the combined parameter status onto the
 * Values group and return. ValidateAmpDimValues marks breaking fields as errors, while
 * AdjustAmpDimValues shifts one value of each pair so the rule holds.
 */
using System;
using System.Linq;

using FeatureAmpDim;

using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Provides methods to validate and adjust View models for the feature AMP DIM.
/// </summary>
internal static class AmpDimValidator
{
    /// <summary>
    /// Validates View model of type AmpDimViewModelData.
    /// </summary>
    /// <param name="viewModel">View model to validate.</param>
    internal static void ValidateAmpDimValues(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var ampDimViewModel = viewModel as AmpDimViewModelData;

        if (ampDimViewModel == null) 
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, AmpDimStrings.AmpDimTitle)); 
        }

        //// Report the pending errors of an invalid model.
        if (!ampDimViewModel.IsValid)
        {
            string err = null;
            // Every parameter is merged into one status, and err is filled by reference with the
            // message that goes with it.
            ampDimViewModel.Values.Status = ViewModelUtility.GetCombinedStatus(ampDimViewModel.Parameters.Values.ToList(), ref err);
            ampDimViewModel.Values.StatusMessage = err;
            // Leaving here skips the cross-field checks, whose comparisons are only meaningful
            // once each single value has passed its own check.
            return;
        }

        //// Start voltage must be at least the minimum distance above the stop voltage.
        if (ampDimViewModel.Values.StopVoltage.Value + ampDimViewModel.MinvaluesDistance > ampDimViewModel.Values.StartVoltage.Value)
        {
            ampDimViewModel.Values.StartVoltage.Status = ParameterStatus.Error;
            ampDimViewModel.Values.StopVoltage.Status = ParameterStatus.Error;
            ampDimViewModel.Values.StopVoltage.StatusMessage = AmpDimStrings.AmpStopVoltageMinValue;
            // Both voltage fields get the same message, so the user sees the rule on whichever
            // field they look at.
            ampDimViewModel.Values.StartVoltage.StatusMessage = ampDimViewModel.Values.StopVoltage.StatusMessage;
        }

        //// Stop level must not be greater than start level.
        if (ampDimViewModel.Values.StopLevel.Value > ampDimViewModel.Values.StartLevel.Value)
        {
            ampDimViewModel.Values.StopLevel.Status = ParameterStatus.Error;
            ampDimViewModel.Values.StartLevel.Status = ParameterStatus.Error;
            ampDimViewModel.Values.StopLevel.StatusMessage = AmpDimStrings.StopLevelLess;
            // As with the voltages, both level fields carry the same text.
            ampDimViewModel.Values.StartLevel.StatusMessage = ampDimViewModel.Values.StopLevel.StatusMessage;
        }

        // The group status and message are reset here. Field statuses set above stay on the
        // individual parameters.
        ampDimViewModel.Values.Status = ParameterStatus.Valid;
        ampDimViewModel.Values.StatusMessage = string.Empty;
    }

    /// <summary>
    /// Updates AmpDimViewModelData in real time.
    /// </summary>
    /// <param name="viewModel">View model to update</param>
    internal static void AdjustAmpDimValues(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var ampDimViewModelData = viewModel as AmpDimViewModelData;

        if (ampDimViewModelData == null) 
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, AmpDimStrings.AmpDimTitle)); 
        }

        //// Report the pending errors of an invalid model.
        if (!ampDimViewModelData.IsValid)
        {
            string err = null;
            ampDimViewModelData.Values.Status = ViewModelUtility.GetCombinedStatus(ampDimViewModelData.Parameters.Values.ToList(), ref err);
            ampDimViewModelData.Values.StatusMessage = err;
            return;
        }

        //// Keep the start voltage at least the minimum distance above the stop voltage.
        if (ampDimViewModelData.Values.StopVoltage.Value + ampDimViewModelData.MinvaluesDistance > ampDimViewModelData.Values.StartVoltage.Value)
        {
            // The shortfall is how far the start voltage is from the required gap. For example,
            // stop 10, distance 5 and start 12 give 10 + 5 - 12 = 3.
            int difference = (ampDimViewModelData.Values.StopVoltage.Value + ampDimViewModelData.MinvaluesDistance) - ampDimViewModelData.Values.StartVoltage.Value;

            // Lowering the stop voltage is preferred if it stays at or above its minimum. In the
            // example, 10 - 3 = 7 gives a gap of exactly 5 from start 12.
            if (ampDimViewModelData.Values.StopVoltage.Value - difference >= ampDimViewModelData.Values.StopVoltage.Min)
            {
                ampDimViewModelData.Values.StopVoltage.Value = ampDimViewModelData.Values.StopVoltage.Value - difference;
            }
            else
            {
                // When the stop voltage would fall below its minimum, the start voltage is raised
                // instead. In the example it becomes 15, again exactly 5 above stop 10.
                ampDimViewModelData.Values.StartVoltage.Value = ampDimViewModelData.Values.StartVoltage.Value + difference;
            }

            // Both fields are marked valid after the shift, so error flags left from an earlier
            // validation are cleared.
            ampDimViewModelData.Values.StopVoltage.Status = ParameterStatus.Valid;
            ampDimViewModelData.Values.StartVoltage.Status = ParameterStatus.Valid;
        }

        //// Keep the stop level not greater than the start level.
        if (ampDimViewModelData.Values.StopLevel.Value > ampDimViewModelData.Values.StartLevel.Value)
        {
            int levelDiff = ampDimViewModelData.Values.StopLevel.Value - ampDimViewModelData.Values.StartLevel.Value;

            // Because stop minus levelDiff equals the start level, this test checks whether start
            // is at or above StopLevel.Min. For example, with start 4 and stop 6 the difference is
            // 2 and stop becomes 4.
            if (ampDimViewModelData.Values.StopLevel.Value - levelDiff >= ampDimViewModelData.Values.StopLevel.Min)
            {
                ampDimViewModelData.Values.StopLevel.Value = ampDimViewModelData.Values.StopLevel.Value - levelDiff; 
            }
            else
            {
                // If the start level is below the stop minimum, start is raised to the old stop
                // value instead. In the example, start becomes 6.
                ampDimViewModelData.Values.StartLevel.Value = ampDimViewModelData.Values.StartLevel.Value + levelDiff;
            }

            ampDimViewModelData.Values.StopLevel.Status = ParameterStatus.Valid;
            ampDimViewModelData.Values.StartLevel.Status = ParameterStatus.Valid;
        }

        // Reaching this point means both rules hold, so the group is reported as valid with no
        // message.
        ampDimViewModelData.Values.Status = ParameterStatus.Valid;
        ampDimViewModelData.Values.StatusMessage = string.Empty;
    }
}
