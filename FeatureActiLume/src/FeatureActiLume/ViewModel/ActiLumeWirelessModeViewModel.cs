using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// View model that keeps its parameter change subscriptions intact across copies.
    /// </summary>
    public sealed class ActiLumeWirelessModeViewModel : ActiLumeWirelessModeViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeWirelessModeViewModel"/> class.
        /// The constructor will configure the parameters to be compatible with the current firmware of the ALM device
        /// and also subscribe to the ParameterChanged event.
        /// </summary>
        public ActiLumeWirelessModeViewModel(string featureId, string readableName, int mode, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, mode, featureVersion, featureIdExtension)
        {
            // Subscribe to the change in the collection in parameters
            SubscribeEvents();
        }

        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribe to parameter changed events
            UnsubscribeEvents();

            // Events are detached during the copy so that replacing the parameters raises no
            // per-parameter change events and subscriptions move to the new parameter objects.
            base.Copy(model);

            // Subscribe to parameter changed events
            SubscribeEvents();
            // The base copy already raised this while events were detached; raising it again after
            // resubscribing tells listeners about the new values.
            InvokeViewModelChanged(false);
        }
    }
}
