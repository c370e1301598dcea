/*
 * Wraps the energy meter data model so its event subscriptions start at construction and are
 * detached while another model's state is copied in, then reattached.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureEnergyMeter
{
    public sealed class EnergyMeterViewModel : EnergyMeterViewModelData, IEnergyMeterValues
    {
        #region Public Constructors

        public EnergyMeterViewModel( string featureId, string readableName, int featureVersion = 0x01, int? featureIdExtension = null )
            : base( featureId, readableName, featureVersion, featureIdExtension )
        {
            SubscribeEvents();
        }
        #endregion

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            // The change notification goes out after the copy completes but before handlers are
            // reattached.
            InvokeViewModelChanged();
            SubscribeEvents();    
        }
    }
}
