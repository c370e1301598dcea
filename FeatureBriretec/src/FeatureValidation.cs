/*
 * Checks BRIRETEC screen data before a write and after a read, rejecting null or any other view
 * model type with ArgumentException. Only feature version 1 gets further checks: the write path
 * flags BriretecValue with a warning, and the read path recomputes PwmWidth and marks the value
 * valid.
 */
using System;
using FeatureBriretec;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Validates the BRIRETEC settings screen: ValidateFeatureViewModel before a write to the device,
/// ValidateFeatureModel after a read; anything but BriretecViewModelData is rejected.
/// </summary>
internal static class FeatureValidation
{
    private const Int32 FIXED_PWM_PERIOD = 4000;

    internal static void ValidateFeatureViewModel(FeatureViewModel viewModel)
    {
        // Null is checked first, so the GetType call in the last branch is only reached with a
        // non-null object.
        if (viewModel is null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        else if (viewModel is BriretecViewModelData briretecViewModel)
        {
            ValidateWriteStatus(briretecViewModel);
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, viewModel.GetType()));
        }
    }

    internal static void ValidateFeatureModel(FeatureViewModel viewModel)
    {
        if (viewModel is null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        else if (viewModel is BriretecViewModelData briretecViewModel)
        {
            ValidateReadStatus(briretecViewModel);
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, viewModel.GetType()));
        }
    }

    private static void ValidateWriteStatus(BriretecViewModelData viewModel)
    {
        // Other feature versions pass with no status change.
        if (viewModel.FeatureVersion == 1)
        {
            if (viewModel.PwmPeriod != FIXED_PWM_PERIOD)
            {
                // Status is never set back to Valid here, so a warning set earlier stays in place
                // even when both checks pass.
                viewModel.BriretecValue.Status = ParameterStatus.Warning;
                viewModel.BriretecValue.StatusMessage = Strings.BriretecValueEqualToPwmPeriod;
            }

            // Both checks set the same warning and message, so one mismatch or two gives the same
            // result.
            if (viewModel.PwmWidth != BriretecUtility.CalculatePwmWidthValue(viewModel))
            {
                viewModel.BriretecValue.Status = ParameterStatus.Warning;
                viewModel.BriretecValue.StatusMessage = Strings.BriretecValueEqualToPwmPeriod;
            }
        }
    }

    private static void ValidateReadStatus(BriretecViewModelData viewModel)
    {
        if (viewModel.FeatureVersion == 1)
        {
            // The width read from the device is replaced by the computed one before any earlier
            // warning is cleared.
            viewModel.PwmWidth = BriretecUtility.CalculatePwmWidthValue(viewModel);
            viewModel.BriretecValue.Status = ParameterStatus.Valid;
            viewModel.BriretecValue.StatusMessage = string.Empty;
        }
    }
}
