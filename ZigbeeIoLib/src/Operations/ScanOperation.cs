using System;
using System.Collections.Generic;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Proxies;

namespace ZigbeeIoLib.Operations
{
    /// <summary>
    /// Scans over inter-PAN for the devices in range, then fetches each one found and reports
    /// them as nodes marked as inter-PAN scan results.
    /// </summary>
    internal class ScanOperation : Operation
    {
        /// <summary>
        /// The dongle is asked for as many devices as it can count.
        /// </summary>
        private const byte MaxNumberOfDevices = byte.MaxValue;

        private EventHandler<ZigbeeNodeListEventArgs> scanCallback;
        private ConnectionHandle connectionHandle;
        private readonly List<ZigBeeNode> nodes = new List<ZigBeeNode>();
        private byte numberOfDevices;
        private Error error = Error.ERR_FAILED;

        public ScanOperation(IActionRunner actionRunner, IConnectionController connectionController, EventHandler<ZigbeeNodeListEventArgs> callback)
            : base(actionRunner, connectionController)
        {
            scanCallback = callback;
        }

        protected override void OnStart()
        {
            connectionHandle = ConnectionController.GetConnectionHandleNetwork(0);
            connectionHandle.Dongle.Commissioning.ScanArea(MaxNumberOfDevices, ActionRunner.EventActionDelegate<DevicesInAreaCountedEventArgs>(ScanAreaCallback));
        }

        protected override void OnCleanup()
        {
            ConnectionController.Release(connectionHandle);
            connectionHandle = null;
            if (scanCallback != null)
            {
                scanCallback.Invoke(this, new ZigbeeNodeListEventArgs(nodes, error));
                scanCallback = null;
            }
        }

        protected override void OnInterrupt()
        {
        }

        private void ScanAreaCallback(object sender, DevicesInAreaCountedEventArgs e)
        {
            if (e.Errorcode != Error.ERR_OK)
            {
                OnOperationEvent(OperationEventArgs.OperationFailed);
                return;
            }
            numberOfDevices = e.numberOfDevices;
            NextDevice();
        }

        private void ScanDataCallback(object sender, DeviceDataEventArgs e)
        {
            if (e.Errorcode != Error.ERR_OK)
            {
                OnOperationEvent(OperationEventArgs.OperationFailed);
                return;
            }
            nodes.Add(e.zigbeeNode);
            NextDevice();
        }

        private void NextDevice()
        {
            if (nodes.Count < numberOfDevices)
            {
                connectionHandle.Dongle.Commissioning.ScanData((byte)nodes.Count, ActionRunner.EventActionDelegate<DeviceDataEventArgs>(ScanDataCallback));
                return;
            }
            error = Error.ERR_OK;
            OnOperationEvent(OperationEventArgs.OperationCompleted);
        }
    }
}
