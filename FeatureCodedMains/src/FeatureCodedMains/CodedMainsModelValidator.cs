/*
 * Checks the scene selection on a coded mains view model in two steps: one flags an unsupported
 * scene as an error with a message, the other sets it back to 2 and clears the error. Both reject
 * any other model type and leave models already invalid untouched.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureCodedMains
{
    public static class CodedMainsModelValidator
    {
        /// <summary>
        /// Marks the scene parameter as an error when the selected scene is not applicable
        /// </summary>
        /// <param name="viewModel"></param>
        internal static void MarkParameterInvalid(FeatureViewModel viewModel)
        {
            // A failed cast gives null instead of throwing, so the check below can report the
            // wrong model type.
            var codedMainsSceneVM = viewModel as CodedMainsViewModelData;

            if (codedMainsSceneVM == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "Coded Mains Error: Scene Input Validation") );
            }

            // An already invalid model keeps its state, and no scene check is added on top.
            if (!codedMainsSceneVM.IsValid)
            {
                return;
            }

            // Flags values above 2 except 3: for example 4 is marked, while 2 and 3 pass.
            if (codedMainsSceneVM.Scene0.Value > 2 && codedMainsSceneVM.Scene0.Value != 3)
            {
                codedMainsSceneVM.Scene0.Status = ParameterStatus.Error;
                codedMainsSceneVM.Scene0.StatusMessage = Strings.CodedMainsSingleSceneConflictMessage;
            }
        }

        /// <summary>
        /// Resets the scene parameter to a valid state when the selected scene is not applicable
        /// </summary>
        /// <param name="viewModel"></param>
        internal static void ResetParameterState(FeatureViewModel viewModel)
        {
            var codedMainsSceneVM = viewModel as CodedMainsViewModelData;

            if (codedMainsSceneVM == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "Coded Mains Error: Scene Input Validation"));
            }

            if (!codedMainsSceneVM.IsValid)
            {
                return;
            }

            if (codedMainsSceneVM.Scene0.Value > 2 && codedMainsSceneVM.Scene0.Value != 3)
            {
                // Uses the same test as the marking step, so a flagged value such as 4 becomes 2.
                codedMainsSceneVM.Scene0.Value = 2;
                codedMainsSceneVM.Scene0.Status = ParameterStatus.Valid;
                codedMainsSceneVM.Scene0.StatusMessage = string.Empty;
            }
        }
    }
}
