using CommLayer;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureLumenSelection
{
    /// <summary>
    /// Public viewmodel instantiated to interface with feature code.
    /// Acts as a wrapper for the viewmodel <see cref="LumenSelectionViewModelData"/>
    /// </summary>
    public sealed class LumenSelectionViewModel : LumenSelectionViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the LumenSelectionViewModel class.
        /// </summary>
        /// <param name="featureId">The ID of the feature the viewmodel corresponds to.</param>
        /// <param name="readableName">The human-readable name of the feature the viewmodel corresponds to.</param>
        /// <param name="featureVersion">The current version of the feature, corresponding to the <see cref="VersionAttribute"/> on the feature.</param>
        /// <param name="featureIdExtension">An ID extension value, required by some features to clearly denote unique features</param>
        public LumenSelectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId,
                  readableName,
                  featureVersion,
                  featureIdExtension)
        {
            // Subscribes as soon as the object is built. Copy relies on this pairing when it
            // unsubscribes and subscribes again.
            this.SubscribeEvents();
        }

        /// <summary>
        /// Copies the current state of a given <see cref="FeatureViewModel"/>.
        /// </summary>
        /// <param name="model">The model that should be copied from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Only data of the LumenSelection view-model type can be copied. Anything else throws,
            // and no change event is raised.
            if (model is LumenSelectionViewModelData otherModel)
            {
                // Events are detached while base.Copy overwrites state, so the copy does not fire
                // handlers part-way through. They are reattached afterwards.
                this.UnsubscribeEvents();
                base.Copy(otherModel);
                SubscribeEvents();
            }
            else
            {
                throw new ArgumentException(EmbeddedStringLoader.LookupString(27008));
            }
            // Raised once after the whole copy instead of once for each property.
            this.InvokeViewModelChanged(false);
        }
    }
}
