using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureDipswitch
{
    /// <summary>
    /// Model-level checks of the dipswitch view model. Each scene validates and clips its own
    /// settings; this part names no rule across them, so these only reject a model of another type.
    /// </summary>
    internal static class ValidationHandlers
    {
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            if (!(viewModel is DipswitchViewModelData))
                throw new System.ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Utility.FeatureSet.Dipswitch.ShortName));
        }

        internal static void CorrectModel(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }
    }
}
