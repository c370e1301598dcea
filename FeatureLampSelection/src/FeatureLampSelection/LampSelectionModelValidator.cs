/*
 * Validates a lamp selection view model in place. Both internal entry points reject a null or
 * wrongly typed model with ArgumentException, then pass the cast model to a private overload. That
 * overload never throws: it records problems as parameter statuses, sets the index bound from the
 * lamp count and replaces an unset index with the first lamp.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using Utility;

namespace FeatureLampSelection
{
    public static class LampSelectionModelValidator
    {
        internal static void ValidateViewModel(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            // The `as` cast yields null for any other FeatureViewModel subtype, so the null check
            // below covers both wrong types and failed casts.
            var concreteViewModel = viewModel as LampSelectionViewModelData;
            if (concreteViewModel == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ClassNameGetter.GetCurrentClassName()));
            }

            // Because the argument's static type is LampSelectionViewModelData, overload
            // resolution binds this call to the private overload rather than recursing.
            ValidateViewModel(concreteViewModel);
        }

        /// <summary>
        /// Runs the same checks as ValidateViewModel(FeatureViewModel).
        /// </summary>
        internal static void ValidateLampSelectionViewModel(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            var concreteViewModel = viewModel as LampSelectionViewModelData;
            if (concreteViewModel == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ClassNameGetter.GetCurrentClassName()));
            }

            ValidateViewModel(concreteViewModel);
        }

        static void ValidateViewModel(LampSelectionViewModelData concreteViewModel)
        {
            // An empty lamp list only sets a Warning status; validation still continues.
            if (concreteViewModel.SelectableLamps.Parameters.Count < 1)
            {
                concreteViewModel.SelectableLamps.Status = ParameterStatus.Warning;
                concreteViewModel.SelectableLamps.StatusMessage = "Nie wczytano zastosowanych źródeł.\n";
            }

            // The upper bound follows the lamp count: 3 lamps give Max 2, and an empty list gives
            // Max -1.
            concreteViewModel.SelectedLampIndex.Max = concreteViewModel.SelectableLamps.Parameters.Count - 1;
            // A value of -1 means nothing is chosen, so the first lamp is picked with Warning status,
            // returning before Valid is set.
            if (concreteViewModel.SelectedLampIndex.Value == -1)
            {
                concreteViewModel.SelectedLampIndex.Value = 0;
                concreteViewModel.SelectedLampIndex.Status = ParameterStatus.Warning;
                concreteViewModel.SelectedLampIndex.StatusMessage = "";
                return;
            }
            // Every index value other than -1 reaches this line and is marked Valid.
            concreteViewModel.SelectedLampIndex.Status = ParameterStatus.Valid;
        }
    }
}
