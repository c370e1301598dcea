using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor;
using FeatureFenraraIndoor.Outdoor;

/// <summary>
/// Calculation only functionality for the FENRARA Outdoor view model data.
/// </summary>
internal static class ScheduleRules
{

    #region Internal Methods

    /// <summary>
    /// Validates the schedule of the specified view model data.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <exception cref="ArgumentException">The passed view model is not the right type.</exception>
    internal static void ValidateSchedule(FeatureViewModel viewModel)
    {
        // Only FENRARAOutdoorViewModelData carries Schedule and MinValueDistance; any other type is
        // rejected.
        if (!(viewModel is FENRARAOutdoorViewModelData model))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(FENRARAOutdoorViewModelData)));

        // An already invalid model keeps its existing statuses and is not checked further.
        if (!model.IsValid)
            return;

        // Start above stop is reported before the gap check, so this message takes precedence.
        if (model.Schedule.TempStartDim.Value > model.Schedule.TempStopDim.Value)
        {
            model.Schedule.TempStartDim.Status = ParameterStatus.Warning;
            model.Schedule.TempStopDim.Status = ParameterStatus.Warning;
            model.Schedule.TempStartDim.StatusMessage = Strings.LocalizedText28;
            model.Schedule.TempStopDim.StatusMessage = model.Schedule.TempStartDim.StatusMessage;
            model.Schedule.Status = ParameterStatus.Warning;
            model.Schedule.StatusMessage = model.Schedule.TempStopDim.StatusMessage;
            return;
        }

        // Example: start 10, stop 12, MinValueDistance 5 gives a gap of 2, which is below 5 and
        // raises a warning.
        if ((model.Schedule.TempStopDim.Value - model.Schedule.TempStartDim.Value) < model.MinValueDistance)
        {
            model.Schedule.TempStartDim.Status = ParameterStatus.Warning;
            model.Schedule.TempStopDim.Status = ParameterStatus.Warning;
            model.Schedule.TempStartDim.StatusMessage = string.Format(Strings.LocalizedText29, model.MinValueDistance);
            model.Schedule.TempStopDim.StatusMessage = model.Schedule.TempStartDim.StatusMessage;
            model.Schedule.Status = ParameterStatus.Warning;
            model.Schedule.StatusMessage = model.Schedule.TempStartDim.StatusMessage;
            return;
        }

        // if everything is good, set all warnings to OK
        model.Schedule.Status = ParameterStatus.Valid;
        // Only the schedule status is reset here; the start and stop statuses keep whatever was
        // set before.
        model.Schedule.StatusMessage = string.Empty;
    }

    /// <summary>
    /// Initializes and corrects the specified view model data.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <exception cref="ArgumentException">The passed view model is not the right type.</exception>
    internal static void CorrectSchedule(FeatureViewModel viewModel)
    {
        if (!(viewModel is FENRARAOutdoorViewModelData model))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(FENRARAOutdoorViewModelData)));

        // Corrections are made on a clone and copied back once, so partial states are never
        // published on the model.
        FENRARAOutdoorViewModelData preVal = (FENRARAOutdoorViewModelData)model.Clone();

        // clip init values
        preVal.SelectedResistance.Clip();

        // init resistance values
        preVal.InitSelectedResistance();

        // clip all values
        preVal.Schedule.Clip();

        // Example: start 10, stop 12, distance 5 gives pause 3, the amount the gap falls short.
        int pause = preVal.Schedule.TempStartDim.Value - preVal.Schedule.TempStopDim.Value + preVal.MinValueDistance;

        // A pause of zero or less means the gap is already wide enough.
        if (pause > 0)
        {
            // Start is lowered when that keeps it at or above its minimum; otherwise stop is
            // raised instead.
            int oldStart = preVal.Schedule.TempStartDim.Value;
            int oldStop = preVal.Schedule.TempStopDim.Value;
            if (preVal.Schedule.TempStartDim.Value - pause < preVal.Schedule.TempStartDim.Min)
                preVal.Schedule.TempStopDim.Value += pause;
            else
                preVal.Schedule.TempStartDim.Value -= pause;
            preVal.Schedule.Clip();

            // use this method recursively, until the values are really okay or can no longer change
            if (preVal.Schedule.TempStartDim.Value != oldStart || preVal.Schedule.TempStopDim.Value != oldStop)
                CorrectSchedule(preVal);
        }

        // set standard statuses
        preVal.Schedule.Status = ParameterStatus.Valid;
        // After correction the gap holds, so the schedule status is reset to OK.
        preVal.Schedule.StatusMessage = string.Empty;

        // copy back all values to origin
        model.Copy(preVal);
    }
    #endregion

}
