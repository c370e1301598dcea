namespace FeatureDali102DC
{
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// Represents a Feature ViewModel
    /// </summary>
    public sealed class Dali102DCViewModel : Dali102DCViewModelData
    {
        public bool IsPartialWrite { get; set; }

        public bool IsReadingDuringPartialWrite { get; set; }

        /// <summary>
        /// Creates a new instance of <see cref="Dali102DCViewModel"/>.
        /// </summary>
        /// <param name="featureId">The ID of the Feature</param>
        /// <param name="readableName">The localised (human readable) name of the Feature - used for test and diagnostics</param>
        /// <param name="featureVersion">Feature version</param>
        /// <param name="featureIdExtension">Feature id extension</param>
        public Dali102DCViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Handlers are attached at construction, so Copy can safely detach and reattach them.
            this.SubscribeEvents();
        }

        /// <summary>
        /// Copies the data values from a backup copy
        /// </summary>
        /// <param name="model">The model to be deep-copied</param>
        // ReSharper disable once SuspiciousTypeConversion.Global
        public override void Copy(FeatureViewModel model)
        {
            // Detach the event handlers first, so that the property changes made while copying the
            // backup values do not trigger this view model's own change reactions.
            this.UnsubscribeEvents();

            base.Copy(model);

            this.SubscribeEvents();

            // Because handlers were detached during the copy, the screen is told of the new data
            // once here, after all values are in place.
            this.InvokeViewModelChanged(true);
        }
    }
}
