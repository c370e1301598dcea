namespace FeatureZenmetix
{
    /// <summary>
    /// ZenmetixViewModel is the viewmodel for ZENMETIX feature.
    /// </summary>
    public sealed class ZenmetixViewModel : ZenmetixViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZenmetixViewModel"/> class.
        /// </summary>
        /// <param name="featureId">FeatureId</param>
        /// <param name="readableName">ReadableName</param>
        /// <param name="featureVersion">FeatureVersion</param>
        /// <param name="featureIdExtension">FeatureIdExtension</param>
        public ZenmetixViewModel(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribed only after the base constructor has built and defaulted the parameters,
            // so setting the defaults raises no change events here.
            SubscribeEvents();
        }

        /// <summary>
        /// Copy the properties from given model to current model
        /// </summary>
        /// <param name="model">Model to copy from</param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Events are detached while the base copy overwrites every parameter, then reattached,
            // and one change notification is raised at the end instead of one per parameter.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            base.InvokeViewModelChanged(true);
        }
    }
}
