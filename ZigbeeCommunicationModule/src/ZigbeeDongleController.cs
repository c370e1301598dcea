/*
 * Wraps the ZigbeeIoLib library for one dongle. The constructor fetches the library's discover,
 * building, grouping, properties, info and memory bank interfaces and attaches a handler to each
 * of their completion events. Public methods convert the program's node and profile types into
 * library types and send a request. Each answer comes back later through a private handler, which
 * converts it back, maps the library error to a Result and raises one of this class's events.
 * Opening the port, resetting the dongle and a Stop call during a reset all block on the shared
 * _waitPulse until a version reply or a reset-strategy callback pulses it, and they move
 * NetworkStatus through Connected, Ready and DisConnected.
 */
using System;
using System.Collections.Generic;
using Utility;
using ZigbeeCommunicationModule;

internal class ZigbeeDongleController : IZigbeeCoordinator, IDisposable
{
    /// <summary>
    /// The six library interfaces are fetched once in _initialize and never reassigned. Requests go
    /// out through them, and replies come back through the handlers attached in subscribe.
    /// </summary>
    private ZigbeeIoLib.IDiscover _discover = null;
    private ZigbeeIoLib.IBuilding _builder = null;
    private ZigbeeIoLib.IGrouping _grouper = null;
    private ZigbeeIoLib.IDeviceProperties _deviceProperties = null;
    private ZigbeeIoLib.IDeviceInfo _deviceInfo = null;
    private ZigbeeIoLib.IZigbeeMemoryBank _memoryBank = null;
    /// <summary>
    /// Built from an empty version in the constructor and rebuilt in OpenPort from the version just
    /// read. RequestDeviceRemoval only proceeds in Ready, which OpenPort sets after the rebuild, so
    /// it always resets through the instance OpenPort created last.
    /// </summary>
    private DeviceBase _resetDongleStrategy = null;
    /// <summary>
    /// Backing field for NetworkStatus; it starts DisConnected. Ready is set only at the end of
    /// OpenPort, and RequestDeviceRemoval acts only in Ready.
    /// </summary>
    private AdapterInfo _currentMode = AdapterInfo.DisConnected;

    /// <summary>
    /// Shared by every blocking step: OpenPort waits on it twice (version reply, then reset
    /// result), RequestDeviceRemoval once, and Stop once while a reset runs. Only
    /// firmwareVersionReceived, DongleCommunicationModule_StateChanged and _dongleRemovedOrResetted
    /// call Pulse.
    /// </summary>
    private readonly WaitPulse _waitPulse = new WaitPulse();
    /// <summary>
    /// Stays empty until a version reply maps to OK. OpenPort hands it to
    /// DongleResetStrategyFactory, so if the first reply fails, the factory receives String.Empty.
    /// </summary>
    private string _dongleFirmwareVersion = String.Empty;
    /// <summary>
    /// True from just before OpenPort starts the reset until DongleCommunicationModule_StateChanged
    /// clears it. Stop waits while it is set, so its version request does not go out during the
    /// reset.
    /// </summary>
    private bool _resettingDongle;

    # region Events

    public event EventHandler<ControlAreaProfileEventArgs2> GroupAdded;

    public event EventHandler<ControlAreaProfileEventArgs2> GroupRemoved;

    public event EventHandler<DeviceEventArgs> MemoryRead;

    public event EventHandler<ControlAreaEventArgs> ControlAreaAdded;

    public event EventHandler<ControlAreaEventArgs> ControlAreaRemoved;

    public event EventHandler<DeviceEventArgs> NetworkReset;

    /// <summary>
    /// Raised with empty EventArgs after each NetworkStatus change made in this class; listeners
    /// read NetworkStatus to learn the new mode.
    /// </summary>
    public event EventHandler Started;
    public event EventHandler<AreaScanEventArgs> PortOpened;
    public event EventHandler<ControlAreaQueryEventArgs> MessageReceived;
    public event EventHandler<DeviceEventArgs> NodeStatusChanged;
    /// <summary>
    /// Carries version replies that arrive outside Connected mode. It also carries the Failed
    /// result that Stop reports without querying the dongle, which has an empty version string.
    /// </summary>
    public event EventHandler<VersionNumberEventArgs> ZoneChanged;
    public event EventHandler<AreaScanEventArgs> NetworkJoined;
    public event EventHandler<DeviceEventArgs2> DeviceAnnounced;
    public event EventHandler<DeviceEventArgs> AreaChanged;
    public event EventHandler<ButtonEventArgs> NodeAdded;
    public event EventHandler<DeviceEventArgs> IdentifyStarted;
    public event EventHandler<SwVersionEventArgs> ZoneAdded;
    /// <summary>
    /// Raised for device info replies and, for a dongle node, directly by ReadNodeInfo with
    /// ZigbeeDeviceInfo.Dongle and Result.Failed.
    /// </summary>
    public event EventHandler<DeviceInfoEventArgs2> ZoneRemoved;
    public event EventHandler<DeviceEventArgs> IdentifyStopped;
    public event EventHandler<AddToNetworkResult> JoinRequested;
    public event EventHandler<RemoveEventArgs> JoinCompleted;
    public event EventHandler<MemoryBankEventArgs> NodeRemoved;
    /// <summary>
    /// Progress of an update started by ImportConfiguration, delivered only while that update's
    /// static handlers are attached.
    /// </summary>
    public event EventHandler<FirmwareProgressEventArgs> ConfigLoaded;
    /// <summary>
    /// Final result of that update, whether UpdateDongle failed at once or the library reported
    /// completion later.
    /// </summary>
    public event EventHandler<DeviceEventArgs> StatusReported;

    #endregion

    #region Properties

