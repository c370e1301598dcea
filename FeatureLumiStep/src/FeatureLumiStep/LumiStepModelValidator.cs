/*
 * Checks that a LumiStep model's dim period is a key of the default configurations, marking that
 * parameter invalid otherwise; any other model type throws ArgumentException.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureLumiStep
{
	public static class LumiStepModelValidator
	{
		internal static void Validate(FeatureViewModel viewModel)
		{
			LumiStepViewModelData model = viewModel as LumiStepViewModelData;
			if (model == null)
				throw new System.ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Utility.FeatureSet.LumiStep.ReadableName));

			// An already invalid model is left as is, keeping its existing status messages.
			if (!model.IsValid)
				return;

			if (!LumiStepViewModelDefaults.Configurations.ContainsKey(model.DimPeriod.Value))
			{
				model.DimPeriod.Status = ParameterStatus.Invalid;
				model.DimPeriod.StatusMessage = Strings.Caption;
				return;
			}
		}

		internal static void ValidateViewModel(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
		{
			Validate(viewModel);
		}
	}
}
