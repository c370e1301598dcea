/*
 * Runs three network operations over a connection that the NetworkOperation base opens. Two of
 * them read commissioning cluster attributes from one node. A broadcast network address request
 * turns the node's IEEE address into a short address. A match descriptor request for profile
 * 0xC05F and the Commissioning cluster then picks an endpoint, and a Read Attributes command to
 * that endpoint returns either a control zone id or the three group ids of a control area profile.
 * The third operation draws random group ids, broadcasts a Get Group Membership query and drops
 * any id a device reports. Each class hooks ZclCommandReceived in OnConnectSuccess, unhooks it in
 * OnCleanup and hands its result to the caller's callback there, while a private State field
 * decides which asynchronous replies still count.
 */
namespace ZigbeeIoLib.Operations
{
    using System;
    using System.Collections.Generic;
    using ZigBee;
    using ZigBee.Zcl;
    using ZigBee.Zcl.CommissioningCluster;
    using ZigBee.Zcl.Foundation;
    using ZigBee.Zcl.GroupsCluster;
    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;
    using global::ZigbeeIoLib.Proxies;

    /// <summary>
    /// Finds the multiway or occupancy control zone id stored on a control area node. The id ends
    /// up in controlZoneId and reaches the caller through the callback run in OnCleanup.
    /// </summary>
    internal class ObtainControlZoneIdOperation : NetworkOperation
    {
        #region Private constants
        const Int32 INVALID_GROUP_ID = 0;
        #endregion constants

        System.EventHandler<ControlZoneIdEventArgs> obtainGroupIdCallback;
        ControlAreaNode areaNode;
        ControlZoneKind controlZoneKind;

        #region State management
        /// <summary>
        /// Steps of the exchange in order. Idle is both the field's start value and the value
        /// ConcludeOperation sets, so each reply handler checks for the state it expects and
        /// ignores anything that arrives afterwards.
        /// </summary>
        enum State
        {
            Idle,
            ResolveNetworkAddress,
            FindEndpoint,
            ReadAttribute,
            Completed
        }
        State state;
        #endregion State management

        /// <summary>
        /// Sequence number of the latest Read Attributes request. Replies carrying any other
        /// number, such as a late answer to the first attempt after a retry, are ignored.
        /// </summary>
        byte sequenceNumber;
        UInt16 deviceNetworkAddress;
        Byte targetCommissioningEndpoint;
        /// <summary>
        /// True only between the first read and its first timeout, so the read is sent at most
        /// twice.
        /// </summary>
        Boolean retry;
        UInt16 controlZoneId;

        public ObtainControlZoneIdOperation(IActionRunner actionRunner,
                                            IConnectionController connectionController,
                                            ControlAreaNode controlAreaNode,
                                            ControlZoneKind controlZoneKind,
                                            System.EventHandler<ControlZoneIdEventArgs> callback)
            : base(actionRunner, connectionController, controlAreaNode.ZigBeeNode.ExtendedPanId)
        {
            this.areaNode = controlAreaNode;
            this.controlZoneKind = controlZoneKind;
            this.obtainGroupIdCallback = callback;
        }

        /// <summary>
        /// Subscribes before sending anything so the later Read Attributes reply cannot be missed.
        /// The node is reached by broadcast because only its IEEE address is known at this point.
        /// </summary>
        protected override void OnConnectSuccess()
        {
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;
            NwkAddressReq(Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0), this.areaNode.ZigBeeNode.IeeeAddress);
            state = State.ResolveNetworkAddress;
        }
        protected override void OnConnectFailure()
        {
        }
        protected override void OnInterrupt()
        {
        }
        /// <summary>
        /// Resets the state before unsubscribing so no handler acts during teardown. The callback
        /// then gets the current controlZoneId with Error.ERR_OK and is cleared, and the base
        /// cleanup runs last.
        /// </summary>
        protected override void OnCleanup()
        {
            this.state = State.Idle;
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;

            this.obtainGroupIdCallback.Invoke(this, new ControlZoneIdEventArgs(this.controlZoneId, Error.ERR_OK));
            this.obtainGroupIdCallback = null;
            base.OnCleanup();
        }
        
