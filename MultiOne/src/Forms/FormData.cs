/*
 * Holds the device layer, communication manager, preferences, focus delegate and logger handed to
 * forms.
 */
using DeviceLayerInterface;

namespace MultiOne.Forms
{
    public class FormData
    {
        public IDeviceLayer DeviceLayer { get; set; }
        public CommLayer.ICommunicationManager CommManager { get; set; }
        public PreferencesManager PreferencesManager { get; set; }
        public FocusDelegate FocusDelegate { get; set; }
        public global::Logging.ILogging Logger { get; set; }
    }
}
