/*
 * Checks a mode view model in place. It throws ArgumentException when the model is another type or
 * null, and otherwise marks parameters with a warning status and message. It never clears a status
 * that was set earlier.
 */
using System;
using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;

internal static class ActiLumeModeValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeModeViewModelData value))
        {
            throw new ArgumentException(string.Format(
                FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                "ActiLumeModeViewModel"));
        }

        // Both bounds are exclusive, so a value equal to either one raises no warning.
        if (value.ProlongTimer.Value > ConstantTable.arr(10) &&
            value.ProlongTimer.Value < ConstantTable.arr(20))
        {
            value.ProlongTimer.Status = ParameterStatus.Warning;
            value.ProlongTimer.StatusMessage = Strings.OverMaxValue;
        }

        // Only the first group's offset is read, so Parameters needs at least one entry.
        if (value.GroupData.Parameters[0].DaylightOffset.Value != 0)
        {
            value.GroupData.Parameters[0].DaylightOffset.Status = 
                ParameterStatus.Warning;
            value.GroupData.Parameters[0].DaylightOffset.StatusMessage = 
                Strings.DaylightOffsetNotZero;
        }
    }

    internal static void ValidateModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
