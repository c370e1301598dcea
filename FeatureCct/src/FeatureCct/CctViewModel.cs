/*
 * Adds event wiring to the CCT view model data. Handlers are attached on construction. During Copy
 * they are detached while the base class copies state, then reattached before a change
 * notification is raised.
 */
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureCct
{
    public sealed class CctViewModel : CctViewModelData
    {
        public CctViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);

            var cctModel = model as CctViewModelData;
            if (cctModel == null)
                throw new ArgumentException("The model is not a CCT view model.");

            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
