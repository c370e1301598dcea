/*
 * Requests a version number (without a node argument) or a factory reset, and reports each result
 * through an event. As in DeviceInfo, a start call that fails at once reports its Error through
 * the same private handler a completed operation uses, so subscribers get both outcomes through
 * one asynchronous event. CheckFirmwareUpdateRequired is synchronous and returns the static
 * ZigbeeIoLib.CheckFirmwareUpdateRequired result.
 */
using System;
using ZigbeeIoLib.Operations;

namespace ZigbeeIoLib.DeviceProperties
{
    internal class DeviceProperties : InterfacePort, IDeviceProperties
    {
        private readonly IDevicePropertiesOperations devicePropertiesOperations;

        public DeviceProperties(IDevicePropertiesOperations devicePropertiesOperations)
        {
            this.devicePropertiesOperations = devicePropertiesOperations;
        }

        public event EventHandler<StringEventArgs> VersionNumber;
        public event EventHandler<StringEventArgs> ResetToFactoryResult;

        public void GetVersionNumber()
        {
            CallSafeOperationStart<StringEventArgs>(() => devicePropertiesOperations.StartGetVersionNumberOperation(OnVersionNumberReceived), OnVersionNumberReceived);
        }

        public void ResetToFactoryNew()
        {
            // The factory reset outcome arrives as StringEventArgs on ResetToFactoryResult rather
            // than as a separate success flag; subscribers read Errorcode on the args.
            CallSafeOperationStart<StringEventArgs>(() => devicePropertiesOperations.StartResetToFactoryNewOperation(OnResetToFactoryNewCommandProcessed), OnResetToFactoryNewCommandProcessed);
        }

        public bool CheckFirmwareUpdateRequired()
        {
            return ZigbeeIoLib.CheckFirmwareUpdateRequired();
        }

        private void OnResetToFactoryNewCommandProcessed(object sender, StringEventArgs e)
        {
            EventHandler<StringEventArgs> handler = ResetToFactoryResult;
            if (handler != null)
            {
                BeginAsyncEventHandlerInvoke(handler, e);
            }
        }

        private void OnVersionNumberReceived(object sender, StringEventArgs e)
        {
            EventHandler<StringEventArgs> handler = VersionNumber;
            if (handler != null)
            {
                BeginAsyncEventHandlerInvoke(handler, e);
            }
        }
    }
}
