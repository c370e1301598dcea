/*
 * Validates the channel settings of a LanralinDualChannelViewModelData. ValidateActiveChannelCount
 * only flags problems: it puts a warning on Currents when the active channel count is out of
 * range, then checks the channel sum. ValidateChannelSum corrects values instead: it resets an
 * out-of-range count and out-of-range channel values, then marks Currents valid. Both take a
 * FeatureViewModel and throw ArgumentException when it is null or is not this feature's view
 * model.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Globalization;
using FeatureGenerics;
using FeatureLanralinDualChannel;

/// <summary>
/// Provides viewmodel validation functions for LanralinDualChannel
/// </summary>
internal static class LanralinChannelValidator
{
    /// <summary>
    /// Validate number of active channels value
    /// </summary>
    /// <param name="viewModel">Viewmodel linked to UI</param>
    internal static void ValidateActiveChannelCount(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        LanralinDualChannelViewModelData currentModel = viewModel as LanralinDualChannelViewModelData;
        if (currentModel == null)
        {
            throw new ArgumentException(String.Format(
                                                       CultureInfo.CurrentCulture,
                                                       FeatureGenericStrings.Validator_IncorrectModelProvided,
                                                       StringTable.lj(11982)));
        }

        // The count must lie from 1 up to whichever is lower, MaxNumberOfChannels or the number of
        // channel parameters. For example, with a maximum of 2 and 2 parameters, a count of 3
        // fails.
        if (currentModel.NumberOfActiveChannels.Value < 1
            || currentModel.NumberOfActiveChannels.Value > currentModel.MaxNumberOfChannels
            || currentModel.NumberOfActiveChannels.Value > currentModel.Currents.Parameters.Count)
        {
            currentModel.Currents.StatusMessage = Strings.ResourceStringFirst;
            currentModel.Currents.Status = ParameterStatus.Warning;
        }

        // Runs even after the warning above, but ValidateSettingsValue returns at once when
        // Currents.IsValid is false.
        ValidateSettingsValue(currentModel);
    }

    /// <summary>
    /// Validate current settings value
    /// </summary>
    /// <param name="viewModel">Viewmodel linked to UI</param>
    internal static void ValidateChannelSum(FeatureViewModel viewModel)
    {
        FeatureViewModel featureViewModel = viewModel;
        if (featureViewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        LanralinDualChannelViewModelData currentModel = featureViewModel as LanralinDualChannelViewModelData;
        if (currentModel == null)
        {
            throw new ArgumentException(string.Format(
                                                       CultureInfo.CurrentCulture,
                                                       FeatureGenericStrings.Validator_IncorrectModelProvided,
                                                       StringTable.lj(11818)));
        }

        // Uses the same range test as ValidateActiveChannelCount. Here the count is replaced with
        // MaxNumberOfChannels rather than flagged.
        if (currentModel.NumberOfActiveChannels.Value < 1
            || currentModel.NumberOfActiveChannels.Value > currentModel.MaxNumberOfChannels
            || currentModel.NumberOfActiveChannels.Value > currentModel.Currents.Parameters.Count)
        {
            currentModel.NumberOfActiveChannels.Value = currentModel.MaxNumberOfChannels;
            currentModel.NumberOfActiveChannels.Status = ParameterStatus.Valid;
            currentModel.NumberOfActiveChannels.StatusMessage = string.Empty;
        }

        // Only the first NumberOfActiveChannels channels count. For example, with 2 active
        // channels set to 3 and 5 the sum is 8, so a SumMaxValue of 6 makes every active channel
        // reset to its Min.
        int settingsSum = 0;
        for (int i = 0; i < currentModel.NumberOfActiveChannels.Value; i++)
        {
            settingsSum += currentModel.Currents.Parameters[i].Channel.Value;
        }

        if (settingsSum > currentModel.SumMaxValue || settingsSum < currentModel.SumMinValue)
        {
            for (int i = 0; i < currentModel.NumberOfActiveChannels.Value; ++i)
            {
                currentModel.Currents.Parameters[i].Channel.Value = currentModel.Currents.Parameters[i].Channel.Min;
                currentModel.Currents.Parameters[i].Channel.Status = ParameterStatus.Valid;
                currentModel.Currents.Parameters[i].Channel.StatusMessage = string.Empty;
            }
        }

        // Runs whether or not anything was reset, so Currents always leaves this method marked
        // valid.
        currentModel.Currents.StatusMessage = string.Empty;
        currentModel.Currents.Status = ParameterStatus.Valid;
    }

    /// <summary>
    /// Validate current settings value
    /// </summary>
    /// <param name="viewModel">Viewmodel linked to UI</param>
    private static void ValidateSettingsValue(LanralinDualChannelViewModelData viewModel)
    {
        // Leaves any existing Currents warning in place and skips the sum check.
        if (!viewModel.Currents.IsValid)
        {
            return;
        }

        int validatorMaximumValuesSum = 0;
        for (int i = 0; i < viewModel.NumberOfActiveChannels.Value; i++)
        {
            validatorMaximumValuesSum += viewModel.Currents.Parameters[i].Channel.Value;
        }

        bool invalid = false;
        string message = string.Empty;
        if (validatorMaximumValuesSum > viewModel.SumMaxValue)
        {
            invalid = true;
            message = Strings.ResourceStringSecond;
        }

        // Checked after the maximum, so if both tests pass, this message replaces the one set
        // above.
        if (validatorMaximumValuesSum < viewModel.SumMinValue)
        {
            invalid = true;
            message = Strings.ResourceStringThird;
        }

        if (invalid)
        {
            // Marks every channel parameter, including channels beyond the active count, not only
            // those that were summed.
            foreach (LanralinChannel channel in viewModel.Currents.Parameters)
            {
                channel.StatusMessage = message;
                channel.Status = ParameterStatus.Warning;
            }

            viewModel.Currents.StatusMessage = message;
            viewModel.Currents.Status = ParameterStatus.Warning;
        }
    }
}
