/*
 * Asks the dongle's commissioning layer to reset the device with the given IEEE address, and
 * reports the result code to the caller's callback in cleanup. The connection handle for network 0
 * is taken in OnStart and released in OnCleanup.
 */
using System;
using ZigBee;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;

namespace ZigbeeIoLib.Operations
{
    internal class UnlinkDeviceOperation : Operation
    {
        private EventHandler<ResultEventArgs> deviceUnlinkedCallback;
        private UInt64 deviceIeeeAddress;
        private Error result;
        private ConnectionHandle connectionHandle;

        public UnlinkDeviceOperation(IActionRunner actionRunner,
                                         IConnectionController connectionController,
                                         UInt64 deviceIeeeAddress,
                                         EventHandler<ResultEventArgs> callback)
            : base(actionRunner, connectionController)
        {
             this.deviceIeeeAddress = deviceIeeeAddress;
            deviceUnlinkedCallback = callback;
            // Default outcome; it stays ERR_FAILED if cleanup runs before the device reply
            // arrives.
            result = Error.ERR_FAILED;
        }

        protected override void OnStart()
        {
            connectionHandle = this.ConnectionController.GetConnectionHandleNetwork(0);
            connectionHandle.Dongle.Commissioning.ResetDevice(
                deviceIeeeAddress,
                ActionRunner.EventActionDelegate<ResultEventArgs>(UnlinkDeviceCallback));
        }

        protected override void OnCleanup()
        {
            this.ConnectionController.Release(connectionHandle);
            connectionHandle = null;
            deviceUnlinkedCallback.Invoke(this, new ResultEventArgs(result));
            deviceUnlinkedCallback = null;
        }

        protected override void OnInterrupt()
        {
        }

        /// <summary>
        /// Completion is reported even when the reply carries an error, and that error code reaches
        /// the caller through result. A reply that arrives after cleanup has cleared the callback
        /// is ignored.
        /// </summary>
        private void UnlinkDeviceCallback(object sender, ResultEventArgs e)
        {
            if (deviceUnlinkedCallback != null)
            {                
                result = e.Errorcode;
                OnOperationEvent(OperationEventArgs.OperationCompleted);
            }
        }
    }
}
