/*
 * Adds a demo light level that raises an event on every set. A flag keeps the base class's event
 * subscribing and unsubscribing from running twice in a row. Copy detaches the base handlers while
 * it takes in another model's data.
 */
using FeatureGenerics.ViewModel;

namespace FeatureDynadimmer
{
    public sealed partial class DynadimmerViewModel : DynadimmerViewModelData
    {
        /// <summary>
        /// True while the base handlers are attached.
        /// </summary>
        private bool _subscribed;

        public DynadimmerViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = default) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// The data part of this view model; the view model is its own data.
        /// </summary>
        public DynadimmerViewModelData ViewModelData => this;

        private int _demoLightLevel;

        public int DemoLightLevel
        {
            get => _demoLightLevel;
            set
            {
                // There is no equality check, so setting the same value still raises the event.
                _demoLightLevel = value;
                OnDemoPowerLevelChanged();
            }
        }

        public override void Copy(FeatureViewModel model)
        {
            // Detaching first keeps the base handlers off while base.Copy writes the data.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }

        public override void SubscribeEvents()
        {
            if (!_subscribed)
            {
                base.SubscribeEvents();
                _subscribed = true;
            }
        }

        public override void UnsubscribeEvents()
        {
            if (_subscribed)
            {
                base.UnsubscribeEvents();
                _subscribed = false;
            }
        }

    }
}
