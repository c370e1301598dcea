using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility.EventArgs;

namespace CommLayerInterface
{
    /// <summary>
    /// A protocol handler (DALI, NFC, ZigBee, ArtNet) as the communication layer drives it: it
    /// sends messages to devices, queues each reply for GetLastMessage and raises
    /// MessageReceivedEvent once per queued reply. The other interfaces in this file are optional
    /// capabilities a handler may add.
    /// </summary>
    public interface ICommHandler : IDisposable
    {
        event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        event EventHandler<LogEventArgs> LogMessageEvent;
        event EventHandler MessageReceivedEvent;
        event EventHandler<StringEventArgs> UpdateProgress;

        CommunicationSetting Settings { get; set; }
        bool SniffingAvailable { get; }

        bool IsUsbInterfaceDetected();
        ItemValue[] GetConnectedPorts();
        bool FindSelectedPort(string selectedPort, string selectedInterface);
        ItemValue GetFirstConnectedInterface();
        ItemValue GetPortOfFirstConnectedInterface();
        CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port);

        bool CanCommunicateWithNetworkNode(NetworkNode node);
        VirtualDeviceProperties GetVirtualDeviceProperties();

        void Send(CommunicationMessage message);
        CommunicationMessage GetLastMessage();
        Commands GetCommands();
        List<string> GetDeviceAddresses();

        string GetApplication();
        string GetApplicationUniqueId();
        string GetVersion();
        byte? GetHardwareVersion();
        void ShowSettingsWindow();

