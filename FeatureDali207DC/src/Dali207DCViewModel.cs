/*
 * Concrete Dali207DC view model that subscribes its events when created. When copying another
 * model, it detaches them so the copy does not trigger them, then reattaches them and raises one
 * change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureDali207DC
{
	public sealed class Dali207DCViewModel : Dali207DCViewModelData
	{
    public Dali207DCViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
      base(featureId, readableName, featureVersion, featureIdExtension)
    {
      SubscribeEvents();
    }

    /// <summary>
    /// Copies the Dali207DC view model.
    /// </summary>
    /// <param name="model">Model.</param>
    public override void Copy(FeatureViewModel model)
    {
      UnsubscribeEvents();
      base.Copy(model);
      SubscribeEvents();
      InvokeViewModelChanged(false);
    }
    
  }
}
