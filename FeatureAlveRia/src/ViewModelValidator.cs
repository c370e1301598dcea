using AlveRia;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using Utility;

/// <summary>
/// <para>
/// <b>Description:</b><br />
/// This class holds the validation functions which are needed to check the view models used in the case of
/// the CALVETO feature.
/// </para>
/// </summary>
internal static class ViewModelValidator
{
    #region Utility methods

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// This utility method checks whether the view model is of the correct type and is for this feature.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, if the view model is null, we throw an argument exception. We also check whether the
    /// viewmodel is of the type holding the CALVETO. If not so, we throw the argument exception again.
    /// </para>
    /// </summary>
    /// <param name="viewModel">
    /// <para>
    /// <b>viewModel</b> of type FeatureViewModel.<br />
    /// The viewmodel which has to be checked for its correctness.
    /// </para>
    /// </param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        // Null is reported as ArgumentException rather than ArgumentNullException, so callers
        // catching only ArgumentException still see it.
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        // The type test accepts CALVETOViewModelData and any class derived from it; any other
        // FeatureViewModel is rejected with the feature name in the message.
        if (!(viewModel is CALVETOViewModelData))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                                                      FeatureSet.Calveto.Value));
        }
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// This utility method checks whether the view model is not null and holds the CALVETO data.
    /// </para>
    /// </summary>
    /// <param name="viewModel">
    /// <para>
    /// <b>viewModel</b> of type FeatureViewModel.<br />
    /// The viewmodel which has to be checked for its correctness.
    /// </para>
    /// </param>
    internal static void ValidateCalvetoViewModel(FeatureViewModel viewModel)
    {
        // This method runs the same two checks as ValidateViewModel, so both throw for the same
        // inputs.
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }
        // Subclasses of CALVETOViewModelData pass this check as well.
        if (!(viewModel is CALVETOViewModelData))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                                                      FeatureSet.Calveto.Value));
        }
    }

    #endregion
}