    public AdapterInfo NetworkStatus
    {
        get { return _currentMode; }
        private set { _currentMode = value; }
    }

    #endregion

    public ZigbeeDongleController()
    {
        // _initialize must run before subscribe, which attaches handlers to the interfaces it
        // fetches. No port is opened here, so NetworkStatus stays DisConnected until OpenPort.
        _initialize();
        subscribe();
    }

    public void Dispose()
    {
        // Detaches the handlers attached in subscribe; closing the port goes through
        // RequestDeviceRemoval.
        terminate();
    }

    #region Public Interface:

    /// <summary>
    /// Blocks the caller through two waits. It returns false only when ZigbeeIoLib cannot
    /// initialize the port, and true after the reset callback has pulsed. Order: Connected, port
    /// init, version query, strategy built from the version, reset, Ready. Example: port init fails
    /// → DisConnected, Started raised twice in all, false returned and no version query sent.
    /// </summary>
    public bool OpenPort(string portName)
    {
        // Cleared so that the Stop call below sends the version request instead of waiting for an
        // earlier reset.
        _resettingDongle = false;

        // Connected must be set before the version request, because firmwareVersionReceived only
        // pulses _waitPulse while in Connected mode. In any other mode it raises
        // ZoneChanged and the Wait below would not be released.
        NetworkStatus = AdapterInfo.Connected;
        MarkConnectionStatusChanged();

        if (!ZigbeeIoLib.ZigbeeIoLib.Initialize(portName))
        {
            NetworkStatus = AdapterInfo.DisConnected;
            MarkConnectionStatusChanged();
            return false;
        }

        // Used here only to send the version request. With Connected set and _resettingDongle
        // false, Stop skips its wait and asks the dongle for its version.
        Stop();

        // Returns after the version reply. By then _dongleFirmwareVersion holds the reply if it
        // mapped to OK, or still holds the earlier value.
        _waitPulse.Wait();

        // The strategy depends on the version just read, so it can only be built after the first
        // wait.
        _resetDongleStrategy =
            DongleResetStrategyFactory.Create(
                _dongleFirmwareVersion, _deviceProperties);

        // Set before ResetDongle so that any Stop call arriving during the reset waits for
        // DongleCommunicationModule_StateChanged.
        _resettingDongle = true;

        // Attached before ResetDongle so that a callback raised during the call itself is still
        // caught. The handler detaches itself after one use, so each OpenPort adds exactly one
        // subscription.
        _resetDongleStrategy.DeviceStateChanged +=
            DongleCommunicationModule_StateChanged;

        _resetDongleStrategy.ResetDongle();

        // Released by DongleCommunicationModule_StateChanged. Before pulsing, it sets Connected on
        // success, or closes the port and sets DisConnected on failure.
        _waitPulse.Wait();

        // Set once the reset wait returns, after any status change made by the reset handler.
        NetworkStatus = AdapterInfo.Ready;
        MarkConnectionStatusChanged();

        return true;
    }

    /// <summary>
    /// Returns false with no other action unless NetworkStatus is Ready. Otherwise it marks the
    /// adapter DisConnected, resets the dongle and waits if deviceRemoved is false, then returns
    /// the library's Close result. Passing true skips the reset and closes at once.
    /// </summary>
    public bool RequestDeviceRemoval(bool deviceRemoved)
    {
        if (NetworkStatus != AdapterInfo.Ready)
        {
            return false;
        }

        // With DisConnected set, a version reply arriving during the reset raises ZoneChanged
        // instead of pulsing _waitPulse, so only _dongleRemovedOrResetted releases the wait below.
        NetworkStatus = AdapterInfo.DisConnected;
        MarkConnectionStatusChanged();

        if (!deviceRemoved)
        {
            // Uses its own one-shot handler, which only pulses. NetworkStatus is already
            // DisConnected and stays that way.
            _resetDongleStrategy.DeviceStateChanged +=
                _dongleRemovedOrResetted;

            _resetDongleStrategy.ResetDongle();

            _waitPulse.Wait();
        }

        // Reached in both branches, so the port is closed whether or not a reset ran.
        return ZigbeeIoLib.ZigbeeIoLib.Close();
    }

    /// <summary>
    /// Queries an interface fetched from ZigbeeIoLib at call time instead of _deviceProperties, and
    /// does not check NetworkStatus.
    /// </summary>
    public bool IsFirmwareUpdateRequired()
    {
        return ZigbeeIoLib.ZigbeeIoLib.GetDevicePropertiesInterface().
               CheckFirmwareUpdateRequired();
    }

    /// <summary>
    /// Requests the dongle firmware version. If a reset is running, it first waits for it to
    /// finish. When disconnected or without a properties interface, it reports Failure through
    /// ZoneChanged instead of querying the dongle.
    /// </summary>
    public void Stop()
    {
        if (_resettingDongle)
        {
            // Released by DongleCommunicationModule_StateChanged, which clears _resettingDongle
            // before pulsing.
            _waitPulse.Wait();
        }

        // Checked after the wait because a failed reset leaves the mode DisConnected.
        if (NetworkStatus == AdapterInfo.DisConnected || _deviceProperties == null)
        {
            MarkVersionNumberReceived(Result.Failed);
            return;
        }

        // The answer arrives in firmwareVersionReceived, which forwards it through ZoneChanged
        // unless the mode is Connected.
        _deviceProperties.GetVersionNumber();
    }

    /// <summary>
    /// Forwards to ObtainControlAreaProfile. The result comes back through
    /// GroupAdded.
    /// </summary>
    public void ResetNode(ZigbeeNode zigBeeNode)
    {
        _grouper.ObtainControlAreaProfile(GetPrimitiveZigbeeDevice(zigBeeNode));
    }

