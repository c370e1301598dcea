/*
 * Checks that a view model handed to the DtlLock feature is non-null and is a
 * DtlLockViewModelData, throwing ArgumentException with a formatted message otherwise. Both
 * methods apply these same two checks.
 */
using FeatureDtlLock;
using FeatureGenerics.ViewModel;
using System;

internal static class DtlLockValidator
{
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        // Null is tested first because the type test would also fail for null and report the
        // wrong-type message.
        if (!(viewModel is DtlLockViewModelData _ViewModel))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DtlLockViewModelData)));
    }
    internal static void ValidateViewModelType(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        if (!(viewModel is DtlLockViewModelData _ViewModel))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DtlLockViewModelData)));
    }
}
