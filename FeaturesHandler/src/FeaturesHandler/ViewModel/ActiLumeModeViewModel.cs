using FeatureGenerics.ViewModel;


namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// The view model for the ActiLume mode.
    /// </summary>
    public sealed class ActiLumeModeViewModel : ActiLumeModeViewModelData        
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeModeViewModel"/> class.
        /// </summary>
        /// <param name="featureId">The view model ID.</param>
        /// <param name="readableName">The view model name.</param>
        /// <param name="mode">The mode value.</param>
        /// <param name="fullFunctionality">The view model full functionality.</param>
        /// <param name="featureVersion">The view model version.</param>
        /// <param name="featureIdExtension">The view model extended ID.</param>
        public ActiLumeModeViewModel(string featureId, string readableName, int mode, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, mode, fullFunctionality, featureVersion, featureIdExtension)
        {
            // Events are subscribed only after the base constructor has finished building the
            // data.
            SubscribeEvents();
        }
        #endregion

        #region Methods

        /// <summary>
        /// When overridden in a derived class, copies the model.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while base.Copy overwrites the values, so each copied value
            // raises no event of its own. One change notice is sent at the end instead.
            UnsubscribeEvents();
            base.Copy(model);
            // Handlers are subscribed again after the copy, which also covers any objects that
            // base.Copy replaced.
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
        #endregion
    }
}
