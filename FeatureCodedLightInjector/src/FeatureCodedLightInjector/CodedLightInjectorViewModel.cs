/*
 * Adds event subscription to the parameter data: the constructor subscribes, and Copy
 * unsubscribes, copies, resubscribes and then signals the change.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightInjector
{
    public sealed partial class CodedLightInjectorViewModel : CodedLightInjectorViewModelData
    {
        public CodedLightInjectorViewModel(string featureId, string readableName, int  featureVersion = 2, int? featureIdExtension = default(int?))
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions are dropped before base.Copy and restored after it, so each Copy
            // leaves one set attached.
            UnsubscribeEvents();

            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
