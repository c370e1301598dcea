/*
 * Checks a general ActiLume view model in place. A wrong model type throws, and a mode that is
 * missing from a non-empty list of available modes gets a warning status and message rather than
 * an error.
 */
using System;
using System.Linq;
using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;

internal static class ActiLumeGarraNixeneralValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeGarraNixeneralViewModelData value))
        {
            throw new ArgumentException(string.Format(
                FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                "ActiLumeGarraNixeneralViewModel"));
        }

        // An empty AvailableModes list turns this check off, so any mode passes.
        if (value.AvailableModes.Any() &&
            !(value.AvailableModes.Contains(value.Mode.Value)))
        {
            value.Mode.Status = ParameterStatus.Warning;
            value.Mode.StatusMessage =
                Strings.ParameterValueNotCurrentlyAccepted;
        }
    }

    internal static void ValidateModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
