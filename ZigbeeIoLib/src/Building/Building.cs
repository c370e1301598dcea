using System;
using ZigbeeIoLib.Operations;

namespace ZigbeeIoLib.Building
{
    /// <summary>
    /// This class represents a Building interface port. Start errors are raised through the same
    /// event as the result.
    /// </summary>
    internal class Building : InterfacePort, IBuilding
    {
        /// <summary>
        /// Link period, in seconds, when none is given.
        /// </summary>
        private const uint DefaultLinkPeriod = 60;

        private readonly IBuildingOperations buildingOperations;

        public Building(IBuildingOperations buildingOperations)
        {
            this.buildingOperations = buildingOperations;
        }

        public event EventHandler<ZigbeeNodeListEventArgs> AreaScanned;
        public event EventHandler<NetworkStartedEventArgs> NetworkStarted;
        public event EventHandler<DeviceButtonLinkedEventArgs> DeviceButtonLinked;
        public event EventHandler<ResultEventArgs> DeviceLinked;
        public event EventHandler<ResultEventArgs> DeviceResetted;
        public event EventHandler<AddToNetworkEventArgs> AddedToNetwork;

        /// <summary>
        /// Scans for the devices in range that are in no network of the dongle.
        /// </summary>
        public void ScanArea()
        {
            CallSafeOperationStart<ZigbeeNodeListEventArgs>(() => buildingOperations.StartScanOperation(OnAreaScanned), OnAreaScanned);
        }

        public void StartNetwork()
        {
            CallSafeOperationStart<NetworkStartedEventArgs>(() => buildingOperations.StartStartNetworkOperation(OnNetworkStarted), OnNetworkStarted);
        }

        public void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId)
        {
            ButtonLinkDevice(startButtonLink, extendedPanId, DefaultLinkPeriod, new ControlAreaProfile());
        }

        public void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId, uint linkPeriod)
        {
            ButtonLinkDevice(startButtonLink, extendedPanId, linkPeriod, new ControlAreaProfile());
        }

        public void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId, ControlAreaProfile controlAreaProfile)
        {
            ButtonLinkDevice(startButtonLink, extendedPanId, DefaultLinkPeriod, controlAreaProfile);
        }

        /// <summary>
        /// Links devices by button press for linkPeriod seconds, each into the control area
        /// profile; DeviceButtonLinked is raised per device and once at the end.
        /// </summary>
        public void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId, uint linkPeriod, ControlAreaProfile controlAreaProfile)
        {
            CallSafeOperationStart<DeviceButtonLinkedEventArgs>(
                () => buildingOperations.StartButtonLinkOperation(startButtonLink, extendedPanId, linkPeriod * 1000, controlAreaProfile, OnDeviceButtonLinked),
                OnDeviceButtonLinked);
        }

        public void LinkDevice(ZigBeeNode node, ulong extendedPanId)
        {
            LinkDevice(node, extendedPanId, new ControlAreaProfile());
        }

        public void LinkDevice(ZigBeeNode node, ulong extendedPanId, ControlAreaProfile controlAreaProfile)
        {
            CallSafeOperationStart<ResultEventArgs>(
                () => buildingOperations.StartLinkDeviceOperation(extendedPanId, node.IeeeAddress, controlAreaProfile, OnDeviceLinked),
                OnDeviceLinked);
        }

        /// <summary>
        /// Resets the device to factory new, which takes it off its network.
        /// </summary>
        public void ResetDevice(ZigBeeNode node)
        {
            CallSafeOperationStart<ResultEventArgs>(() => buildingOperations.StartUnlinkDeviceOperation(node.IeeeAddress, OnDeviceResetted), OnDeviceResetted);
        }

        /// <summary>
        /// Joins the dongle to an existing network.
        /// </summary>
        public void AddToNetwork()
        {
            CallSafeOperationStart<AddToNetworkEventArgs>(() => buildingOperations.StartClassicJoinOperation(OnAddedToNetwork), OnAddedToNetwork);
        }

        private void OnAreaScanned(object sender, ZigbeeNodeListEventArgs e)
        {
            Raise(AreaScanned, e);
        }

        private void OnNetworkStarted(object sender, NetworkStartedEventArgs e)
        {
            Raise(NetworkStarted, e);
        }

        private void OnDeviceButtonLinked(object sender, DeviceButtonLinkedEventArgs e)
        {
            Raise(DeviceButtonLinked, e);
        }

        private void OnDeviceLinked(object sender, ResultEventArgs e)
        {
            Raise(DeviceLinked, e);
        }

        private void OnDeviceResetted(object sender, ResultEventArgs e)
        {
            Raise(DeviceResetted, e);
        }

        private void OnAddedToNetwork(object sender, AddToNetworkEventArgs e)
        {
            Raise(AddedToNetwork, e);
        }

        private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
            {
                BeginAsyncEventHandlerInvoke(handler, e);
            }
        }
    }
}
