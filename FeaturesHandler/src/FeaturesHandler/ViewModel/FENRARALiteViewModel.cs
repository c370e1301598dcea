/*
 * Adds event subscriptions to the lite data model at construction and detaches them while Copy
 * runs, reattaching them after the change notification.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    public sealed class FENRARALiteViewModel : FENRARALiteViewModelData
    {
        #region Public Constructors

        public FENRARALiteViewModel( string featureId, string readableName, int featureVersion = 0x01, int? featureIdExtension = null )
            : base( featureId, readableName, featureVersion, featureIdExtension )
        {
            SubscribeEvents();
        }
        #endregion
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            // The base Copy raises the change notification as well, so both notifications happen
            // while handlers are detached.
            base.Copy(model);
            InvokeViewModelChanged();
            SubscribeEvents();
        }

    }
}
