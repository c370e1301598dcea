/*
 * Lets callers request a node's software version or device info and receive the answer as an
 * event. Each request goes through InterfacePort.CallSafeOperationStart, which throws while the
 * connection is closed. If the start call returns an error, it passes error-only event args to the
 * same private handler that a completed operation calls. Both paths then raise the public event
 * asynchronously through BeginAsyncEventHandlerInvoke.
 */
using System;
using ZigbeeIoLib.Operations;

namespace ZigbeeIoLib.DeviceInfo
{
    internal class DeviceInfo : InterfacePort, IDeviceInfo
    {
        private readonly IDeviceInfoOperations deviceInfoOperations;

        public DeviceInfo(IDeviceInfoOperations deviceInfoOperations)
        {
            this.deviceInfoOperations = deviceInfoOperations;
        }

        public event EventHandler<StringEventArgs> SwVersionReturned;
        public event EventHandler<DeviceInfoEventArgs> DeviceInfoReturned;

        public void GetSoftwareVersion(ZigBeeNode node)
        {
            CallSafeOperationStart<StringEventArgs>(
                () => deviceInfoOperations.StartGetSoftwareVersionOperation(node, OnSoftwareVersionReturned),
                OnSoftwareVersionReturned);
        }

        public void GetDeviceInfo(ZigBeeNode node)
        {
            CallSafeOperationStart<DeviceInfoEventArgs>(
                () =>
                deviceInfoOperations.StartGetDeviceInfoOperation(node, OnDeviceInfoReturned), OnDeviceInfoReturned);
        }

        private void OnSoftwareVersionReturned(object sender, StringEventArgs e)
        {
            // Copying the event to a local before the null check keeps an unsubscribe between the
            // check and the call from leaving a null handler.
            EventHandler<StringEventArgs> handler = SwVersionReturned;
            if (handler != null)
            {
                BeginAsyncEventHandlerInvoke(handler, e);
            }
        }

        private void OnDeviceInfoReturned(object sender, DeviceInfoEventArgs e)
        {
            EventHandler<DeviceInfoEventArgs> handler = DeviceInfoReturned;
            if (handler != null)
            {
                BeginAsyncEventHandlerInvoke(handler, e);
            }
        }
    }
}
