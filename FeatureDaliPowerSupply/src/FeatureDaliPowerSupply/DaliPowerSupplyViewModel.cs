using FeatureGenerics.ViewModel;
using System;

namespace FeatureDaliPowerSupply
{
    public sealed class DaliPowerSupplyViewModel : DaliPowerSupplyViewModelData
    {
        public DaliPowerSupplyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// A model of another type is rejected before anything is copied.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is DaliPowerSupplyViewModelData))
                throw new ArgumentException("The model is not a DALI power supply view model.");

            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
