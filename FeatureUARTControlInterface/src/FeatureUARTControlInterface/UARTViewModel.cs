using FeatureGenerics.ViewModel;

/// <summary>
/// FeatureUARTControlInterface namespace
/// </summary>
namespace FeatureUARTControlInterface
{
    /// <summary>
    /// UARTViewModel that extends UARTViewModelData
    /// </summary>
    public sealed class UARTViewModel : UARTViewModelData
    {
        #region Constructor
        /// <summary>
        /// Initializes an instance of UARTViewModel
        /// </summary>
        /// <param name="featureId">Feature Id</param>
        /// <param name="readableName">Feature readable name</param>
        /// <param name="featureVersion">Feature version</param>
        /// <param name="featureIdExtension">Optional parameter</param>
        public UARTViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribed at construction so the model reacts to changes from the start.
            SubscribeEvents();
        }
        #endregion

        /// <summary>
        /// Copies data held in the given object to all elements and properties of the current object
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached while base.Copy overwrites the properties. This keeps
            // per-property handlers from firing on a half-copied state. Subscribing again
            // afterward keeps the handlers from being attached twice.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // A single change notification is raised after the whole copy has finished.
            base.InvokeViewModelChanged(ValueLookup.mg(0) != 0);
        }

    }
}
