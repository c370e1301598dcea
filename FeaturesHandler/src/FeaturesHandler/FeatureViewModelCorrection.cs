using System.Collections.Generic;
using System.Linq;
using FeatureControlsInterfaceSelection;
using FeatureDynadimmer;
using FeatureDynadimmerDualChannel;

namespace FeaturesHandler
{
    /// <summary>
    /// Fixes view model settings that depend on other features of the same device, once all view
    /// models are initialized.
    /// </summary>
    internal static class FeatureViewModelCorrection
    {
        /// <summary>
        /// When the controls interface selection has override functionality, the dynadimmer
        /// override is handled there, so the dynadimmer view models are told so.
        /// </summary>
        internal static void ApplyCorrection(List<IFeatureInfo> featuresInfos)
        {
            var interfaceSelection = featuresInfos.Select(f => f.ViewModel).OfType<ControlsInterfaceSelectionViewModel>().FirstOrDefault();

            if (interfaceSelection == null || !interfaceSelection.HasOverrideFunctionality)
            {
                return;
            }

            foreach (var viewModel in featuresInfos.Select(f => f.ViewModel))
            {
                if (viewModel is DynadimmerViewModelData dynadimmer)
                {
                    dynadimmer.OverrideHandledByInterfaceSelection = true;
                }
                else if (viewModel is DynadimmerDualChannelViewModelData dynadimmerDualChannel)
                {
                    dynadimmerDualChannel.OverrideHandledByInterfaceSelection = true;
                }
            }
        }
    }
}
