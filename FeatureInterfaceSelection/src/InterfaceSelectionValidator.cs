/*
 * Checks the selected interface value against the model's capability flags. When a check fails, it
 * marks SelectedInterface with Error status and a message. The checks run in sequence without
 * returning early, so if several fail, the last one's message remains. No line here sets a
 * non-error status.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using System;
using Utility;

internal static class InterfaceSelectionValidator
{
    internal static void ValidateModel(FeatureViewModel viewModel)
    {
        // The type pattern is false for null as well as for other types, so both throw
        // ArgumentException.
        if (!(viewModel is InterfaceSelectionViewModelData model))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(InterfaceSelectionViewModelData)));

        #region SelectedInterface

        // Value 1 is rejected only when Has1To10V is false, value 3 when HasAmpDim is false, and
        // value 4 when HasLineSwitch is false.
        if (!model.Has1To10V)
        {
            if (model.SelectedInterface.Value == 1)
            {
                model.SelectedInterface.Status = ParameterStatus.Error;
                model.SelectedInterface.StatusMessage = Strings.LocalizedStringOne;
            }
        }

        if (!model.HasAmpDim && model.SelectedInterface.Value == 3)
        {
            model.SelectedInterface.Status = ParameterStatus.Error;
            model.SelectedInterface.StatusMessage = Strings.LocalizedStringTwo;
        }

        if (!model.HasLineSwitch)
        {
            if (model.SelectedInterface.Value == 4)
            {
                model.SelectedInterface.Status = ParameterStatus.Error;

                model.SelectedInterface.StatusMessage = Strings.LocalizedStringThree;
            }
        }

        // This bound applies regardless of the flags. For example, a value of 5 gets
        // LocalizedStringFour. Negative values are not checked here.
        if (model.SelectedInterface.Value > 4)
        {
            model.SelectedInterface.Status = ParameterStatus.Error;
            model.SelectedInterface.StatusMessage = Strings.LocalizedStringFour;
        }
        #endregion
    }

    internal static void Validate(FeatureViewModel viewModel)
    {
        // Validate only forwards to ValidateModel, with the same type check and outcomes.
        ValidateModel(viewModel);
    }
}
