using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// ViewModel of the general ActiLume Wireless mode settings. Provides methods to alter the underlying model data.
    /// </summary>
    public sealed class ActiLumeWirelessModeViewModel : ActiLumeWirelessModeViewModelData
    {
        public ActiLumeWirelessModeViewModel(string featureId, string readableName, int mode,
            int featureVersion = (int) FeatureVersion.FeatureVersion1, int? featureIdExtension = null)
            : base(featureId, readableName, mode, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Event handlers are detached during the copy so single parameter changes don't fire them
        /// midway, and one change notification is raised at the end instead.
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged();
        }
    }
}