        #region Async callbacks
        /// <summary>
        /// On success, stores the short address and asks the device itself, with that same address
        /// as the address of interest, which endpoint supports profile 0xC05F with the
        /// Commissioning cluster. Any error code fails the operation.
        /// </summary>
        void NwkAddressRsp(Object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            if (state == State.ResolveNetworkAddress)
            {
                if (e.Errorcode == Error.ERR_OK)
                {
                    this.deviceNetworkAddress = e.NetworkAddressRemoteDevice;
                    MatchDescReq(Address.Short(this.deviceNetworkAddress), this.deviceNetworkAddress, 0xC05F, (ushort)ZclClusterId.Commissioning);
                    this.state = State.FindEndpoint;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        /// <summary>
        /// Takes the first matching endpoint when the list is not empty; an error or an empty list
        /// fails the operation. The read is sent and the single retry armed before the state moves
        /// to ReadAttribute.
        /// </summary>
        void MatchDescRsp(Object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            if (state == State.FindEndpoint)
            {
                if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                {
                    this.targetCommissioningEndpoint = e.MatchList[0];
                    ReadControlZoneIdAttribute();
                    this.retry = true;
                    this.state = State.ReadAttribute;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        /// <summary>
        /// Covers only the outgoing send. A non-success status fails the operation, while success
        /// leaves the operation waiting for the reply or the timer.
        /// </summary>
        void ZclResultCallback(Object sender, ZclResultCallbackEventArgs e)
        {
            if (state == State.ReadAttribute)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        /// <summary>
        /// Accepts only a ReadAttributesResponse whose sequence number matches the latest request.
        /// It must carry exactly one attribute with a value, from the Commissioning cluster, of
        /// type UInt16, with id 0x4050 for a multiway zone or 0x4040 for an occupancy zone, and its
        /// text must parse as UInt16. Any other matching response, including one for another
        /// ControlZoneKind, fails the operation.
        /// </summary>
        void HandleZclCommandReceived(Object sender, ZclCommandReceivedEventArgs e)
        {
            if (state != State.ReadAttribute)
            {
                return;
            }

            ReadAttributesResponse readAttributesResponse = e.zclCommand.As<ReadAttributesResponse>();
            if (readAttributesResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
            {
                bool ok = false;
                if (readAttributesResponse.Attributes.Length == 1)
                {
                    ZclAttribute theAttribute = readAttributesResponse.Attributes[0];

                    if (theAttribute.Value != null)
                    {
                        switch (this.controlZoneKind)
                        {
                            case ControlZoneKind.MultiwayControlZone:
                                if (theAttribute.ClusterId == ZclClusterId.Commissioning &&
                                    theAttribute.AttributeId == 0x4050 &&
                                    theAttribute.Value.Type == ZclDataType.UInt16)
                                {
                                    // TryParse writes straight into controlZoneId, which is what
                                    // the callback later reports; a failed parse stores zero
                                    // there.
                                    ok = UInt16.TryParse(theAttribute.Value.ToString(), out controlZoneId);
                                }
                                break;

                            case ControlZoneKind.OccupancyControlZone:
                                if (theAttribute.ClusterId == ZclClusterId.Commissioning &&
                                    theAttribute.AttributeId == 0x4040 &&
                                    theAttribute.Value.Type == ZclDataType.UInt16)
                                {
                                    ok = UInt16.TryParse(theAttribute.Value.ToString(), out controlZoneId);
                                }
                                break;
                        }
                    }
                }

                if (ok)
                {
                    this.ConcludeOperation(OperationEventType.OperationCompleted);
                    return;
                }

                ConcludeOperation(OperationEventType.OperationFailed);
            }
        }
        /// <summary>
        /// Timeouts matter only while reading. The first timeout resends the request under a new
        /// sequence number and clears retry; the second fails the operation.
        /// </summary>
        void HandleZclTimeout()
        {
            switch (state)
            {
                case State.ReadAttribute:
                    if (retry)
                    {
                        ReadControlZoneIdAttribute();
                        retry = false;
                    }
                    else
                    {
                        this.ConcludeOperation(OperationEventType.OperationFailed);
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion Async callbacks

        void NwkAddressReq(Address destAddr, UInt64 ieeeAddrOfInterest)
        {
            this.ConnectionHandle.Dongle.Zdp.NwkAddrReq(destAddr, ieeeAddrOfInterest, this.ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(NwkAddressRsp));
        }
        void MatchDescReq(Address destAddr, UInt16 nwkAddrOfInterest, UInt16 profileId, UInt16 clusterId)
        {
            this.ConnectionHandle.Dongle.Zdp.MatchDescReq(destAddr, nwkAddrOfInterest, profileId, clusterId, this.ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(MatchDescRsp));
        }
        /// <summary>
        /// Takes a fresh sequence number for every attempt and picks MultiwayIdAttribute or
        /// ControlZoneIdAttribute by kind. It sends the read to the chosen endpoint at the device's
        /// short address and then starts the base timer with HandleZclTimeout.
        /// </summary>
        void ReadControlZoneIdAttribute()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            ZclAttribute theAttribute = null;
            switch (this.controlZoneKind)
            {
                case ControlZoneKind.MultiwayControlZone:
                    theAttribute = new MultiwayIdAttribute();
                    break;

                case ControlZoneKind.OccupancyControlZone:
                    theAttribute = new ControlZoneIdAttribute();
                    break;
            }
            ZclCommand readAttributes = new ReadAttributes(this.sequenceNumber, theAttribute);

            SendZclCommand(Address.Short(this.deviceNetworkAddress, this.targetCommissioningEndpoint), readAttributes);

            Timer.Start(HandleZclTimeout, ZclTimeout);
        }
        /// <summary>
        /// Sends through the dongle with the fixed argument 20. The send status comes back through
        /// the action runner to ZclResultCallback.
        /// </summary>
        void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            this.ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 20, zclCommand, this.ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(ZclResultCallback));
        }
        /// <summary>
        /// Raises the operation event only on the first call. Because it moves the state to Idle,
        /// later replies, timeouts or conclusions are ignored.
        /// </summary>
        void ConcludeOperation(OperationEventType eventType)
        {
            if (state != State.Idle)
            {
                state = State.Idle;
                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }
    }

    /// <summary>
    /// Reads the control area, heartbeat and configuration group ids from a node's commissioning
    /// endpoint in one request. It returns them as a ControlAreaProfile through the callback run in
    /// OnCleanup.
    /// </summary>
    internal class ObtainControlAreaProfileOperation : NetworkOperation
    {
        #region Private constants
        const Int32 INVALID_GROUP_ID = 0;
        #endregion constants

        System.EventHandler<ControlAreaProfileEventArgs> obtainControlAreaProfileCallback;
        ZigBeeNode zigBeeNode;

        #region State management
        enum State
        {
            Idle,
            ResolveNetworkAddress,
            FindEndpoint,
            ReadAttributes,
            Completed
        }
        State state;
        #endregion State management

        byte sequenceNumber;
        UInt16 deviceNetworkAddress;
        Byte targetCommissioningEndpoint;
        Boolean retry;
        ControlAreaProfile controlAreaProfile;

        public ObtainControlAreaProfileOperation(IActionRunner actionRunner,
                                         IConnectionController connectionController,
                                         ZigBeeNode zigBeeNode,
                                         System.EventHandler<ControlAreaProfileEventArgs> callback)
            : base(actionRunner, connectionController, zigBeeNode.ExtendedPanId)
        {
            this.zigBeeNode = zigBeeNode;
            this.obtainControlAreaProfileCallback = callback;
        }

        /// <summary>
        /// Subscribes first, then broadcasts the network address request for the node's IEEE
        /// address, because its short address is not yet known.
        /// </summary>
        protected override void OnConnectSuccess()
        {
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;
            NwkAddressReq(Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0), this.zigBeeNode.IeeeAddress);
            state = State.ResolveNetworkAddress;
        }
        protected override void OnConnectFailure()
        {
        }
        protected override void OnInterrupt()
        {
        }
        /// <summary>
        /// Sets the state to Idle, unsubscribes, reports controlAreaProfile with Error.ERR_OK,
        /// clears the callback, and then runs the base cleanup.
        /// </summary>
        protected override void OnCleanup()
        {
            this.state = State.Idle;
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;

            this.obtainControlAreaProfileCallback.Invoke(this, new ControlAreaProfileEventArgs(this.controlAreaProfile, Error.ERR_OK));
            this.obtainControlAreaProfileCallback = null;
            base.OnCleanup();
        }

        #region Async callbacks
        /// <summary>
        /// Stores the resolved short address, then asks that device for an endpoint with profile
        /// 0xC05F and the Commissioning cluster. An error code fails the operation.
        /// </summary>
        void NwkAddressRsp(Object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            if (state == State.ResolveNetworkAddress)
            {
                if (e.Errorcode == Error.ERR_OK)
                {
                    this.deviceNetworkAddress = e.NetworkAddressRemoteDevice;
                    MatchDescReq(Address.Short(this.deviceNetworkAddress), this.deviceNetworkAddress, 0xC05F, (ushort)ZclClusterId.Commissioning);
                    this.state = State.FindEndpoint;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        /// <summary>
        /// Uses the first endpoint in a non-empty match list, sends the three-attribute read and
        /// allows one resend. Otherwise the operation fails.
        /// </summary>
        void MatchDescRsp(Object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            if (state == State.FindEndpoint)
            {
                if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                {
                    this.targetCommissioningEndpoint = e.MatchList[0];
                    ReadControlAreaConfigurationAttributes();
                    this.retry = true;
                    this.state = State.ReadAttributes;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        void ZclResultCallback(Object sender, ZclResultCallbackEventArgs e)
        {
            if (state == State.ReadAttributes)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        /// <summary>
        /// Handles a ReadAttributesResponse only when its sequence number matches the latest
        /// request. Every Commissioning attribute with a value whose text parses as UInt16 is
        /// sorted by id: 0x4030 goes into ControlAreaGroupId, 0x4031 into HeartbeatGroupId and
        /// 0x4032 into ConfigurationGroupId. Unlike the zone id read, the data type is not checked,
        /// and other ids are skipped.
        /// </summary>
        void HandleZclCommandReceived(Object sender, ZclCommandReceivedEventArgs e)
        {
            if (state != State.ReadAttributes)
            {
                return;
            }

            ReadAttributesResponse readAttributesResponse = e.zclCommand.As<ReadAttributesResponse>();
            if (readAttributesResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
            {
                bool controlAreaGroupIdFound = false;
                bool heartbeatGroupIdFound = false;
                bool configurationGroupIdFound = false;
                // Rebuilt with all three ids set to zero for each matching response. If an id
                // appears twice, the later value overwrites the earlier one.
                this.controlAreaProfile = new ControlAreaProfile(0, 0, 0);
                foreach (ZclAttribute theAttribute in readAttributesResponse.Attributes)
                {
                    if ((theAttribute.Value != null) && (theAttribute.ClusterId == ZclClusterId.Commissioning))
                    {
                        UInt16 groupId;
                        bool ok = UInt16.TryParse(theAttribute.Value.ToString(), out groupId);
                        if (ok)
                        {
                            switch (theAttribute.AttributeId)
                            {
                                case 0x4030:
                                    this.controlAreaProfile.ControlAreaGroupId = groupId;
                                    controlAreaGroupIdFound = true;
                                    break;

                                case 0x4031:
                                    this.controlAreaProfile.HeartbeatGroupId = groupId;
                                    heartbeatGroupIdFound = true;
                                    break;

                                case 0x4032:
                                    this.controlAreaProfile.ConfigurationGroupId = groupId;
                                    configurationGroupIdFound = true;
                                    break;
                            }
                        }
                    }
                }

                // All three ids are required. For example, a response with 0x4030 and 0x4031 but
                // no parsable 0x4032 fails the operation, even though two fields of the profile
                // are already filled.
                if (controlAreaGroupIdFound && heartbeatGroupIdFound && configurationGroupIdFound)
                {
                    this.ConcludeOperation(OperationEventType.OperationCompleted);
                    return;
                }

                ConcludeOperation(OperationEventType.OperationFailed);
            }
        }
        /// <summary>
        /// The first timeout resends the three-attribute read under a new sequence number, and a
        /// second timeout fails the operation. Timeouts in other states are ignored.
        /// </summary>
        void HandleZclTimeout()
        {
            switch (state)
            {
                case State.ReadAttributes:
                    if (retry)
                    {
                        ReadControlAreaConfigurationAttributes();
                        retry = false;
                    }
                    else
                    {
                        this.ConcludeOperation(OperationEventType.OperationFailed);
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion Async callbacks

        void NwkAddressReq(Address destAddr, UInt64 ieeeAddrOfInterest)
        {
            this.ConnectionHandle.Dongle.Zdp.NwkAddrReq(destAddr, ieeeAddrOfInterest, this.ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(NwkAddressRsp));
        }
        void MatchDescReq(Address destAddr, UInt16 nwkAddrOfInterest, UInt16 profileId, UInt16 clusterId)
        {
            this.ConnectionHandle.Dongle.Zdp.MatchDescReq(destAddr, nwkAddrOfInterest, profileId, clusterId, this.ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(MatchDescRsp));
        }
        /// <summary>
        /// Requests ControlAreaIdAttribute, HeartbeatIdAttribute and ConfigurationIdAttribute in
        /// one Read Attributes command under a fresh sequence number, then starts the base timer.
        /// </summary>
        void ReadControlAreaConfigurationAttributes()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            ZclCommand readAttributes = new ReadAttributes(this.sequenceNumber, new ControlAreaIdAttribute(), new HeartbeatIdAttribute(), new ConfigurationIdAttribute());
            SendZclCommand(Address.Short(this.deviceNetworkAddress, this.targetCommissioningEndpoint), readAttributes);

            Timer.Start(HandleZclTimeout, ZclTimeout);
        }
        void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            this.ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 20, zclCommand, this.ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(ZclResultCallback));
        }
        /// <summary>
        /// Concludes once: the first call sets Idle and raises the event, and later calls do
        /// nothing.
        /// </summary>
        void ConcludeOperation(OperationEventType eventType)
        {
            if (state != State.Idle)
            {
                state = State.Idle;
                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }
    }

    /// <summary>
    /// Collects up to MAX_GROUP_ID_COUNT random group ids that no router or coordinator reports as
    /// in use. It broadcasts Get Group Membership for candidate ids and replaces any that are
    /// reported, until a timeout passes with no shortfall.
    /// </summary>
    internal class CreateGroupIdOperation : NetworkOperation
    {
        #region Private constants
        /// <summary>
        /// Candidate ids are drawn from 0x0014 to 0xFEFF inclusive.
        /// </summary>
        const Int32 GROUP_ID_MIN = 0x0014;
        const Int32 GROUP_ID_MAX = 0xFEFF;
        #endregion constants

        /// <summary>
        /// Requested counts above this are cut down to it in the constructor.
        /// </summary>
        public const Int32 MAX_GROUP_ID_COUNT = 20;

        #region State management
        enum State
        {
            Idle,
            TryNewGroupIds,
            Completed
        }
        State state;
        #endregion State management
        
        byte sequenceNumber;
        int groupCount;
        System.EventHandler<GroupIdCreatedEventArgs> createGroupIdCallback;
        /// <summary>
        /// Ids handed out so far. Candidates are added when sent and removed when a device reports
        /// them.
        /// </summary>
        List<UInt16> createdIdList;
        HashSet<UInt16> tryList;
        /// <summary>
        /// Every id tried during this operation, including rejected ones, so that no id is drawn
        /// twice.
        /// </summary>
        HashSet<UInt16> blackList;

        Random randomGenerator = new Random();

        /// <summary>
        /// Caps groupCount at MAX_GROUP_ID_COUNT, so a request for 50 asks for 20.
        /// </summary>
        public CreateGroupIdOperation(IActionRunner actionRunner,
                                         IConnectionController connectionController,
                                         UInt64 extendedPanId,
                                         int groupCount,
                                         System.EventHandler<GroupIdCreatedEventArgs> callback)
            : base(actionRunner, connectionController, extendedPanId)
        {
            if (groupCount <= MAX_GROUP_ID_COUNT)
            {
                this.groupCount = groupCount;
            }
            else
            {
                this.groupCount = MAX_GROUP_ID_COUNT;
            }
            this.createGroupIdCallback = callback;
            this.createdIdList = new List<UInt16>(groupCount);
            this.tryList = new HashSet<UInt16>();
            this.blackList = new HashSet<UInt16>();
        }

        /// <summary>
        /// A count of zero or less completes at once with an empty list. The state is set to
        /// Completed first because ConcludeOperation does nothing while the state is Idle, the
        /// field's start value.
        /// </summary>
        protected override void OnConnectSuccess()
        {
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;

            if (groupCount > 0)
            {
                TryNewGroupIds();
                state = State.TryNewGroupIds;
            }
            else
            {
                state = State.Completed;
                this.ConcludeOperation(OperationEventType.OperationCompleted);
            }
        }
        protected override void OnConnectFailure()
        {
        }
        protected override void OnInterrupt()
        {
        }
        /// <summary>
        /// Passes a copy of createdIdList with Error.ERR_OK, then nulls the callback so it runs at
        /// most once even if cleanup repeats.
        /// </summary>
        protected override void OnCleanup()
        {
            this.state = State.Idle;
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;

            if (createGroupIdCallback != null)
            {
                this.createGroupIdCallback.Invoke(this, new GroupIdCreatedEventArgs(new List<UInt16>(createdIdList), Error.ERR_OK));
                this.createGroupIdCallback = null;
            }

            base.OnCleanup();
        }
        
        #region Async callbacks
        /// <summary>
        /// Writes a trace line. A failed send of the membership query fails the operation.
        /// </summary>
        void ZclResultCallback(Object sender, ZclResultCallbackEventArgs e)
        {
            Console.WriteLine("ZclResultCallback; state = " + state + "; zclStatus = " + e.zclStatus);
            if (state == State.TryNewGroupIds)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        /// <summary>
        /// Several devices may answer the one broadcast. Every GetGroupMembershipResponse with the
        /// current sequence number removes the ids it lists from createdIdList, which frees those
        /// slots for the next round.
        /// </summary>
        void HandleZclCommandReceived(Object sender, ZclCommandReceivedEventArgs e)
        {
            Console.WriteLine("HandleZclCommandReceived; state = " + state + "; zclCmd = " + e.zclCommand);
            if (state != State.TryNewGroupIds)
            {
                return;
            }

            GetGroupMembershipResponse getGroupMembershipResponse = e.zclCommand.As<GetGroupMembershipResponse>();
            if (getGroupMembershipResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
            {
                foreach (UInt16 groupId in getGroupMembershipResponse.GroupList)
                {
                    createdIdList.Remove(groupId);
                }
            }
        }
        /// <summary>
        /// A timeout closes a round: if replies removed ids, a new round draws replacements;
        /// otherwise the operation completes. For example, with groupCount 3, candidates 0x1234,
        /// 0x2345 and 0x3456 are sent and one device reports 0x2345. At timeout the list holds two
        /// ids, so one new id not among the three is drawn and sent, and if nobody reports it, the
        /// next timeout finds three and completes.
        /// </summary>
        void HandleZclTimeout()
        {
            Console.WriteLine("HandleZclTimeout; state = " + state);
            switch (state)
            {
                case State.TryNewGroupIds:
                    if (createdIdList.Count < groupCount)
                    {
                        TryNewGroupIds();
                    }
                    else
                    {
                        this.ConcludeOperation(OperationEventType.OperationCompleted);
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion Async callbacks

        void TryNewGroupIds()
        {
            // Sizes the request to the shortfall, groupCount minus createdIdList.Count.
            UInt16[] tryArray = new UInt16[groupCount - createdIdList.Count];

            for (int i = 0; i < tryArray.Length; )
            {
                // Random.Next excludes its upper bound, hence GROUP_ID_MAX + 1 so that 0xFEFF
                // itself can be drawn.
                UInt16 groupId = (UInt16)randomGenerator.Next(GROUP_ID_MIN, GROUP_ID_MAX + 1);
                // A blacklisted draw is thrown away without advancing i, so the loop keeps drawing
                // until enough untried ids are found.
                if (blackList.Contains(groupId))
                {
                    continue;
                }
                tryArray[i] = groupId;
                // Counted as created right away; only a membership report removes it.
                createdIdList.Add(groupId);
                blackList.Add(groupId);
                i++;
            }

            // A new sequence number for each round means replies to an earlier round no longer
            // match.
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            ZclCommand getGroupMembership = new GetGroupMembership(this.sequenceNumber, tryArray);

            // ensure unique group-ids in the entire network
            SendZclCommand(Address.Broadcast(BroadcastMode.RoutersAndCoordinators, 0), getGroupMembership);

            // Each round waits one ZclTimeout for reports before HandleZclTimeout decides.
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }
        /// <summary>
        /// Sends with the fixed argument 20, and its status arrives at ZclResultCallback.
        /// </summary>
        void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            this.ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 20, zclCommand, this.ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(ZclResultCallback));
        }
        /// <summary>
        /// Raises the event only on the first call; setting Idle makes later replies and timeouts
        /// no-ops.
        /// </summary>
        void ConcludeOperation(OperationEventType eventType)
        {
            if (state != State.Idle)
            {
                state = State.Idle;
                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }
    }
}
