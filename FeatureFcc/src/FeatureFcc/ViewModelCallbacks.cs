using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureFcc
{
	/// <summary>
	/// The FCC view model's validate and correct delegates. The parameters themselves
	/// are validated and clipped by the generic validator; these only refuse a model of another
	/// type.
	/// </summary>
	internal static class ViewModelCallbacks
	{
		internal static void ValidateModel(FeatureViewModel viewModel)
		{
			CheckModel(viewModel);
		}

		internal static void CorrectModel(FeatureViewModel viewModel)
		{
			CheckModel(viewModel);
		}

		private static void CheckModel(FeatureViewModel viewModel)
		{
			if (viewModel == null)
				throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

			if (!(viewModel is FccViewModelData))
				throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(FccViewModelData)));
		}
	}
}
