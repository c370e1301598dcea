using FeatureGenerics.ViewModel;

namespace FeatureMultiConfigMode
{
    /// <summary>
    /// ViewModel class of command. Container of FeatureProperties.
    /// </summary>
    public sealed partial class MultiConfigModeViewModel : MultiConfigModeViewModelData
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MultiConfigModeViewModel
        (
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null
        )
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Event subscription happens after the base constructor has built and initialised the
            // parameters, so setting up the defaults raises no change handlers.
            SubscribeEvents();
        }

        /// <summary>
        /// Copy of ViewModel model.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while the base copy overwrites every parameter, so one change
            // notification is raised at the end instead of one per value.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // The false argument is passed the same way in the base Copy. Because this override
            // calls base.Copy, the notification is invoked twice per copy.
            InvokeViewModelChanged(false);
        }
    }
}
