// Stands in for the LibUsbDotNet USB library: no USB device is present here, so the notifier
// never raises OnDeviceNotify.
using System;

namespace LibUsbDotNet.DeviceNotify
{
    public interface IDeviceNotifier
    {
        event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
    }

    public static class DeviceNotifier
    {
        public static IDeviceNotifier OpenDeviceNotifier()
        {
            return new SilentDeviceNotifier();
        }

        private class SilentDeviceNotifier : IDeviceNotifier
        {
            public event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
        }
    }

    public enum EventType
    {
        DeviceArrival,
        DeviceRemoveComplete
    }

    public class DeviceNotifyEventArgs : EventArgs
    {
        public EventType EventType { get; protected set; }

        public Info.IUsbDeviceNotifyInfo Device { get; protected set; }
    }
}
