using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureSrBridgeRelaySwitchedOutput
{
public sealed class SrBridgeRelaySwitchedOutputViewModel : SrBridgeRelaySwitchedOutputViewModelData
{
    /// <summary>
    /// ViewModel for the relay switched output feature.
    /// </summary>
    /// <param name="featureId">The Feature ID.</param>
    public SrBridgeRelaySwitchedOutputViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
    {
        this.SubscribeEvents();
    }

	#region Overrides of FeatureViewModel

    /// <summary>
    /// Copies all members of the given view model into the current view model.
    /// </summary>
    /// <param name="model">The view model to copy into the current object.</param>
    public override void Copy(FeatureViewModel model)
    {
        // Events are dropped before the copy so that the changes made by the base copy raise no
        // handlers on the half-copied state.
        this.UnsubscribeEvents();
        
        base.Copy(model);

        // Re-subscribes after the copy, then raises one change notification for the whole copy.
        this.SubscribeEvents();
        this.InvokeViewModelChanged(true);
    }

    #endregion
}
}
