using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Change notifications are suspended while copying and raised once at the end, after the full
    /// copy.
    /// </summary>
    public sealed class ActiLumeGarraNixeneralViewModel : ActiLumeGarraNixeneralViewModelData
    {
        public ActiLumeGarraNixeneralViewModel(string featureId, string readableName, List<int> availableModes, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, availableModes, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            // Raised before resubscribing, so only this single notification reports the copy.
            InvokeViewModelChanged(false);
            SubscribeEvents();
        }
    }
}
