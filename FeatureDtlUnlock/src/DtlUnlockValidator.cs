/*
 * Checks that a feature view model exists and is DtlUnlockViewModelData, throwing
 * ArgumentException if it is null or of another type. ValidateModelType stops after that check.
 * ValidateModelState repeats it and then marks out-of-range unlock command and lock status values
 * with a warning status and message, without throwing.
 */
using System;

using FeatureGenerics.ViewModel;

using R = FeatureDtlUnlock.Strings;
using FeatureGenerics;

namespace FeatureDtlUnlock
{
	/// <summary>
	/// Class which validates DTL_Unlock feature
	/// </summary>
	internal static class DtlUnlockValidator
	{
		private const int LOCK_STATUS_MIN = 0;
		private const int LOCK_STATUS_MAX = 1;

		private const int UNLOCK_COMMAND_DISABLED = 0;
		private const int UNLOCK_COMMAND_ENABLED = 1;

		internal static void ValidateModelType(FeatureViewModel viewModel)
		{
			if (viewModel == null)
			{
				throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
			}
			if (!(viewModel is DtlUnlockViewModelData))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DtlUnlockViewModelData)));
			}
		}

		internal static void ValidateModelState(FeatureViewModel viewModel)
		{
			if (viewModel == null)
			{
				throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
			}
			if (!(viewModel is DtlUnlockViewModelData model))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DtlUnlockViewModelData)));
			}

			// Range checks run only on models marked valid; an invalid model returns with its
			// statuses untouched.
			if (!model.IsValid)
			{
				return; //feature is not valid for editing
			}

			//UnlockCommand Validation
			if (model.UnlockCommandValue.Value != UNLOCK_COMMAND_DISABLED && model.UnlockCommandValue.Value != UNLOCK_COMMAND_ENABLED)
			{
				// Any unlock command other than 0 or 1 (for example 2) gets a warning status and a
				// localized message built from the command's description.
				model.UnlockCommandValue.Status = ParameterStatus.Warning;
				model.UnlockCommandValue.StatusMessage = string.Format(R.LocalizedText, R.UnlockCommandDescription);
			}

			//LockStatus Validation
			if ((model.LockStatusValue.Value != LOCK_STATUS_MIN) && (model.LockStatusValue.Value != LOCK_STATUS_MAX))
			{
				// A lock status outside 0..1 is flagged the same way and also sets
				// IsUnlockStatusAvailable to true.
				model.LockStatusValue.Status = ParameterStatus.Warning;
				model.LockStatusValue.StatusMessage = string.Format(R.LocalizedText, R.LockStatusDescription);
				model.IsUnlockStatusAvailable = true;
			}
		}
	}
}
