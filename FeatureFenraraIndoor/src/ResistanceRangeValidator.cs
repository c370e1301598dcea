/*
 * Checks the two coupled resistance parameters, start-dim and stop-dim, of an NTC on LED view
 * model. ValidateResistanceRanges only sets error statuses and never clears them.
 * CorrectResistanceRanges clears both statuses, moves the values to their limits and asks the
 * model to validate again, but only when HasChangedValuesThatAffectsCoupledViewModels finds a
 * violation. That helper tests the same conditions as the validator.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor;
using FeatureFenraraIndoor.NtcOnLedSet;
using System;

/// <summary>
///     Validation of the coupled resistance values of the NTC on LED setting.
/// </summary>
internal static class ResistanceRangeValidator
{
    /// <summary>
    /// Marks the resistance parameters with an error whenever they are out of
    /// their limits, not in the expected order or too close to each other.
    /// </summary>
    /// <param name="viewModel"></param>
    internal static void ValidateResistanceRanges(FeatureViewModel viewModel)
    {
        // The pattern test is false for null as well as for any other model type, so both cases
        // throw.
        if (!(viewModel is NtcOnLedSetViewModelData concreteViewModel))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(NtcOnLedSetViewModelData)));
        }

        // Checks each parameter against its own limits on its own; a later check can overwrite
        // this message.
        if (concreteViewModel.ResistanceStartDim.Value < concreteViewModel.ResistanceStartDim.Min ||
            concreteViewModel.ResistanceStartDim.Value > concreteViewModel.ResistanceStartDim.Max)
        {
            concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStartDim.StatusMessage =
                string.Format(Strings.LocalizedText33,
                concreteViewModel.ResistanceStartDim.Min,
                concreteViewModel.ResistanceStartDim.Max);
        }

        if (concreteViewModel.ResistanceStopDim.Value < concreteViewModel.ResistanceStopDim.Min ||
            concreteViewModel.ResistanceStopDim.Value > concreteViewModel.ResistanceStopDim.Max)
        {
            concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStopDim.StatusMessage =
                string.Format(Strings.LocalizedText35,
                concreteViewModel.ResistanceStopDim.Min,
                concreteViewModel.ResistanceStopDim.Max);
        }

        // Start must be strictly greater than stop. For example, start 50 and stop 50 marks both
        // as errors.
        if (concreteViewModel.ResistanceStartDim.Value <=
            concreteViewModel.ResistanceStopDim.Value)
        {
            concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Error;

            concreteViewModel.ResistanceStartDim.StatusMessage =
                Strings.LocalizedText32;
            concreteViewModel.ResistanceStopDim.StatusMessage =
                concreteViewModel.ResistanceStartDim.StatusMessage;

            // Returning early leaves the distance check below to run only when start is greater
            // than stop.
            return;
        }

        // Here start is greater than stop, so the absolute value equals start minus stop. For
        // example, start 100, stop 95 and a minimum distance of 10 give 5 < 10, which is an error.
        if (Math.Abs((concreteViewModel.ResistanceStopDim.Value - concreteViewModel.ResistanceStartDim.Value)) <
            concreteViewModel.MinValueDistance.Value)
        {
            concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStartDim.StatusMessage =
                string.Format(Strings.LocalizedText34, concreteViewModel.MinValueDistance.Value);
            concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Error;
            concreteViewModel.ResistanceStopDim.StatusMessage =
                concreteViewModel.ResistanceStartDim.StatusMessage;
        }
    }

    /// <summary>
    /// Resets the resistance values to their limits whenever the coupled values
    /// are not valid, clears the status of both parameters and validates again.
    /// </summary>
    /// <param name="viewModel"></param>
    internal static void CorrectResistanceRanges(FeatureViewModel viewModel)
    {
        // A null model or a model of the wrong type leaves this null, and the method throws.
        var concreteViewModel = viewModel as NtcOnLedSetViewModelData;
        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(NtcOnLedSetViewModelData)));
        }

        // If no coupled rule is broken, the method returns and the existing statuses and values
        // stay as they are.
        bool isModified = HasChangedValuesThatAffectsCoupledViewModels(concreteViewModel);

        if (!isModified)
        {
            return;
        }

        // clear status of the main params first       
        concreteViewModel.ResistanceStartDim.Status = ParameterStatus.Valid;
        // The statuses are cleared before the values are reset, so errors left by an earlier
        // validation do not survive the correction.
        concreteViewModel.ResistanceStartDim.StatusMessage = string.Empty;
        concreteViewModel.ResistanceStopDim.Status = ParameterStatus.Valid;
        concreteViewModel.ResistanceStopDim.StatusMessage = string.Empty;

        // Start goes to its maximum and stop to its minimum, which spreads the pair as far apart
        // as their limits allow.
        concreteViewModel.ResistanceStartDim.Value = concreteViewModel.ResistanceStartDim.Max;
        concreteViewModel.ResistanceStopDim.Value = concreteViewModel.ResistanceStopDim.Min;

        // Validation runs on the corrected values through the model's own Validate method.
        concreteViewModel.Validate();
    }

    /// <summary>
    /// Returns true when either value is out of its limits, when start is not above stop, or when
    /// the two are closer than MinValueDistance. These are the same conditions that
    /// ValidateResistanceRanges flags.
    /// </summary>
    private static bool HasChangedValuesThatAffectsCoupledViewModels(NtcOnLedSetViewModelData concreteViewModel)
    {
        // assign to local variable to avoid long query
        int startDim = concreteViewModel.ResistanceStartDim.Value;
        // Only the first comparison uses these locals; the rest read the properties directly.
        int startDimMin = concreteViewModel.ResistanceStartDim.Min;

        if (startDim < startDimMin ||
            concreteViewModel.ResistanceStartDim.Value >
            concreteViewModel.ResistanceStartDim.Max ||
            concreteViewModel.ResistanceStopDim.Value <
            concreteViewModel.ResistanceStopDim.Min ||
            concreteViewModel.ResistanceStopDim.Value >
            concreteViewModel.ResistanceStopDim.Max ||
            Math.Abs((concreteViewModel.ResistanceStopDim.Value - concreteViewModel.ResistanceStartDim.Value)) <
            concreteViewModel.MinValueDistance.Value ||
            concreteViewModel.ResistanceStartDim.Value <=
            concreteViewModel.ResistanceStopDim.Value)
        {
            return true;
        }

        return false;
    }
}
