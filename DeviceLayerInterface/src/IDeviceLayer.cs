using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using Utility;

namespace DeviceLayerInterface {
    /// <summary>
    /// Keeps the physical and virtual devices found on the network and the selected one.
    /// </summary>
    public interface IDeviceLayer {
        event EventHandler<VirtualDeviceEventArgs> VirtualDeviceAdded;
        event EventHandler<DeviceEventArgs> DeviceSelectedEvent;
        event EventHandler DevicesLoaded;
        event EventHandler DevicesCleared;
        event EventHandler<AddressSetEventArgs> DeviceAddressChanged;

        IMemoryBankLoader MemBankLoader { get; }
        IDevice SelectedDevice { get; }
        ICommunicationManager CommManager { get; }

        void SuspendEvents();
        void ResumeEvents();
        bool ShortAddressExists(byte address);
        void AbortLoadDevices(bool isInstantlyAborted);
        void ResetSelectedDevice();
        void SetSelectedDevice(NetworkNode node);
        void ChangeAddress(NetworkNode node, byte newShortAddress);
        void DeviceAddressReset(NetworkNode node);
        void LoadDevices(NetworkNode rootNode, ApplicationProfile applicationType);
        void ClearDevices();
        void AddVirtualDevice(DeviceNode node, ApplicationProfile applicationType);
        void RemoveVirtualdevice(DeviceNode node);
        void LoadDefaultMB();
        IList<IDevice> GetVirtualDevices();
        List<IDevice> GetPhysicalDevices();
        void ResetDevice(NetworkNode selectedNode);
    }
}
