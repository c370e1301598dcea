namespace FeatureFieldTaskTuning
{
    /// <summary>
    /// Starts listening for changes as soon as it is constructed.
    /// </summary>
    public sealed class FieldTaskTuningViewModel : FieldTaskTuningViewModelData
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldTaskTuningViewModel"/> class.
        /// </summary>
        /// <param name="featureId">
        /// The feature id.
        /// </param>
        /// <param name="readableName">
        /// The readable name.
        /// </param>
        /// <param name="featureVersion">
        /// The feature version.
        /// </param>
        /// <param name="featureIdExtension">
        /// The feature id extension.
        /// </param>
        public FieldTaskTuningViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        #endregion
        
        #region Copy Methods

        /// <summary>
        /// The copies the required stuff from the model
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Event handlers are detached before copying so that setting each value from the
            // source does not raise a change notification per property.
            this.UnsubscribeEvents();

            base.Copy(model);

            // Handlers are reattached only after every value is taken over, keeping the object
            // listening as it was after construction.
            this.SubscribeEvents();

            // A single change notification is raised once the copy is complete.
            this.InvokeViewModelChanged(true);
        }

        #endregion
    }
}
