/*
 * A sealed view model that attaches its event subscriptions on construction and, when copying from
 * another model, detaches them around the base copy before raising one change notification.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.CompilerServices;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using System.Runtime.Versioning;
using System.Security.Policy;

namespace FeatureMinDimLevel1To10V
{
    public sealed class MinDimLevel1To10VViewModel : MinDimLevel1To10VViewModelData
    {
        public MinDimLevel1To10VViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);

            // Handlers are reattached only after the base copy finishes, and the change
            // notification is raised last, once for the whole copy.
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
