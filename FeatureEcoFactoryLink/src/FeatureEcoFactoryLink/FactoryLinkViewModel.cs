/*
 * Sets up event subscriptions on construction, and suspends them while copying from another model,
 * raising one forced change notification before subscribing again.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureEcoFactoryLink
{
    public sealed class FactoryLinkViewModel : FactoryLinkViewModelData
    {
        public FactoryLinkViewModel(String featureId,
                                    String readableName,
                                    Int32 featureVersion = 1,
                                    Int32? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Copies data from the given FeatureViewModel
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions stay off through the base copy and the forced notification, and are
            // restored only afterwards.
            UnsubscribeEvents();
            base.Copy(model);
            InvokeViewModelChanged(forceFireEvent: true);
            SubscribeEvents();
        }
    }
}
