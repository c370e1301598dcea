/*
 * CloLite view model, the type the CloLite data handler expects, that keeps its event
 * subscriptions across copies.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureClo
{
    public sealed class CloLiteViewModel : CloLiteViewModelData
    {
        #region Ctor.

        public CloLiteViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension) 
        {
            SubscribeEvents();
        }

        #endregion

        #region Public methods.

        /// <summary>
        /// Detaches event handlers while base.Copy sets the values, reattaches them afterwards,
        /// then raises a single change notification.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(true);
        }
        #endregion
    }
}
