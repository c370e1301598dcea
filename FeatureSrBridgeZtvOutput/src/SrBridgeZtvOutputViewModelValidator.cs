using FeatureGenerics.ViewModel;

namespace FeatureSrBridgeZtvOutput
{
    /// <summary>
    /// Validation and correction delegates of SrBridgeZtvOutputViewModelData. A view model of
    /// another type is left as it is.
    /// </summary>
    internal static class SrBridgeZtvOutputViewModelValidator
    {
        /// <summary>
        /// The curve selection must be one of the known curves; the user-specified points are
        /// validated as well.
        /// </summary>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            if (!(viewModel is SrBridgeZtvOutputViewModelData model))
                return;

            model.ZtvCurveSelection.Validate();
            if (!SrBridgeZtvOutputViewModelDefaults.ZtvCurves.ContainsKey(model.ZtvCurveSelection.Value))
            {
                model.ZtvCurveSelection.Status = ParameterStatus.Invalid;
                model.ZtvCurveSelection.StatusMessage = Strings.SrBridgeZtvOutputZtvCurveSelection;
            }
            model.UserSpecifiedCurves.Validate();
        }

        /// <summary>
        /// Brings the selection and every point back into its range.
        /// </summary>
        internal static void CorrectModel(FeatureViewModel viewModel)
        {
            if (!(viewModel is SrBridgeZtvOutputViewModelData model))
                return;

            model.ZtvCurveSelection.Clip();
            model.UserSpecifiedCurves.Clip();
        }
    }
}
