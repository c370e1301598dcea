using FeatureGenerics.ViewModel;
using Utility;

namespace FeaturesHandler.DataHandler
{
    /// <summary>
    /// Compares the settings of two view models of one feature.
    /// </summary>
    internal static class ModelComparer
    {
        /// <summary>
        /// True when both models hold the same settings (configuration), leaving the enabled
        /// state aside. The profile is that of the running program.
        /// </summary>
        internal static bool CompareSettingVirtually(ApplicationProfile profile, FeatureViewModel first, FeatureViewModel second)
        {
            return first != null && first.EqualsWithParams(second, false, true);
        }
    }
}
