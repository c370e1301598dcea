using System;

namespace ZigbeeIoLib
{
    /// <summary>
    /// Builds networks: scans for devices, starts a network and links, resets or joins devices.
    /// Every call answers through its event.
    /// </summary>
    public interface IBuilding
    {
        event EventHandler<ZigbeeNodeListEventArgs> AreaScanned;
        event EventHandler<NetworkStartedEventArgs> NetworkStarted;
        event EventHandler<DeviceButtonLinkedEventArgs> DeviceButtonLinked;
        event EventHandler<ResultEventArgs> DeviceLinked;
        event EventHandler<ResultEventArgs> DeviceResetted;
        event EventHandler<AddToNetworkEventArgs> AddedToNetwork;

        void ScanArea();
        void StartNetwork();
        void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId);
        void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId, uint linkPeriod);
        void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId, ControlAreaProfile controlAreaProfile);
        void ButtonLinkDevice(bool startButtonLink, ulong extendedPanId, uint linkPeriod, ControlAreaProfile controlAreaProfile);
        void LinkDevice(ZigBeeNode node, ulong extendedPanId);
        void LinkDevice(ZigBeeNode node, ulong extendedPanId, ControlAreaProfile controlAreaProfile);
        void ResetDevice(ZigBeeNode node);
        void AddToNetwork();
    }

    /// <summary>
    /// Finds what is on a network and makes devices identify themselves.
    /// </summary>
    public interface IDiscover
    {
        event EventHandler<ZigbeeNodeListEventArgs> NetworkQueried;
        event EventHandler<ControlAreaQueriedEventArgs> ControlAreaQueryResult;
        event EventHandler<ResultEventArgs> Identified;

        void QueryNetwork(ulong extendedPanId);
        void QueryControlArea(ulong extendedPanId, ControlAreaProfile controlAreaProfile, uint capabilities);
        void Identify(ZigBeeNode node, ushort? identifyPeriod);
        void Identify(ulong extendedPanId, ushort? groupId, ushort? identifyPeriod);
    }

    public interface IGrouping
    {
        event EventHandler<ControlZoneIdEventArgs> ControlZoneIdDefined;
        event EventHandler<ControlAreaProfileEventArgs> ControlAreaProfileDefined;
        event EventHandler<ControlZoneIdEventArgs> ControlZoneIdObtained;
        event EventHandler<ControlAreaProfileEventArgs> ControlAreaProfileObtained;
        event EventHandler<ResultEventArgs> AddedToControlZone;
        event EventHandler<ResultEventArgs> AddedToControlArea;

        void DefineControlZoneId(ulong extendedPanId);
        void DefineControlAreaProfile(ulong extendedPanId);
        void ObtainControlZoneId(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind);
        void ObtainControlAreaProfile(ZigBeeNode zigBeeNode);
        void AddToControlZone(ControlAreaNode controlAreaNode, ControlZoneKind controlZoneKind, ushort controlZoneId);
        void AddToControlArea(ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile);
    }

    public interface IDeviceProperties
    {
        event EventHandler<StringEventArgs> VersionNumber;
        event EventHandler<StringEventArgs> ResetToFactoryResult;

        void GetVersionNumber();
        void ResetToFactoryNew();
        bool CheckFirmwareUpdateRequired();
    }

    public interface IDeviceInfo
    {
        event EventHandler<StringEventArgs> SwVersionReturned;
        event EventHandler<DeviceInfoEventArgs> DeviceInfoReturned;

        void GetSoftwareVersion(ZigBeeNode node);
        void GetDeviceInfo(ZigBeeNode node);
    }

    public interface IZigbeeMemoryBank
    {
        event EventHandler<ReadMemoryBankDoneEventArgs> ReadMemoryBankDone;
        event EventHandler<WriteMemoryBankDoneEventArgs> WriteMemoryBankDone;

        void ReadMemoryBank(ZigBeeNode zigbeeAddress, ushort memoryBank, ushort memoryBankAddress, byte length);
        void WriteMemoryBank(ZigBeeNode zigbeeAddress, ushort memoryBank, ushort memoryBankAddress, byte[] data);
    }
}
