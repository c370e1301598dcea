using FeatureLanralin;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

/// <summary>
/// Class containing custom validation logic of Lanralin feature parameters on view model.
/// </summary>
internal static class LanralinFeatureProcessor
{
    /// <summary>
    /// Validates Lanralin Value parameter
    /// </summary>
    /// <param name="viewModel">FeatureViewModel instance to validate</param>
    /// <exception cref="System.ArgumentException">
    /// Is thrown when provided parameters are not correct
    /// </exception>
    internal static void ValidateForStatusUpdate(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        LanralinViewModelData modelData = viewModel as LanralinViewModelData;
        if (modelData == null)
        {
            throw new ArgumentException(
                string.Format(
                FeatureGenericStrings.Validator_IncorrectModelProvided,
                typeof(LanralinViewModelData).Name));
        }

        LanralinFeatureProcessor.ValidateForStatusUpdate(modelData);
    }

    /// <summary>
    /// Updates PwmWidth parameter depending on values of <see cref="LanralinViewModelData.LanralinValue"/>, 
    /// <see cref="LanralinViewModelData.PwmEnabled"/> and <see cref="LanralinViewModelData.PwmPeriod"/> 
    /// parameters of <paramref name="viewModel"/>.
    /// </summary>
    /// <param name="viewModel">FeatureViewModel instance to validate</param>
    /// <exception cref="System.ArgumentException">
    /// Is thrown when provided parameters are not correct
    /// </exception>        
    internal static void ValidateForWidthUpdate(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        LanralinViewModelData modelData = viewModel as LanralinViewModelData;
        if (modelData == null)
        {
            throw new ArgumentException(
                string.Format(
                FeatureGenericStrings.Validator_IncorrectModelProvided,
                typeof(LanralinViewModelData).Name));
        }

        LanralinFeatureProcessor.ValidateForWidthUpdate(modelData);
    }

    private static void ValidateForStatusUpdate(LanralinViewModelData viewModel)
    {
        // Checks run only for one feature version; any other version leaves the status untouched.
        if (viewModel.FeatureVersion != ConstantTable.ol(3))
        {
            return;
        }

        // The three checks are independent and each sets the same failed status, so one mismatch
        // is enough and a later check never clears an earlier one.
        if (viewModel.FeatureEnabled != viewModel.PwmEnabled)
        {
            viewModel.LanralinValue.Status = (ParameterStatus)ConstantTable.ol(3);
            viewModel.LanralinValue.StatusMessage = Strings.SecondaryResourceString;
        }

        if (viewModel.PwmPeriod != ConstantTable.ol(4))
        {
            viewModel.LanralinValue.Status = (ParameterStatus)ConstantTable.ol(3);
            viewModel.LanralinValue.StatusMessage = Strings.SecondaryResourceString;
        }

        // Compares against the width recalculated from the current model, so a stale stored width
        // is flagged.
        if (viewModel.PwmWidth != LanralinUtility.CalculatePwmWidthValue(viewModel))
        {
            viewModel.LanralinValue.Status = (ParameterStatus)ConstantTable.ol(3);
            viewModel.LanralinValue.StatusMessage = Strings.SecondaryResourceString;
        }
    }

    /// <summary>
    /// Recalculates and syncs state for the same version that status validation checks, then resets
    /// the status.
    /// </summary>
    private static void ValidateForWidthUpdate(LanralinViewModelData viewModel)
    {
        if (viewModel.FeatureVersion != ConstantTable.ol(3))
        {
            return;
        }

        // The width is written before the status is cleared, so a later status check compares
        // against this fresh value.
        viewModel.PwmWidth = LanralinUtility.CalculatePwmWidthValue(viewModel);

        // Syncing the enable flag removes the first mismatch the status check looks for.
        viewModel.FeatureEnabled = viewModel.PwmEnabled;

        // Clears the status and message together so no stale failure text remains.
        viewModel.LanralinValue.Status = (ParameterStatus)ConstantTable.ol(0);
        viewModel.LanralinValue.StatusMessage = string.Empty;
    }
}
