using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// View model of the general wireless settings; most logic lives in the base class.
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
            // Detached during the copy so per-parameter change events do not fire halfway through.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            // One notification for the whole copy.
            InvokeViewModelChanged(false);
        }
    }
}
