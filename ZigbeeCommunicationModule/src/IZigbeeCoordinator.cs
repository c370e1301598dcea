using System;
using System.Timers;
using CommLayerInterface;
using ZigbeeIoLib;
using ZigbeeCommunicationModule;

/// <summary>
/// EN: Interfaces that are available in the Zigbee coordinator.
/// DE: Vom Zigbee Koordinator zur verfügung stehende Schnittstellen.
/// </summary>
internal interface IZigbeeCoordinator
{
    event EventHandler<AreaScanEventArgs> PortOpened;
    event EventHandler<ControlAreaQueryEventArgs> MessageReceived;
    event EventHandler<DeviceEventArgs> NodeStatusChanged;
    event EventHandler<AreaScanEventArgs> NetworkJoined;
    event EventHandler<DeviceEventArgs2> DeviceAnnounced;
    event EventHandler<DeviceEventArgs> AreaChanged;
    event EventHandler<ButtonEventArgs> NodeAdded;
    event EventHandler<DeviceEventArgs> IdentifyStarted;
    event EventHandler<DeviceEventArgs> IdentifyStopped;
    event EventHandler<ControlAreaProfileEventArgs2> GroupAdded;
    event EventHandler<ControlAreaProfileEventArgs2> GroupRemoved;
    event EventHandler<DeviceEventArgs> MemoryRead;
    event EventHandler<ControlAreaEventArgs> ControlAreaAdded;
    event EventHandler<ControlAreaEventArgs> ControlAreaRemoved;
    event EventHandler<DeviceEventArgs> NetworkReset;
    event EventHandler<VersionNumberEventArgs> ZoneChanged;
    event EventHandler Started;
    event EventHandler<SwVersionEventArgs> ZoneAdded;
    event EventHandler<DeviceInfoEventArgs2> ZoneRemoved;
    event EventHandler<AddToNetworkResult> JoinRequested;
    event EventHandler<RemoveEventArgs> JoinCompleted;
    event EventHandler<MemoryBankEventArgs> NodeRemoved;
    event EventHandler<FirmwareProgressEventArgs> ConfigLoaded;
    event EventHandler<DeviceEventArgs> StatusReported;

    /// <summary>
    /// This is read-only through the interface; the coordinator alone decides the adapter state.
    /// </summary>
    AdapterInfo NetworkStatus { get; }

    /// <summary>
    /// EN: Start port connection (asynchronous).
    /// DE: Starten Sie die Portverbindung (ansynchron).
    /// </summary>
    /// <param name="portName">Name of the port to connect to.</param>
    /// <returns>
    /// TRUE if async connection establishment was successfully started.
    /// FALSE if connection is already active or connect could not be started.
    /// </returns>
    /// <param name="portName">Name des zu öffnendens Ports</param>
    /// <returns>
    /// TRUE Bei erfolgreichem start der Portverbindung.
    /// FALSE Wenn verbindung bereits aktiv ist oder verbindung nicht gestartet werden kann.
    /// </returns>
    bool OpenPort(string portName);

    /// <summary>
    /// This returns a bool, so a false return means the request was not started and no later event
    /// should be awaited for it.
    /// </summary>
    bool RequestDeviceRemoval(bool deviceRemoved);

    /// <summary>
    /// EN: Tells whether the dongle's firmware must be updated.
    /// </summary>
    bool IsFirmwareUpdateRequired();

    /// <summary>
    /// The extended PAN id passed here is the key that the area, join and leave calls below also
    /// take, so one network is addressed by the same value throughout.
    /// </summary>
    void JoinNetwork(ulong extendedPanId);

    void RegisterControlArea(ulong extendedPanId, ControlAreaProfile2 controlAreaProfile, uint capabilities);

    /// <summary>
    /// A null period leaves the identify duration to the coordinator.
    /// </summary>
    void IdentifyNode(ZigbeeNode zigBeeNode, ushort? identifyPeriod);

    /// <summary>
    /// A null group id is accepted, so the target can be the network given by extendedPanId without
    /// naming a group.
    /// </summary>
    void IdentifyGroup(ulong extendedPanId, ushort? groupId, ushort? identifyPeriod);

    void ResetNetwork();

    void Start();

    /// <summary>
    /// EN: Sends a leave request to the network.
    /// DE: Sendet einen Leaverequest an das Netzwerk.
    /// </summary>
    void LeaveNetwork(ulong extendedPanId);

    void AddNodeToArea(ZigbeeNode node, ulong extendedPanId, ControlAreaProfile2 controlAreaProfile);

    void BindNode(ZigbeeNode node, ulong extendedPanId);

    void RemoveNode(ZigbeeNode node);

    void PermitJoin(bool startButtonLink, ulong extendedPanId);

    /// <summary>
    /// The overloads differ only in whether a link period and a control area profile are supplied;
    /// the shorter ones leave those choices to the coordinator.
    /// </summary>
    void PermitJoin(bool startButtonLink, ulong extendedPanId, uint linkPeriod);

    void PermitJoin(bool startButtonLink, ulong extendedPanId, ControlAreaProfile2 controlAreaProfile);

    void PermitJoin(bool startButtonLink, ulong extendedPanId, uint linkPeriod, ControlAreaProfile2 controlAreaProfile);

    void ResetNode(ZigbeeNode zigBeeNode);

    void RemoveNetwork(ulong extendedPanId);

    void AssignControlArea(ZigbeeNode zigBeeNode, ControlAreaProfile2 controlAreaProfile);

    void AddControlZone(ControlAreaNode2 controlAreaNode, GroupKind controlZoneKind);

    void CloseNetwork(ulong extendedPanId);

    /// <summary>
    /// Unlike AddControlZone, this takes an explicit zone id, so the caller chooses which existing
    /// zone the node is placed in.
    /// </summary>
    void SetControlZone(ControlAreaNode2 controlAreaNode, GroupKind controlZoneKind, ushort controlZoneId);

    void Stop();

    void ReadNodeInfo(ZigbeeNode zigBeeNode);

    void ReadNodeStatus(ZigbeeNode zigBeeNode);

    void Initialize();

    #region LowLevel Stuff

    /// <summary>
    /// Memory is addressed as a bank plus an address within that bank.
    /// </summary>
    void WriteMemory(ZigbeeNode node, ushort memoryBank, ushort memoryBankAddress, byte[] data);

    /// <summary>
    /// nrOfBytes is a byte, so one read asks for at most 255 bytes.
    /// </summary>
    void ReadMemory(ZigbeeNode node, ushort memoryBank, ushort address, byte nrOfBytes);
    #endregion

    /// <summary>
    /// This takes its own port name, so it does not rely on a port already opened through OpenPort.
    /// </summary>
    void ImportConfiguration(string fileName, string comPort);
}
