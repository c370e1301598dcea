#region Using Directives

using FeatureGenerics.Interfaces;

using System.Linq;

#endregion

namespace FeatureTunableWhite
{
    /// <summary>
    /// Contains logic that manages the data-encoding for color and tint.
    /// </summary>
    public sealed class TunableWhiteViewModel : TunableWhiteViewModelData
    {
        public TunableWhiteViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Hook up change notifications as soon as the instance is built.
            SubscribeEvents();
        }

        /// <summary>
        /// True when this model holds values read from the device.
        /// </summary>
        public bool FromDevice { get; set; }

        /// <summary>
        /// Copies the state from FeatureViewModel.
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Handlers are detached before they are attached again, so repeated copies never hook
            // the same handler twice.
            UnsubscribeEvents();
            var tunableWhiteViewModel = model as TunableWhiteViewModel;
            // Only another TunableWhiteViewModel is copied. The change it raises is flagged as
            // user-made exactly when the source did not come from the device.
            if (tunableWhiteViewModel != null)
            {
                // Update subscription to the PropertyChanged event of the Named View Model.
                SubscribeEvents();

                // Copy the attributes.
                base.Copy(tunableWhiteViewModel);

                // Raise notification of the change that has occurred.
                base.InvokeViewModelChanged(!tunableWhiteViewModel.FromDevice);
            }
        }
    }
}
