/*
 * Checks a wired mode view model in place. It throws ArgumentException for another type or null,
 * and warns when the first group's daylight offset is not zero.
 */
using System;
using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;

/// <summary>
/// Class providing validation for ActiLumeWiredModeViewModelData.
/// </summary>
internal static class ActiLumeWiredModeValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeWiredModeViewModelData value))
        {
            throw new ArgumentException(string.Format(
                FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                "ActiLumeWiredModeViewModel"));
        }

        // Only Parameters[0] is inspected, so the list must not be empty; offsets in later groups
        // are never checked.
        if (value.GroupData.Parameters[0].
            DaylightOffset.Value != 0)
        {
            value.GroupData.Parameters[0].
                DaylightOffset.Status = ParameterStatus.Warning;
            value.GroupData.Parameters[0].
                DaylightOffset.StatusMessage = Strings.DaylightOffsetNotZero;
        }
    }

    internal static void ValidateModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