    /// <summary>
    /// Forwards to DefineControlAreaProfile. The result comes back through
    /// GroupRemoved.
    /// </summary>
    public void RemoveNetwork(ulong extendedPanId)
    {
        _grouper.DefineControlAreaProfile(extendedPanId);
    }

    /// <summary>
    /// The result comes back through MemoryRead, raised by _addedToControlArea.
    /// </summary>
    public void AssignControlArea(
        ZigbeeNode zigBeeNode,
        ControlAreaProfile2 controlAreaProfile)
    {
        _grouper.AddToControlArea(GetPrimitiveZigbeeDevice(zigBeeNode),
                                  GetPrimitiveControlAreaProfile(controlAreaProfile));
    }

    /// <summary>
    /// Throws ArgumentException for any GroupKind other than MultiwayControlZone or OccupancyControlZone,
    /// before anything is sent.
    /// </summary>
    public void AddControlZone(
        ControlAreaNode2 controlAreaNode,
        GroupKind controlZoneKind)
    {
        // The obtained zone id returns through ControlAreaAdded, raised by _controlZoneIdObtained.
        _grouper.ObtainControlZoneId(
            GetPrimitiveControlAreaNode(controlAreaNode),
            GetPrimitiveControlZoneKind(controlZoneKind));
    }

    /// <summary>
    /// Forwards to DefineControlZoneId. The result comes back through ControlAreaRemoved.
    /// </summary>
    public void CloseNetwork(ulong extendedPanId)
    {
        _grouper.DefineControlZoneId(extendedPanId);
    }

    /// <summary>
    /// Uses the same kind conversion as AddControlZone, including its ArgumentException. The result
    /// returns through NetworkReset.
    /// </summary>
    public void SetControlZone(
        ControlAreaNode2 controlAreaNode,
        GroupKind controlZoneKind,
        UInt16 controlZoneId)
    {
        _grouper.AddToControlZone(GetPrimitiveControlAreaNode(controlAreaNode),
                                  GetPrimitiveControlZoneKind(controlZoneKind),
                                  controlZoneId);
    }

    /// <summary>
    /// Scan results come back as a converted node list through NetworkJoined.
    /// </summary>
    public void ResetNetwork()
    {
        _builder.ScanArea();
    }

    /// <summary>
    /// Completion returns through DeviceAnnounced, with the extended PAN id reported by the
    /// library.
    /// </summary>
    public void Start()
    {
        _builder.StartNetwork();
    }

    /// <summary>
    /// Same call as PermitJoin(true, extendedPanId, 90): 90 goes in the link-period position.
    /// Replies arrive in _deviceButtonLinked.
    /// </summary>
    public void LeaveNetwork(UInt64 extendedPanId)
    {
        _builder.ButtonLinkDevice(true, extendedPanId, 90);
    }

    /// <summary>
    /// AddNodeToArea and BindNode both report through AreaChanged via _deviceLinked; only this one
    /// passes a profile.
    /// </summary>
    public void AddNodeToArea(ZigbeeNode node, UInt64 extendedPanId, ControlAreaProfile2 controlAreaProfile)
    {
        _builder.LinkDevice(GetPrimitiveZigbeeDevice(node), extendedPanId,
                            GetPrimitiveControlAreaProfile(controlAreaProfile));
    }

    public void BindNode(ZigbeeNode node, UInt64 extendedPanId)
    {
        _builder.LinkDevice(GetPrimitiveZigbeeDevice(node), extendedPanId);
    }

    /// <summary>
    /// The four PermitJoin overloads differ only in which optional library arguments they pass.
    /// Every reply goes to _deviceButtonLinked.
    /// </summary>
    public void PermitJoin(bool startButtonLink, UInt64 extendedPanId)
    {
        _builder.ButtonLinkDevice(startButtonLink, extendedPanId);
    }

    public void PermitJoin(bool startButtonLink, UInt64 extendedPanId, UInt32 linkPeriod)
    {
        _builder.ButtonLinkDevice(startButtonLink, extendedPanId, linkPeriod);
    }

    public void PermitJoin(bool startButtonLink, UInt64 extendedPanId, ControlAreaProfile2 controlAreaProfile)
    {
        _builder.ButtonLinkDevice(startButtonLink, extendedPanId,
                                  GetPrimitiveControlAreaProfile(controlAreaProfile));
    }

    public void PermitJoin(bool startButtonLink, UInt64 extendedPanId, UInt32 linkPeriod, ControlAreaProfile2 controlAreaProfile)
    {
        _builder.ButtonLinkDevice(startButtonLink, extendedPanId, linkPeriod,
                                  GetPrimitiveControlAreaProfile(controlAreaProfile));
    }

    /// <summary>
    /// Reported through IdentifyStopped via _deviceResetted.
    /// </summary>
    public void RemoveNode(ZigbeeNode node)
    {
        _builder.ResetDevice(GetPrimitiveZigbeeDevice(node));
    }

    /// <summary>
    /// Nodes found return through PortOpened via _networkQueried.
    /// </summary>
    public void JoinNetwork(UInt64 extendedPanId)
    {
        _discover.QueryNetwork(extendedPanId);
    }

    /// <summary>
    /// Forwards to AddToNetwork. The result comes back through JoinRequested.
    /// </summary>
    public void Initialize()
    {
        _builder.AddToNetwork();
    }

    /// <summary>
    /// The write result and the data returned by the library come back through JoinCompleted.
    /// </summary>
    public void WriteMemory(ZigbeeNode node, UInt16 memoryBank, UInt16 memoryBankAddress, byte[] data)
    {
        _memoryBank.WriteMemoryBank(GetPrimitiveZigbeeDevice(node), memoryBank,
                                    memoryBankAddress, data);
    }

