/*
 * Sealed view model that detaches its event subscriptions while Copy takes in another model's
 * data, then reattaches them and raises a change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureDriverTemperatureProtection
{
  public sealed class DriverTemperatureProtectionViewModel : DriverTemperatureProtectionViewModelData
  {
    public DriverTemperatureProtectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      SubscribeEvents();
    }

    public override void Copy(FeatureViewModel model)
    {
      UnsubscribeEvents();
      base.Copy(model);
      SubscribeEvents();
      InvokeViewModelChanged(true);
    }
  }
}
