/*
 * View model that subscribes its events when constructed; copying from another model detaches
 * them, copies through the base class, reattaches them and then raises one change notification.
 */
using FeatureGenerics.ViewModel;
using System;

namespace FeatureAuxPowerSupply
{
    public sealed class AuxPowerSupplyViewModel : AuxPowerSupplyViewModelData
    {
        public AuxPowerSupplyViewModel(String featureId, String readableName, Int32 featureVersion = 1, Int32? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        #region Overiden methods
        public override void Copy(FeatureViewModel model)
        {
            // Events stay detached while base.Copy runs; once they are reattached, the single
            // InvokeViewModelChanged(true) call announces the copy.
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();
            this.InvokeViewModelChanged(true);
        }
        #endregion
    }
}