    /// <summary>
    /// The read data and result come back through NodeRemoved.
    /// </summary>
    public void ReadMemory(ZigbeeNode node, UInt16 memoryBank, UInt16 address, byte nrOfBytes)
    {
        _memoryBank.ReadMemoryBank(GetPrimitiveZigbeeDevice(node), memoryBank,
                                   address, nrOfBytes);
    }

    /// <summary>
    /// Nodes of the queried control area return through MessageReceived.
    /// </summary>
    public void RegisterControlArea(UInt64 extendedPanId, ControlAreaProfile2 controlAreaProfile, UInt32 capabilities)
    {
        _discover.QueryControlArea(extendedPanId,
            GetPrimitiveControlAreaProfile(controlAreaProfile), capabilities);
    }

    /// <summary>
    /// Both Identify overloads report through NodeStatusChanged; null periods and group ids are
    /// passed on unchanged.
    /// </summary>
    public void IdentifyNode(ZigbeeNode zigBeeNode, UInt16? identifyPeriod)
    {
        _discover.Identify(GetPrimitiveZigbeeDevice(zigBeeNode), identifyPeriod);
    }

    public void IdentifyGroup(ulong extendedPanId, UInt16? groupId, UInt16? identifyPeriod)
    {
        _discover.Identify(extendedPanId, groupId, identifyPeriod);
    }

    /// <summary>
    /// A dongle node is never queried: listeners get a Failed reply at once, on the calling thread.
    /// Other nodes reply later through _deviceInfoReturned.
    /// </summary>
    public void ReadNodeInfo(ZigbeeNode zigBeeNode)
    {
        if (zigBeeNode.DeviceType != DeviceCategory.Dongle)
        {
            _deviceInfo.GetDeviceInfo(GetPrimitiveZigbeeDevice(zigBeeNode));
        }
        else
        {
            EventHandler<DeviceInfoEventArgs2> clientCallbacks =
                ZoneRemoved;

            if (clientCallbacks == null)
            {
                return;
            }

            clientCallbacks(this, new DeviceInfoEventArgs2(
                                      ZigbeeDeviceInfo.Dongle, false, null, Result.Failed));
        }
    }

    /// <summary>
    /// For the dongle, no request is sent. ZoneAdded is raised at once with an empty
    /// string and an InvalidPropertyValue error.
    /// </summary>
    public void ReadNodeStatus(ZigbeeNode zigBeeNode)
    {
        if (zigBeeNode.DeviceType != DeviceCategory.Dongle)
        {
            _deviceInfo.GetSoftwareVersion(
                GetPrimitiveZigbeeDevice(zigBeeNode));
        }
        else
        {
            // Calls the handler directly, so ZoneAdded is raised synchronously, and the error goes
            // through the same ToCommunicationResult mapping as real replies.
            dongleIdentified(this, new ZigbeeIoLib.StringEventArgs(
                String.Empty, ZigbeeIoLib.Error.InvalidPropertyValue));
        }
    }

    /// <summary>
    /// Attaches the static update handlers before UpdateDongle so that early progress or completion
    /// events are not missed. If UpdateDongle returns an error at once, the handlers are detached
    /// and StatusReported carries that error. On Success the outcome arrives later through
    /// _dongleUpdated.
    /// </summary>
    public void ImportConfiguration(string fileName, string comPort)
    {
        ZigbeeIoLib.Error error;

        ZigbeeIoLib.ZigbeeIoLib.DongleUpdated += _dongleUpdated;

        ZigbeeIoLib.ZigbeeIoLib.UpdateDongleProgress += _dongleUpdatingProgress;

        error = ZigbeeIoLib.ZigbeeIoLib.UpdateDongle(fileName, comPort);

        if (error != ZigbeeIoLib.Error.Success)
        {
            ExternalDongleUpdated(error);
        }
    }

    /// <summary>
    /// Detaches first, even when StatusReported has no listeners, so a later ImportConfiguration
    /// does not leave two subscriptions on each static event.
    /// </summary>
    private void ExternalDongleUpdated(ZigbeeIoLib.Error errorCode)
    {
        ZigbeeIoLib.ZigbeeIoLib.DongleUpdated -= _dongleUpdated;

        ZigbeeIoLib.ZigbeeIoLib.UpdateDongleProgress -= _dongleUpdatingProgress;

        EventHandler<DeviceEventArgs> firmwareUpdateComplete =
            StatusReported;

        if (firmwareUpdateComplete == null)
        {
            return;
        }

        firmwareUpdateComplete(this, new DeviceEventArgs(
                                         ZigbeeTypeExtensions.ToCommunicationResult(errorCode)));
    }

    /// <summary>
    /// Forwards the library's progress value unchanged.
    /// </summary>
    private void _dongleUpdatingProgress(object sender,
                                         ZigbeeIoLib.ProgressEventArgs progressEventArgs)
    {
        EventHandler<FirmwareProgressEventArgs> progress =
            ConfigLoaded;

        if (progress == null)
        {
            return;
        }

        progress(this,
                 new FirmwareProgressEventArgs(progressEventArgs.Progress));
    }

    private void _dongleUpdated(object sender,
                                ZigbeeIoLib.ResultEventArgs resultEventArgs)
    {
        ExternalDongleUpdated(resultEventArgs.Errorcode);
    }
    
