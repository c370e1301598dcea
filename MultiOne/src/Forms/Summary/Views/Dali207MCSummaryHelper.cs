using FeatureDali207MC;
using FeatureGenerics.ViewModel;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Tells the Dali207MC summaries whether a channel's dimming curve value is one of the curves
    /// the feature offers (Dali207MCViewModelDefaults.DimmingCurveConfigurations: 0 logarithmic,
    /// 1 linear), so a summary only looks up the name of a known curve.
    /// </summary>
    internal static class Dali207MCSummaryHelper
    {
        internal static bool IsValidDimmingCurve(Dali207MCViewModel viewModel)
        {
            return IsValid(viewModel.DimmingCurve);
        }

        internal static bool IsValidDimmingCurve2(Dali207MCViewModel viewModel)
        {
            return IsValid(viewModel.DimmingCurve2);
        }

        internal static bool IsValidDimmingCurve3(Dali207MCViewModel viewModel)
        {
            return IsValid(viewModel.DimmingCurve3);
        }

        internal static bool IsValidDimmingCurve4(Dali207MCViewModel viewModel)
        {
            return IsValid(viewModel.DimmingCurve4);
        }

        private static bool IsValid(Parameter<byte> dimmingCurve)
        {
            return dimmingCurve != null && Dali207MCViewModelDefaults.DimmingCurveConfigurations.ContainsKey(dimmingCurve.Value);
        }
    }
}
