namespace FeatureLcu2071
{
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// Define the LCU2071 FeatureBase ViewModel.
    /// </summary>
    public sealed partial class Lcu2071ViewModel : Lcu2071ViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Lcu2071ViewModel" /> class.
        /// </summary>
        /// <param name="featureId">The feature base unique id.</param>
        /// <param name="readableName">The feature base readable name.</param>
        /// <param name="featureIdExtension">Any extension if this feature is an instance of the base feature id.</param>
        /// <param name="featureVersion">The feature version.</param>
        public Lcu2071ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Start tracking edits as soon as the instance exists.
            this.SubscribeEvents();
        }

        /// <summary>
        /// Copy from the model.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        public override void Copy(FeatureViewModel model)
        {
            // Detach handlers before copying, so the per-field updates made by the base copy do
            // not each raise change handling while the data is half copied.
            this.UnsubscribeEvents();
            base.Copy(model);
            // Reattach afterwards so later edits are tracked again.
            this.SubscribeEvents();
            // Announce one change for the whole copy, since the individual updates went
            // unobserved.
            this.InvokeViewModelChanged(true);
        }
    }
}
