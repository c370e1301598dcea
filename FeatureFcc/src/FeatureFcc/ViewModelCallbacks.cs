using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureFcc
{
	/// <summary>
	/// The FCC view model's validate (dz) and correct (ea) delegates. The parameters themselves
	/// are validated and clipped by the generic validator; these only refuse a model of another
	/// type.
	/// </summary>
	internal static class ViewModelCallbacks
	{
		internal static void dz(FeatureViewModel viewModel)
		{
			CheckModel(viewModel);
		}

		internal static void ea(FeatureViewModel viewModel)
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
