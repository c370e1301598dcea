/*
 * Wraps the shared CctMultiChannel view-model data with event subscriptions that are attached at
 * construction, and supports copying another instance's data into this one.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureCctMultiChannel
{
    public sealed class CctMultiChannelViewModel : CctMultiChannelViewModelData
    {
        #region Constructors

        public CctMultiChannelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
          : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #endregion

        #region FeatureViewModel

        public override void Copy(FeatureViewModel model)
        {
            CctMultiChannelViewModelData vm = model as CctMultiChannelViewModelData;

            // Only CctMultiChannelViewModelData or a subclass is accepted; any other model, or
            // null, throws.
            if (vm == null)
                throw new ArgumentException("CctMultiChannelViewModel:Copy invalid model type.");

            // Handlers are detached while base.Copy overwrites state and are reattached
            // afterwards, and then one change notification is raised.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            this.InvokeViewModelChanged(false);
        }

        #endregion
    }
}
