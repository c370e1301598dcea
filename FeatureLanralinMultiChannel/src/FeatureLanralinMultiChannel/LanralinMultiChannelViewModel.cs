/*
 * View model for this feature that adds event subscription handling to its data base class. It
 * detaches events while copying from another model and reattaches them afterwards.
 */
namespace FeatureLanralinMultiChannel
{
    using FeatureGenerics.ViewModel;
    using Utility;

    public sealed class LanralinMultiChannelViewModel : LanralinMultiChannelViewModelData
    {
        public LanralinMultiChannelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();

            base.Copy(model);

            // Throws ArgumentException unless the source is LanralinMultiChannelViewModelData or
            // derives from it.
            var data = model as LanralinMultiChannelViewModelData;
            if (data == null)
            {
                throw new System.ArgumentException("Invalid argument");
            }

            this.SubscribeEvents();
            // A single notification follows resubscription, after all copied values are in place.
            this.InvokeViewModelChanged(false);
        }
    }
}