        InterfaceConnectionStatus Connect();
        bool Disconnect();
        void AbortCommunication();
        ConnectionStatus GetConnectionStatus();
    }

    public interface ICommInitialization
    {
        event EventHandler<StatusEventArgs> CommInitializationDone;
        event EventHandler<StatusEventArgs> CommFinalizationDone;

        bool AbortInitializationSupported { get; }

        bool InitializationRequiresUserAction(NetworkNode node, out string header, out string text);
        bool InitializationRequired(NetworkNode node);
        void InitializeCommunication(NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true);
        void FinalizeCommunication(NetworkNode node);
        void AbortInitialization();
    }

    public interface IDiscover
    {
        event EventHandler<DiscoverResultEventArgs> DiscoveryDone;
        event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;
        event EventHandler<IdentifyResultEventArgs> IdentifyDone;
        event EventHandler<IdentifyStatusEventArgs> IdentifyStatusEvent;

        void Discover(NetworkNode rootNode);
        void Identify(NetworkNode rootNode);
        bool AbortDiscover();
        bool AbortIdentify();
        bool AbortSupported();
    }

    public interface IDaliDiscover
    {
        event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;
        event EventHandler<ScanByShortAddressEventArgs> ScanByShortAddressDone;
        event EventHandler<ScanByRandomAddressAndCommissionEventArgs> ScanByRandomAddressAndCommissionDone;
        event EventHandler<ScanSingleDeviceAndCommissionEventArgs> ScanSingleDeviceAndCommissionDone;
        event EventHandler<BooleanResultEventArgs> CompleteResetDone;
        event EventHandler DeviceInitDone;

        void ScanByRandomAddressAndCommission(byte customAddress);
        void ScanByShortAddress();
        void ScanSingleDeviceAndCommission();
        void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node);
        void AbortScan();
        bool AbortScanSupported();
    }

    public interface ICommissioning
    {
        event EventHandler<CommissioningResultEventArgs> CommissioningDone;
        event EventHandler<DiscoverStatusEventArgs> CommissioningStatusEvent;
        event EventHandler DeviceInitDone;

        void CommissionSingleDevice();
        void CommissionAllDevices();
        void CommissionUncommissionedDevices();
        void CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses);
        void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node);
        void AbortCommissioning();
        bool AbortCommissioningSupported();
    }

    public interface IAddressing
    {
        event EventHandler<ResultEventArgs> AllAddressesReset;
        event EventHandler<ResultEventArgs> AddressReset;
        event EventHandler<ResultEventArgs> AddressSet;

        void ResetAllAddresses(NetworkNode rootNode);
        void ResetAddress(NetworkNode nodeToReset);
        void SetAddress(NetworkNode nodeToSet, NetworkAddress addressToSet);
    }

    public interface IGrouping
    {
        event EventHandler<ResultEventArgs> GroupsQueried;
        event EventHandler<ResultEventArgs> DeviceAddedToGroup;
        event EventHandler<ResultEventArgs> DeviceRemovedFromGroup;
        event EventHandler<ResultEventArgs> GroupRemoved;

        bool QueryGroupsAllowed(NetworkNode node);
        bool QueryGroups(NetworkNode node);
        bool AddToNewGroup(NetworkNode network, NetworkNode node, GroupType type);
        bool AddToGroup(NetworkNode node, NetworkNode group);
        bool RemoveFromGroup(NetworkNode node, NetworkNode group);
        bool MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup);
        bool RemoveGroup(NetworkNode network, NetworkNode group);
        void ClearGroups(NetworkNode network);
    }

    public interface IFirmwareUpdate
    {
        event EventHandler<FirmwareUpdateProgressEventArgs> FirmwareUpdateProgress;
        event EventHandler<ResultEventArgs> FirmwareUpdated;

        void UpdateFirmware(string updateFile);
        bool FirmwareUpdateRequired();
        bool FallbackInstalled(string fallbackDirectory);
        bool InstallFallbackFlag(string fallbackFlagDirectory);
    }

    public interface INetworkBuilder
    {
        event EventHandler<ResultEventArgs> AreaScanned;
        event EventHandler<ResultEventArgs> DeviceAdded;
        event EventHandler<ResultEventArgs> DeviceJoined;
        event EventHandler<ResultEventArgs> NetworkClosed;
        event EventHandler<ResultEventArgs> DeviceRemoved;
        event EventHandler<AddedToNetworkEventArgs> AddedToOpenNetwork;

        void ScanArea(NetworkNode node);
        bool AbortScanAreaSupported();
        void OpenNetwork(NetworkNode node);
        void AddToNewNetwork(NetworkNode node);
        void AddToOpenNetwork(NetworkNode node);
        void AddToNetwork(NetworkNode node, NetworkNode destinationNetwork);
        void RemoveFromNetwork(NetworkNode device, NetworkNode networkToRemoveFrom);
    }

    public interface IDaliSettings
    {
        event EventHandler<NetworkStatusEventArgs> NetworkStatusCheckDone;

        void CheckNetworkStatus(NetworkNode node);
    }

    public interface IDeviceInfo
    {
        event EventHandler<StringEventArgs> SwVersionReturned;
        event EventHandler<DeviceInfoEventArgs> DeviceInfoReturned;

        void GetSoftwareVersion(NetworkNode node);
        void GetDeviceInfo(NetworkNode node);
    }

    public interface IDirtyBytes
    {
        bool DirtyBytesSupported();
        Result SetMemorybanksToWrite(NetworkNode node, List<ushort> memorybankIds, List<ushort> writableMemoryBanks);
    }

    public interface ISniffer
    {
        event EventHandler<SniffingDataEventArgs> SniffingDataEvent;

        void StartSniffer();
        void StopSniffer();
    }

    public interface INodeProperties
    {
        event EventHandler<EventArgs> NodePropertiesChanged;

        void ReadNodeProperties(NetworkNode node);
        string GetUniqueChipId(NetworkNode node);
        bool SupportsPropertyReading(NetworkNode node);
    }

    public interface ICommunicationInterface
    {
        void SwitchPowerSupply(bool powerSupplyOn);
    }

    public interface IRevealing
    {
        bool Reveal(NetworkNode node);
        bool SupportsRevealing(NetworkNode node);
    }

    /// <summary>
    /// Marks the ZigBee handler; no caller uses members of it.
    /// </summary>
    public interface IZigbeeExtension
    {
    }

    /// <summary>
    /// Marks a handler whose communication can be aborted; no caller uses members of it.
    /// </summary>
    public interface ICommAbortControl
    {
    }

    /// <summary>
    /// A handler serving ArtNet universes.
    /// </summary>
    public interface IUniverse
    {
        List<int> GetUniverses();
        void ChangeUniverse(int universe);
    }
}
