using System;
using System.Collections.Generic;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Networks and the devices on them: starting and joining networks, linking, scanning,
    /// identifying and resetting devices. IEEE addresses and extended PAN ids go as "0x" hex.
    /// </summary>
    internal class CommissioningProxy : DongleProxy
    {
        public CommissioningProxy(IDongleCmdHandler dongleCmdHandler, IActionRunner actionRunner)
            : base(dongleCmdHandler, actionRunner, "Commissioning")
        {
        }

        /// <summary>
        /// Answers the extended PAN id of the new network.
        /// </summary>
        public void StartNetwork(EventHandler<NetworkStartedEventArgs> callback)
        {
            Request("StartNetwork", ShortTimeout, (error, data) => callback(this, new NetworkStartedEventArgs(Number(data, 0), error)));
        }

        /// <summary>
        /// Joins the dongle to the handle's network; on success the handle's node gets the
        /// dongle's IEEE address on it.
        /// </summary>
        public void JoinNetwork(ConnectionHandle handle, EventHandler<NetworkJoinedEventArgs> callback)
        {
            Request("JoinNetwork", ShortTimeout, (error, data) =>
            {
                if (error == Error.ERR_OK)
                {
                    handle.Node.IeeeAddress = Number(data, 0);
                }
                callback(this, new NetworkJoinedEventArgs(handle, error));
            }, Hex(handle.Node.ExtendedPanId));
        }

        /// <summary>
        /// Joins an existing network as a classic ZigBee device; answers its extended PAN id.
        /// </summary>
        public void BeginClassicJoin(EventHandler<AddToNetworkEventArgs> callback)
        {
            Request("ClassicJoin", ShortTimeout, (error, data) => callback(this, new AddToNetworkEventArgs(Number(data, 0), error)));
        }

        /// <summary>
        /// Links the device to the dongle's network; answers the device's network address.
        /// </summary>
        public void LinkDevice(ulong deviceIeeeAddress, EventHandler<DeviceLinkedEventArgs> callback)
        {
            Request("LinkDevice", ShortTimeout, (error, data) => callback(this, new DeviceLinkedEventArgs((ushort)Number(data, 0), error)), Hex(deviceIeeeAddress));
        }

        /// <summary>
        /// Starts or stops linking by button press. Once started, the answer comes when a device
        /// is linked, however long that takes; it carries the device's IEEE and network address
        /// and whether linking has stopped.
        /// </summary>
        public void ButtonLinkDevice(bool startButtonLink, EventHandler<DeviceButtonLinkedExtEventArgs> callback)
        {
            Request("ButtonLinkDevice", startButtonLink ? 0 : ShortTimeout,
                    (error, data) => callback(this, new DeviceButtonLinkedExtEventArgs(Number(data, 0), (ushort)Number(data, 1), Number(data, 2) != 0, error)),
                    startButtonLink ? 1 : 0);
        }

        /// <summary>
        /// Resets the device to factory new, which takes it off its network.
        /// </summary>
        public void ResetDevice(ulong deviceIeeeAddress, EventHandler<ResultEventArgs> callback)
        {
            Request("ResetDevice", ShortTimeout, (error, data) => callback(this, new ResultEventArgs(error)), Hex(deviceIeeeAddress));
        }

        /// <summary>
        /// Identifies the device over inter-PAN for the given deciseconds; without a time the
        /// device uses its own.
        /// </summary>
        public void InterpanIdentify(ZigBeeNode target, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback)
        {
            List<object> arguments = new List<object> { Hex(target.IeeeAddress), Hex(target.ExtendedPanId) };
            if (identifyTimeout != null)
            {
                arguments.Add(identifyTimeout.Value);
            }
            Request("InterpanIdentify", ShortTimeout, (error, data) => callback(this, new ResultEventArgs(error)), arguments.ToArray());
        }

        /// <summary>
        /// Scans over inter-PAN for at most nrOfDevices devices; answers how many were found.
        /// </summary>
        public void ScanArea(byte nrOfDevices, EventHandler<DevicesInAreaCountedEventArgs> callback)
        {
            SequenceNr++;
            Send(ScanAreaMessage.SendMessage(SequenceNr, nrOfDevices), ScanAreaMessage.Type, ScanAreaMessage.Parse, ShortTimeout, message => true,
                 message =>
                 {
                     ScanAreaMessage scanArea = (ScanAreaMessage)message;
                     callback(this, new DevicesInAreaCountedEventArgs(scanArea.NumberOfDevicesFound, scanArea.ErrorResult));
                 },
                 error => callback(this, new DevicesInAreaCountedEventArgs(0, error)));
        }

        /// <summary>
        /// Answers the device with the given index among those the last scan found.
        /// </summary>
        public void ScanData(byte deviceNr, EventHandler<DeviceDataEventArgs> callback)
        {
            SequenceNr++;
            Send(ScanDataMessage.SendMessage(SequenceNr, deviceNr), ScanDataMessage.Type, ScanDataMessage.Parse, ShortTimeout, message => true,
                 message =>
                 {
                     ScanDataMessage scanData = (ScanDataMessage)message;
                     ZigBeeNode node = new ZigBeeNode(scanData.IeeeAddress, scanData.ExtPanId, ZigBeeNode.DeviceType.DEVICETYPE_NONE, true);
                     callback(this, new DeviceDataEventArgs(node, scanData.ErrorResult));
                 },
                 error => callback(this, new DeviceDataEventArgs(null, error)));
        }
    }
}
