/*
 * Sealed CloHid view model whose event subscriptions are kept out of the way while it copies
 * another model's state.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;

using Utility;
using NetworkLayout;

using System.Windows;


namespace FeatureClo
{
    public sealed class CloHidViewModel : CloHidViewModelData
    {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="featureId">Feature unique identifier</param> 
        /// <param name="readableName">Feature readable name</param>
        /// <param name="featureVersion">Feature version</param>
        /// <param name="featureIdExtension">Feature ID extension</param>
        public CloHidViewModel(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribes on construction, which Copy relies on when it unsubscribes first.
            SubscribeEvents();
        }
        #endregion

        #region Method

        public override void Copy(FeatureViewModel model)
        {

            // Handlers attached by SubscribeEvents are detached while base.Copy runs, so changes
            // made during the copy don't reach them one by one.
            this.UnsubscribeEvents();
            {


                base.Copy(model);
            }
            this.SubscribeEvents();
            // After resubscribing, one change notification reports the whole copy.
            this.InvokeViewModelChanged(false);

        }

        #endregion
    }
}
