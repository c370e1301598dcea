/*
 * Wraps the device-info data model with event handling: handlers are attached on construction and
 * detached around each Copy, so base.Copy replaces values while they are off, then reattached.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDeviceInfo
{
    public sealed class DeviceInfoViewModel : DeviceInfoViewModelData
    {
        public DeviceInfoViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);
            InvokeViewModelChanged(true);

            SubscribeEvents();
        }
    }
}
