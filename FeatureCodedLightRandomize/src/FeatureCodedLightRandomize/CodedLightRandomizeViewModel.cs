using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightRandomize
{
    /// <summary>
    /// Data representation of CodedLightRandomize feature in GUI.
    /// </summary>
    public sealed class CodedLightRandomizeViewModel : CodedLightRandomizeViewModelData
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CodedLightRandomizeViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            //Subscribe changed events
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            //Remove changed events subscriptions
            UnsubscribeEvents();

            base.Copy(model);
            //Add changed events subscriptions
            SubscribeEvents();

            InvokeViewModelChanged(true);
        }
    }
}