    /// <summary>
    /// Reply to AddControlZone. As in every handler here, the event is copied to a local before the
    /// null check, so an unsubscribe on another thread between the check and the call cannot cause
    /// a null invocation.
    /// </summary>
    private void _controlZoneIdObtained(
        object sender,
        ZigbeeIoLib.ControlZoneIdEventArgs args)
    {
        EventHandler<ControlAreaEventArgs> controlZoneIdObtained =
            ControlAreaAdded;

        if (controlZoneIdObtained == null)
        {
            return;
        }

        controlZoneIdObtained(this, new ControlAreaEventArgs(
                                        args.controlZoneId, ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to CloseNetwork's DefineControlZoneId.
    /// </summary>
    private void _controlZoneIdDefined(
        object sender,
        ZigbeeIoLib.ControlZoneIdEventArgs args)
    {
        EventHandler<ControlAreaEventArgs> controlZoneIdDefined =
            ControlAreaRemoved;

        if (controlZoneIdDefined == null)
        {
            return;
        }

        controlZoneIdDefined(this, new ControlAreaEventArgs(
                                       args.controlZoneId, ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to AssignControlArea.
    /// </summary>
    private void _addedToControlArea(
        object sender,
        ZigbeeIoLib.ResultEventArgs args)
    {
        EventHandler<DeviceEventArgs> addedToControlArea =
            MemoryRead;

        if (addedToControlArea == null)
        {
            return;
        }

        addedToControlArea(this, new DeviceEventArgs(
                                     ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to SetControlZone.
    /// </summary>
    private void _addedToControlZone(
        object sender,
        ZigbeeIoLib.ResultEventArgs args)
    {
        EventHandler<DeviceEventArgs> addedToControlZone =
            NetworkReset;

        if (addedToControlZone == null)
        {
            return;
        }

        addedToControlZone(this, new DeviceEventArgs(
                                     ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to RemoveNetwork; GetControlAreaProfile converts the library profile.
    /// </summary>
    private void _controlAreaProfileDefined(
        object sender,
        ZigbeeIoLib.ControlAreaProfileEventArgs args)
    {
        EventHandler<ControlAreaProfileEventArgs2> controlAreaProfileDefined =
            GroupRemoved;

        if (controlAreaProfileDefined == null)
        {
            return;
        }

        controlAreaProfileDefined(this, new ControlAreaProfileEventArgs2(
                                          GetControlAreaProfile(args.controlAreaProfile),
                                          ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to ResetNode.
    /// </summary>
    private void _controlAreaPrfileObtained(
        object sender,
        ZigbeeIoLib.ControlAreaProfileEventArgs args)
    {
        EventHandler<ControlAreaProfileEventArgs2> controlAreaProfileObtained =
            GroupAdded;

        if (controlAreaProfileObtained == null)
        {
            return;
        }

        controlAreaProfileObtained(this, new ControlAreaProfileEventArgs2(
                                          GetControlAreaProfile(args.controlAreaProfile),
                                          ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    #endregion

    #region Private Data Access:

    /// <summary>
    /// Fetches all six interfaces plus an initial strategy built from an empty version, so
    /// _resetDongleStrategy is non-null before any port is opened.
    /// </summary>
    private void _initialize()
    {
        _discover = ZigbeeIoLib.ZigbeeIoLib.GetDiscoverInterface();
        _builder = ZigbeeIoLib.ZigbeeIoLib.GetBuildingInterface();
        _grouper = ZigbeeIoLib.ZigbeeIoLib.GetGroupingInterface();
        _deviceProperties = ZigbeeIoLib.ZigbeeIoLib.GetDevicePropertiesInterface();
        _deviceInfo = ZigbeeIoLib.ZigbeeIoLib.GetDeviceInfoInterface(); _memoryBank = ZigbeeIoLib.ZigbeeIoLib.GetMemoryBankInterface();
        _resetDongleStrategy = DongleResetStrategyFactory.Create(
            String.Empty, _deviceProperties);
    }

    /// <summary>
    /// Each of the twenty handlers attached here has a matching detach in terminate, so adding a
    /// handler means adding both lines.
    /// </summary>
    private void subscribe()
    {
        _deviceInfo.SwVersionReturned +=
            dongleIdentified;
        _grouper.ControlZoneIdObtained +=
            _controlZoneIdObtained;
        _discover.ControlAreaQueryResult +=
            _controlAreaQueried;
        _discover.Identified +=
            _identified;
        _discover.NetworkQueried +=
            _networkQueried;
        _builder.DeviceButtonLinked +=
            _deviceButtonLinked;
        _memoryBank.ReadMemoryBankDone +=
            _memoryBankRead;
        _builder.DeviceResetted +=
            _deviceResetted;
        _deviceInfo.DeviceInfoReturned +=
            _deviceInfoReturned;
        _grouper.AddedToControlZone +=
            _addedToControlZone;
        _grouper.ControlAreaProfileDefined +=
            _controlAreaProfileDefined;
        _grouper.AddedToControlArea +=
            _addedToControlArea;
        _builder.DeviceLinked +=
            _deviceLinked;
        _builder.AddedToNetwork +=
            _addedToNetwork;
        _builder.NetworkStarted +=
            _networkStarted;
        _grouper.ControlZoneIdDefined +=
            _controlZoneIdDefined;
        _builder.AreaScanned +=
            _areaScanned;
        _memoryBank.WriteMemoryBankDone +=
            _memoryBankWritten;
        _grouper.ControlAreaProfileObtained +=
            _controlAreaPrfileObtained;

        // Used both for the version query during OpenPort and for ordinary version requests.
        // firmwareVersionReceived tells them apart by NetworkStatus.
        _deviceProperties.VersionNumber +=
            firmwareVersionReceived;
    }

    /// <summary>
    /// Detaches the same twenty handlers that subscribe attached. The order differs, which has no
    /// effect on delegate removal.
    /// </summary>
    private void terminate()
    {
        _deviceProperties.VersionNumber -=
            firmwareVersionReceived;

        _grouper.ControlAreaProfileDefined -=
            _controlAreaProfileDefined;

        _grouper.ControlZoneIdDefined -=
            _controlZoneIdDefined;

        _discover.NetworkQueried -=
            _networkQueried;

        _builder.DeviceButtonLinked -=
            _deviceButtonLinked;

        _builder.AddedToNetwork -=
            _addedToNetwork;

        _builder.DeviceResetted -=
            _deviceResetted;

        _grouper.ControlZoneIdObtained -=
            _controlZoneIdObtained;

        _memoryBank.ReadMemoryBankDone -=
            _memoryBankRead;

        _builder.NetworkStarted -=
            _networkStarted;

        _grouper.ControlAreaProfileObtained -=
            _controlAreaPrfileObtained;

        _memoryBank.WriteMemoryBankDone -=
            _memoryBankWritten;

        _deviceInfo.DeviceInfoReturned -=
            _deviceInfoReturned;

        _discover.ControlAreaQueryResult -=
            _controlAreaQueried;

        _discover.Identified -=
            _identified;

        _grouper.AddedToControlZone -=
            _addedToControlZone;

        _builder.DeviceLinked -=
            _deviceLinked;

        _builder.AreaScanned -=
            _areaScanned;

        _deviceInfo.SwVersionReturned -=
            dongleIdentified;

        _grouper.AddedToControlArea -=
            _addedToControlArea;
    }

    /// <summary>
    /// Started carries no data, so it is raised after each NetworkStatus assignment, once the new
    /// mode can be read.
    /// </summary>
    private void MarkConnectionStatusChanged()
    {
        EventHandler clientCallbacks =
            Started;
        if (clientCallbacks == null) {
            return;
        }
        clientCallbacks(this, new EventArgs());
    }

    /// <summary>
    /// Reply to WriteMemory; the library's data is forwarded together with the mapped result.
    /// </summary>
    private void _memoryBankWritten(object sender, ZigbeeIoLib.WriteMemoryBankDoneEventArgs writeMemoryBankDoneEventArgs)
    {
        EventHandler<RemoveEventArgs> clientCallbacks =
            JoinCompleted;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(
            this,
            new RemoveEventArgs(
                ZigbeeTypeExtensions.ToCommunicationResult(
                    writeMemoryBankDoneEventArgs.Errorcode),
                    writeMemoryBankDoneEventArgs.Data));
    }

    /// <summary>
    /// Reply to ReadMemory.
    /// </summary>
    private void _memoryBankRead(object sender, ZigbeeIoLib.ReadMemoryBankDoneEventArgs readMemoryBankDoneEventArgs)
    {
        EventHandler<MemoryBankEventArgs> clientCallbacks =
            NodeRemoved;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(
            this,
            new MemoryBankEventArgs(
                ZigbeeTypeExtensions.ToCommunicationResult(
                    readMemoryBankDoneEventArgs.Errorcode),
                    readMemoryBankDoneEventArgs.Data));
    }

    /// <summary>
    /// Reply to JoinNetwork. The node list is converted only when PortOpened has listeners.
    /// </summary>
    private void _networkQueried(object sender, ZigbeeIoLib.ZigbeeNodeListEventArgs args)
    {
        EventHandler<AreaScanEventArgs> networkQueried =
                PortOpened;

        if (networkQueried == null)
        {
            return;
        }

        List<ZigbeeNode> nodes =
            GetNodeEnumeration(args.zigbeeNodeList);

        networkQueried(this, new AreaScanEventArgs(
                                 nodes, ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to RegisterControlArea.
    /// </summary>
    private void _controlAreaQueried(
        object sender, ZigbeeIoLib.ControlAreaQueriedEventArgs args)
    {
        EventHandler<ControlAreaQueryEventArgs> controlAreaQueryResult =
                MessageReceived;

        if (controlAreaQueryResult == null)
        {
            return;
        }

        List<ControlAreaNode2> controlAreaNodes =
            GetControlAreaNodeEnumeration(args.controlAreaNodeList);

        controlAreaQueryResult(this, new ControlAreaQueryEventArgs(
                                       controlAreaNodes, ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to both IdentifyNode and IdentifyGroup.
    /// </summary>
    private void _identified(object sender, ZigbeeIoLib.ResultEventArgs args)
    {
        EventHandler<DeviceEventArgs> clientCallbacks = NodeStatusChanged;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(this, new DeviceEventArgs(
                                  ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// The version string is kept only when the result maps to OK. Other results leave the
    /// previous value, which is empty on the first open.
    /// </summary>
    private void firmwareVersionReceived(
        object sender, ZigbeeIoLib.StringEventArgs args)
    {
        Result result =
            ZigbeeTypeExtensions.ToCommunicationResult(args.err);

        // Example: on the first OpenPort the reply maps to Failed, so _dongleFirmwareVersion stays
        // String.Empty and the factory in OpenPort receives it.
        if (result == Result.OK)
        {
            _dongleFirmwareVersion = args.str;
        }

        // During OpenPort, the mode is Connected and the reply only releases the waiting thread,
        // with no client event. In other modes, clients receive ZoneChanged.
        if (NetworkStatus == AdapterInfo.Connected)
        {
            _waitPulse.Pulse();
        }
        else
        {
            // Reached for version requests made after OpenPort, in Ready, or while DisConnected.
            EventHandler<VersionNumberEventArgs> firmwareVersion =
                ZoneChanged;

            if (firmwareVersion == null)
            {
                return;
            }

            firmwareVersion(
                this,
                new VersionNumberEventArgs(
                    args.str,
                    ZigbeeTypeExtensions.ToCommunicationResult(args.err)));
        }
    }

    /// <summary>
    /// Reply to ReadNodeStatus, or its direct call for a dongle node.
    /// </summary>
    private void dongleIdentified(
        object sender, ZigbeeIoLib.StringEventArgs args)
    {
        EventHandler<SwVersionEventArgs> swVersionReturned =
            ZoneAdded;

        if (swVersionReturned == null)
        {
            return;
        }

        swVersionReturned(this, new SwVersionEventArgs(
                                 args.str, ZigbeeTypeExtensions.ToCommunicationResult(args.err)));
    }

    /// <summary>
    /// Reply to ReadNodeInfo for non-dongle nodes. Type, memory bank support and model identifier
    /// are copied from the library data.
    /// </summary>
    private void _deviceInfoReturned(
        object sender, ZigbeeIoLib.DeviceInfoEventArgs args)
    {
        EventHandler<DeviceInfoEventArgs2> clientCallbacks =
                ZoneRemoved;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(this, new DeviceInfoEventArgs2(
                                  ZigbeeTypeExtensions.ToDeviceInfo(args.DeviceInfoData.TypeOfDevice),
                                  args.DeviceInfoData.DeviceSupportsMemoryBanks,
                                  args.DeviceInfoData.ModelIdentifier,
                                  ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to Initialize, carrying the extended PAN id and the converted profile.
    /// </summary>
    private void _addedToNetwork(
        object sender, ZigbeeIoLib.AddToNetworkEventArgs args)
    {
        EventHandler<AddToNetworkResult> clientCallbacks =
            JoinRequested;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(this, new AddToNetworkResult(
                                  args.ExtendedPanId,
            GetControlAreaProfile(args.ControlAreaProfile),
            ZigbeeTypeExtensions.ToCommunicationResult(args.Errorcode)));
    }

    /// <summary>
    /// Reply to ResetNetwork. The conversion matches _networkQueried, but the event raised is
    /// NetworkJoined.
    /// </summary>
    private void _areaScanned(
        object sender, ZigbeeIoLib.ZigbeeNodeListEventArgs args)
    {
        EventHandler<AreaScanEventArgs> networkQueried =
                NetworkJoined;

        if (networkQueried == null)
        {
            return;
        }

        List<ZigbeeNode> nodes =
            GetNodeEnumeration(args.zigbeeNodeList);

        networkQueried(this, new AreaScanEventArgs(
                                 nodes, ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to AddNodeToArea and BindNode.
    /// </summary>
    private void _deviceLinked(
        object sender, ZigbeeIoLib.ResultEventArgs args)
    {
        EventHandler<DeviceEventArgs> clientCallbacks =
            AreaChanged;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(this, new DeviceEventArgs(
                                  ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Reply to Start.
    /// </summary>
    private void _networkStarted(
        object sender, ZigbeeIoLib.NetworkStartedEventArgs args)
    {
        EventHandler<DeviceEventArgs2> clientCallbacks =
            DeviceAnnounced;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(this, new DeviceEventArgs2(
                                  args.extendedPanId, ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// A stopped link is reported as IdentifyStarted whatever its error. While linking runs,
    /// only successful links reach NodeAdded, with the device's IEEE address. Failed
    /// link attempts raise no event.
    /// </summary>
    private void _deviceButtonLinked(
        object sender, ZigbeeIoLib.DeviceButtonLinkedEventArgs args)
    {
        bool linkStopped = args.buttonLinkStopped;

        if (linkStopped)
        {
            EventHandler<DeviceEventArgs> clientCallbacks = IdentifyStarted;
            if (clientCallbacks == null)
            {
                return;
            }

            clientCallbacks(this, new DeviceEventArgs(
                                      ZigbeeTypeExtensions.ToCommunicationResult(args.error)));

            return;
        }

        if (args.error == ZigbeeIoLib.Error.Success)
        {
            EventHandler<ButtonEventArgs> clientCallbacks =
                NodeAdded;

            if (clientCallbacks == null)
            {
                return;
            }

            clientCallbacks(this, new ButtonEventArgs(
                                      args.ieeeAddress));
        }
    }

    /// <summary>
    /// Reply to RemoveNode.
    /// </summary>
    private void _deviceResetted(
        object sender, ZigbeeIoLib.ResultEventArgs args)
    {
        EventHandler<DeviceEventArgs> clientCallbacks =
            IdentifyStopped;

        if (clientCallbacks == null)
        {
            return;
        }

        clientCallbacks(this, new DeviceEventArgs(
                    ZigbeeTypeExtensions.ToCommunicationResult(args.error)));
    }

    /// <summary>
    /// Used by Stop when it cannot query the dongle; the version text is always empty.
    /// </summary>
    private void MarkVersionNumberReceived(Result result)
    {
        EventHandler<VersionNumberEventArgs> versionNumber =
            ZoneChanged;

        if (versionNumber == null)
        {
            return;
        }

        versionNumber(this, new VersionNumberEventArgs(
            String.Empty, result));
    }

    /// <summary>
    /// Passes RoomId, HeartBeatId and ConfigurationId in that argument order. GetControlAreaProfile
    /// maps ControlAreaGroupId, HeartbeatGroupId and ConfigurationGroupId back to those same three
    /// properties.
    /// </summary>
    private ZigbeeIoLib.ControlAreaProfile GetPrimitiveControlAreaProfile(
        ControlAreaProfile2 profile)
    {
        ZigbeeIoLib.ControlAreaProfile
            primitiveControlAreaProfile =
                new ZigbeeIoLib.ControlAreaProfile(profile.RoomId,
                                       profile.HeartBeatId,
                                       profile.ConfigurationId);

        return primitiveControlAreaProfile;
    }

    /// <summary>
    /// Converts the node's Device and Room separately, using the device and profile converters.
    /// </summary>
    private ZigbeeIoLib.ControlAreaNode GetPrimitiveControlAreaNode(
        ControlAreaNode2 node)
    {
        ZigbeeIoLib.ControlAreaNode
            primitiveControlAreaNode =
                new ZigbeeIoLib.ControlAreaNode(
                    GetPrimitiveZigbeeDevice(node.Device),
                    GetPrimitiveControlAreaProfile(node.Room));

        return primitiveControlAreaNode;
    }

    /// <summary>
    /// The device type is always sent as DEVICETYPE_NONE, whatever the node's DeviceType. Only the
    /// IEEE address, PanId and InterPanScanResult are carried over.
    /// </summary>
    private ZigbeeIoLib.ZigBeeNode GetPrimitiveZigbeeDevice(ZigbeeNode device)
    {
        ZigbeeIoLib.ZigBeeNode primitiveZigBeeNode =
            new ZigbeeIoLib.ZigBeeNode(
                device.IeeeAddress, device.PanId,
                ZigbeeIoLib.ZigBeeNode.DeviceType.DEVICETYPE_NONE,
                device.InterPanScanResult);

        return (primitiveZigBeeNode);
    }

    private ControlAreaProfile2 GetControlAreaProfile(
        ZigbeeIoLib.ControlAreaProfile prof)
    {
        return new ControlAreaProfile2 {
            ConfigurationId = prof.ConfigurationGroupId,
            HeartBeatId = prof.HeartbeatGroupId,
            RoomId = prof.ControlAreaGroupId
        };
    }

    /// <summary>
    /// The reverse direction keeps the library's device type, mapped through ToDeviceInfo, and
    /// fills the two text fields with a fixed key and an empty string.
    /// </summary>
    private ZigbeeNode GetZigbeeNode(ZigbeeIoLib.ZigBeeNode node)
    {
        DeviceCategory deviceType =
            ZigbeeTypeExtensions.ToDeviceInfo(node.Devicetype);

        ZigbeeNode ret =
            new ZigbeeNode(node.IeeeAddress, node.ExtendedPanId, deviceType,
            "Info_NoInfoHasBeenRetrieved",
            String.Empty,
            node.InterPanScanResult);

        return ret;
    }

    /// <summary>
    /// One-shot reset callback for OpenPort. Example: reset succeeds → Connected, Started, flag
    /// cleared, pulse, and OpenPort then moves to Ready. Reset fails while Connected → port closed,
    /// DisConnected, Started, flag cleared, pulse.
    /// </summary>
    private void DongleCommunicationModule_StateChanged(object sender, ZigbeeIoLib.StringEventArgs e)
    {
        // Detached first so that a later reset through the same strategy does not run this handler
        // again.
        _resetDongleStrategy.DeviceStateChanged -= DongleCommunicationModule_StateChanged;

        if (e.Errorcode == ZigbeeIoLib.Error.Success)
        {
            NetworkStatus = AdapterInfo.Connected;
            MarkConnectionStatusChanged();
        }
        else if (NetworkStatus != AdapterInfo.DisConnected)
        {
            // The port is closed only if the mode is not already DisConnected.
            ZigbeeIoLib.ZigbeeIoLib.Close();

            NetworkStatus = AdapterInfo.DisConnected;
            MarkConnectionStatusChanged();
        }

        // Cleared before the pulse so that a Stop call arriving after the reset does not wait.
        _resettingDongle = false;

        _waitPulse.Pulse();
    }

    /// <summary>
    /// One-shot handler for RequestDeviceRemoval's reset. It ignores the reset result and only
    /// releases the wait.
    /// </summary>
    private void _dongleRemovedOrResetted(object sender, ZigbeeIoLib.StringEventArgs stringEventArgs)
    {
        _resetDongleStrategy.DeviceStateChanged -= _dongleRemovedOrResetted;

        _waitPulse.Pulse();
    }

    private ZigbeeIoLib.ControlZoneKind GetPrimitiveControlZoneKind(GroupKind kind)
    {
        switch (kind)
        {
            case GroupKind.MultiwayControlZone:
                return ZigbeeIoLib.ControlZoneKind.MultiwayControlZone;
            case GroupKind.OccupancyControlZone:
                return ZigbeeIoLib.ControlZoneKind.OccupancyControlZone;
            // Any other GroupKind throws an ArgumentException with no message.
            default:
                throw new ArgumentException();
        }
    }

    /// <summary>
    /// Returns a new list, empty for an empty input. A null input throws NullReferenceException in
    /// the foreach.
    /// </summary>
    private List<ZigbeeNode> GetNodeEnumeration(
        IEnumerable<ZigbeeIoLib.ZigBeeNode> nodes)
    {
        List<ZigbeeNode> ret = new List<ZigbeeNode>();

        foreach (ZigbeeIoLib.ZigBeeNode node in nodes)
        {
            ret.Add(GetZigbeeNode(node));
        }

        return ret;
    }

    /// <summary>
    /// Same pattern for control area nodes, converting each node's ZigBeeNode and
    /// ControlAreaProfile.
    /// </summary>
    private List<ControlAreaNode2> GetControlAreaNodeEnumeration(
        IEnumerable<ZigbeeIoLib.ControlAreaNode> nodes)
    {
        List<ControlAreaNode2> ret = new List<ControlAreaNode2>();

        foreach (ZigbeeIoLib.ControlAreaNode node in nodes)
        {
            ret.Add(new ControlAreaNode2(
                GetZigbeeNode(node.ZigBeeNode),
                GetControlAreaProfile(node.ControlAreaProfile)));
        }

        return ret;
    }

    #endregion
}
