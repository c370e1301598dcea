/*
 * Assigns a ZigBee node to a control zone, and the steps depend on ControlZoneKind. Every kind
 * first resolves the node's short address by broadcast and finds its commissioning endpoint. For
 * an occupancy zone, the operation reads the node's control area and current zone ids. If the zone
 * changes, it broadcasts GetAreaAssignment to learn whether another device still uses the old
 * zone. It then multicasts GetAdditionalAreaList to the control area group and merges the returned
 * area lists. After writing the new zone id, it multicasts an updated list when the list changed,
 * then restarts the node. Other kinds only write the id as a multiway attribute and restart.
 * Unicast steps fail after one retry, while multicast steps gather replies until a fixed timer
 * moves them on. OnCleanup reports ERR_OK or ERR_FAILED to the callback.
 */
namespace ZigbeeIoLib.Operations
{
    using System;
    using System.Collections.Generic;
    using ZigBee;
    using ZigBee.Zcl;
    using ZigBee.Zcl.Foundation;
    using ZigBee.Zcl.AreaAssignmentCluster;
    using ZigBee.Zcl.CommissioningCluster;
    using ZigBee.Zcl.MonitorConfigurationCluster;
    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;
    using global::ZigbeeIoLib.Proxies;

    /// <summary>
    /// Operation for adding to control zone
    /// </summary>
    internal class AddToControlZoneOperation : NetworkOperation
    {
        /// <summary>
        /// Window in milliseconds that each multicast step collects replies before
        /// HandleZclMulticastTimeout advances. Expiry of this window is the normal way these steps
        /// end, not a failure.
        /// </summary>
        private const int ZCL_MULTICAST_TIMEOUT = 1500;
        private const int INVALID_GROUP_ID = 0;

        /// <summary>
        /// Current step. Handlers act only in matching states, and Idle means the operation has
        /// concluded or not started.
        /// </summary>
        private State state;
        private ControlZoneKind controlZoneKind;
        private ZigBeeNode zigBeeNode;
        private EventHandler<ResultEventArgs> addToControlZoneCallback;
        /// <summary>
        /// Read by OnCleanup. Only OperationCompleted maps to ERR_OK, and any other value maps to
        /// ERR_FAILED.
        /// </summary>
        private OperationEventType operationEventType;

        private ushort deviceNetworkAddress;
        /// <summary>
        /// New zone id. It is written to the node and added to the merged area list.
        /// </summary>
        private ushort controlZoneId;
        /// <summary>
        /// Zone id read from the node before the change. It stays 0 when the response lacks the
        /// attribute.
        /// </summary>
        private ushort controlZoneIdOld;
        /// <summary>
        /// Control area id read from the node. It is the group address for both multicasts and the
        /// filter for area list replies.
        /// </summary>
        private ushort controlAreaId;
        private byte targetCommissioningEndpoint;
        /// <summary>
        /// Sequence number of the latest request. Replies with any other number are ignored,
        /// including late replies to an earlier attempt.
        /// </summary>
        private byte sequenceNumber;
        /// <summary>
        /// Grants one resend to the unicast steps handled by HandleZclTimeout.
        /// </summary>
        private bool retry;
        /// <summary>
        /// Source endpoint of the most recent GetAreaAssignment response.
        /// </summary>
        private byte endPoint;
        /// <summary>
        /// Area id to drop from the merged list. It starts as the old zone id and becomes 0 when
        /// another device still reports that zone, and removing 0 normally changes nothing.
        /// </summary>
        private ushort toBeRemovedId;

        /// <summary>
        /// Union of area lists from the control area group. A new set is created on each successful
        /// connect.
        /// </summary>
        private HashSet<ushort> areaList;

        private enum State
        {
            Idle,
            ResolveNetworkAddress,
            FindEndpoint,
            ReadControlAreaAndZoneAttribute,
            GetAreaAssignment,
            ReadMonitorConfiguration,
            WriteControlZoneAttribute,
            WriteMonitorConfiguration,
            SendRestartDevice,
            Completed
        }

        /// <summary>
        /// AddToControlZone Operation
        /// </summary>
        /// <param name="actionRunner">
        /// Action Runner
        /// </param>
        /// <param name="connectionController">
        /// Connection Controller
        /// </param>
        /// <param name="zigBeeNode">
        /// Zigbee Node
        /// </param>
        /// <param name="controlZoneKind">
        /// Kind of Control Zone
        /// </param>
        /// <param name="controlZoneId">
        /// Control Zone Id
        /// </param>
        /// <param name="callback">
        /// Callback
        /// </param>
        public AddToControlZoneOperation(IActionRunner actionRunner, IConnectionController connectionController, ZigBeeNode zigBeeNode, ControlZoneKind controlZoneKind, ushort controlZoneId, EventHandler<ResultEventArgs> callback)
            : base(actionRunner, connectionController, zigBeeNode.ExtendedPanId)
        {
            this.addToControlZoneCallback = callback;
            this.controlZoneKind = controlZoneKind;
            this.controlZoneId = controlZoneId;
            this.zigBeeNode = zigBeeNode;
            this.state = State.Idle;

            // A Unknown kind fails once connected. ConcludeOperation returns early while the state is
            // Idle, so this call only records nothing, and no event is raised from the
            // constructor.
            if (ControlZoneKind.Unknown == this.controlZoneKind)
            {
                this.ConcludeOperation(OperationEventType.OperationFailed);
            }
        }

        /// <summary>
        /// OnConnectSuccess
        /// </summary>
        protected override void OnConnectSuccess()
        {
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived += this.HandleZclCommandReceived;

            // The state is set to Completed first because ConcludeOperation ignores calls made
            // while Idle. Without that, the failure would never be recorded or raised, and no
            // request is sent for an Unknown kind.
            if (ControlZoneKind.Unknown == this.controlZoneKind)
            {
                this.state = State.Completed;
                this.ConcludeOperation(OperationEventType.OperationFailed);
                return;
            }

            // The short address is not known yet, so the node is looked up by IEEE address through
            // a broadcast.
            this.NwkAddressReq(Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0), this.zigBeeNode.IeeeAddress);
            this.areaList = new HashSet<ushort>();

            this.state = State.ResolveNetworkAddress;
        }

        /// <summary>
        /// OnConnectFailure
        /// </summary>
        protected override void OnConnectFailure()
        {
        }

        /// <summary>
        /// OnInterrupt
        /// </summary>
        protected override void OnInterrupt()
        {
        }

        /// <summary>
        /// OnCleanup
        /// </summary>
        protected override void OnCleanup()
        {
            // Setting Idle first makes late handler calls and ConcludeOperation do nothing during
            // cleanup.
            this.state = State.Idle;

            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= this.HandleZclCommandReceived;

            if (OperationEventType.OperationCompleted == this.operationEventType)
            {
                this.addToControlZoneCallback(this, new ResultEventArgs(Error.ERR_OK));
            }
            else
            {
                this.addToControlZoneCallback(this, new ResultEventArgs(Error.ERR_FAILED));
            }

            this.addToControlZoneCallback = null;

            base.OnCleanup();
        }

        private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            if (this.state == State.ResolveNetworkAddress)
            {
                if (e.Errorcode == 0)
                {
                    this.deviceNetworkAddress = e.NetworkAddressRemoteDevice;

                    // Queries the node itself, with 0xc05f as the profile id and the commissioning
                    // cluster id.
                    this.MatchDescReq(Address.Short(this.deviceNetworkAddress), this.deviceNetworkAddress, 0xc05f, (ushort)ZclClusterId.Commissioning);
                    this.state = State.FindEndpoint;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            if (this.state == State.FindEndpoint)
            {
                // An empty match list fails. Only the first matching endpoint is used.
                if (e.Errorcode == 0 && e.MatchList.Count >= 1)
                {
                    this.targetCommissioningEndpoint = e.MatchList[0];

                    // Only occupancy zones read the current area and zone. All other kinds go
                    // straight to writing the id.
                    if (this.controlZoneKind == ControlZoneKind.OccupancyControlZone)
                    {
                        this.ReadControlAreaAndZoneAttribute();

                        this.retry = true;
                        this.state = State.ReadControlAreaAndZoneAttribute;
                    }
                    else
                    {
                        this.WriteControlZoneAttribute();

                        this.retry = true;
                        this.state = State.WriteControlZoneAttribute;
                    }
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        private void ZclResultCallback(object sender, ZclResultCallbackEventArgs e)
        {
            // Transmission failure in any ZCL step ends the operation. A successful send waits for
            // the response or a timer.
            if (this.state == State.ReadControlAreaAndZoneAttribute || this.state == State.GetAreaAssignment || this.state == State.ReadMonitorConfiguration || this.state == State.WriteControlZoneAttribute || this.state == State.WriteMonitorConfiguration || this.state == State.SendRestartDevice)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// Ends the multicast collection steps when their window closes. GetAreaAssignment moves on
        /// to read the area lists. ReadMonitorConfiguration moves on to write the zone id with a
        /// fresh retry. WriteMonitorConfiguration moves on to restart. If this handler runs while
        /// in WriteControlZoneAttribute, it also proceeds to restart.
        /// </summary>
        private void HandleZclMulticastTimeout()
        {
            switch (this.state)
            {
                case State.GetAreaAssignment:
                    this.ReadMonitorConfiguration();
                    this.state = State.ReadMonitorConfiguration;
                    break;
                case State.ReadMonitorConfiguration:
                    this.retry = true;
                    this.WriteControlZoneAttribute();
                    this.state = State.WriteControlZoneAttribute;
                    break;
                case State.WriteMonitorConfiguration:
                    this.retry = true;
                    this.SendRestartDevice();
                    this.state = State.SendRestartDevice;
                    break;
                case State.WriteControlZoneAttribute:
                    this.retry = true;
                    this.SendRestartDevice();
                    this.state = State.SendRestartDevice;
                    break;
            }
        }

        private void HandleZclCommandReceived(object sender, ZclCommandReceivedEventArgs e)
        {
            switch (this.state)
            {
                case State.ReadControlAreaAndZoneAttribute:
                    var response = e.zclCommand.As<ReadAttributesResponse>();

                    // Only a read response carrying the current sequence number is processed.
                    if (response != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
                    {
                        bool controlZoneFound = false;
                        // Both ids are reset before parsing so that an attribute absent from the
                        // response leaves 0.
                        this.controlZoneIdOld = 0;
                        bool controlAreaFound = false;
                        this.controlAreaId = 0;

                        foreach (var attribute in response.Attributes)
                        {
                            // Only non-null values from the commissioning cluster are considered.
                            // Each value is parsed from its string form, so 12 becomes "12" and
                            // then 12, while values that do not fit a ushort are skipped.
                            if (attribute.Value != null && attribute.ClusterId == ZclClusterId.Commissioning)
                            {
                                ushort attributeValue;

                                if (ushort.TryParse(attribute.Value.ToString(), out attributeValue))
                                {
                                    switch (attribute.AttributeId)
                                    {
                                        // Attribute 0x4030 fills the control area id, and
                                        // attribute 0x4040 fills the old zone id.
                                        case 0x4030:
                                            this.controlAreaId = attributeValue;
                                            controlAreaFound = true;
                                            break;
                                        case 0x4040:
                                            this.controlZoneIdOld = attributeValue;
                                            controlZoneFound = true;
                                            break;
                                    }
                                }
                            }
                        }

                        // Both attributes must be present. If either is missing, the break below
                        // is skipped and the operation fails.
                        if (controlZoneFound)
                        {
                            if (controlAreaFound)
                            {
                                // For example, old zone 5 and new zone 9 set toBeRemovedId to 5
                                // and ask the network who uses zone 5. An old zone of 0 or 9 has
                                // nothing to remove, so the operation goes straight to reading
                                // area lists.
                                if (this.controlZoneIdOld != 0 && this.controlZoneIdOld != this.controlZoneId)
                                {
                                    this.toBeRemovedId = this.controlZoneIdOld;
                                    this.GetAreaAssignment();

                                    this.state = State.GetAreaAssignment;
                                }
                                else
                                {
                                    this.toBeRemovedId = 0;
                                    this.ReadMonitorConfiguration();
                                    this.state = State.ReadMonitorConfiguration;
                                }

                                break;
                            }
                        }

                        this.ConcludeOperation(OperationEventType.OperationFailed);
                    }

                    break;
                case State.GetAreaAssignment:
                    var getAreaAssignmentResponse = e.zclCommand.As<GetAreaAssignmentResponse>();

                    // Several devices may answer the broadcast. Each matching reply is handled
                    // here without changing state, and the multicast timer ends the step.
                    if (getAreaAssignmentResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
                    {
                        this.endPoint = e.sourceAddress.Endpoint.Value;

                        // Counts only short-addressed replies from devices other than this node.
                        // If one reports the old zone, toBeRemovedId is cleared so the old zone
                        // stays in the area list.
                        if (this.deviceNetworkAddress != (ushort)e.sourceAddress.Target && e.sourceAddress.AddressingMode == AddressingMode.Short)
                        {
                            if (getAreaAssignmentResponse.Area == this.controlZoneIdOld)
                            {
                                this.toBeRemovedId = 0;
                            }
                        }
                    }

                    break;
                case State.ReadMonitorConfiguration:
                    var monitorconfigurationResponse = e.zclCommand.As<GetAdditionalAreaListResponse>();

                    if (monitorconfigurationResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
                    {
                        // Only lists from devices assigned to this node's control area are merged.
                        // For example, lists {1,2} and {2,3} merge to {1,2,3}.
                        if (monitorconfigurationResponse.AssignedArea == this.controlAreaId)
                        {
                            this.areaList.UnionWith(monitorconfigurationResponse.AreaList);
                        }
                    }

                    break;
                case State.WriteControlZoneAttribute:
                    var writeCtrlZoneAttributeResponse = e.zclCommand.As<WriteAttributesResponse>();

                    if (writeCtrlZoneAttributeResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
                    {
                        // An empty attribute list means the write was accepted. Any entry counts
                        // as a rejection and fails the operation.
                        if (writeCtrlZoneAttributeResponse.Attributes.Length == 0)
                        {
                            if (ControlZoneKind.OccupancyControlZone == this.controlZoneKind)
                            {
                                // Arms the single resend for whichever unicast step follows.
                                this.retry = true;

                                var isDirty = false;

                                // For example, a list {5,7} with 5 removed and 9 added becomes
                                // {7,9} and is written back. A list {9} with nothing to remove
                                // stays unchanged, so the operation skips straight to restart.
                                isDirty |= this.areaList.Remove(this.toBeRemovedId);
                                isDirty |= this.areaList.Add(this.controlZoneId);

                                if (isDirty)
                                {
                                    this.WriteMonitorConfiguration();
                                    this.state = State.WriteMonitorConfiguration;
                                }
                                else
                                {
                                    this.SendRestartDevice();
                                    this.state = State.SendRestartDevice;
                                }
                                break;
                            }
                            else
                            {
                                this.retry = true;
                                this.SendRestartDevice();
                                this.state = State.SendRestartDevice;
                                break;
                            }
                        }
                        else
                        {
                            this.ConcludeOperation(OperationEventType.OperationFailed);
                        }
                    }

                    break;
                case State.SendRestartDevice:
                    var restartDeviceResponse = e.zclCommand.As<RestartDeviceResponse>();

                    if (restartDeviceResponse != null)
                    {
                        if (e.zclCommand.SequenceNumber == this.sequenceNumber)
                        {
                            // Only a Success status completes the operation. A matching response
                            // with any other status fails it.
                            if (restartDeviceResponse.Status == (byte)ZclCommissioningRestartDeviceResponseStatus.Success)
                            {
                                this.ConcludeOperation(OperationEventType.OperationCompleted);
                                break;
                            }
                            else
                            {
                                this.ConcludeOperation(OperationEventType.OperationFailed);
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Covers only the unicast steps. The first timeout resends with a new sequence number, and
        /// the second fails the operation.
        /// </summary>
        private void HandleZclTimeout()
        {
            switch (this.state)
            {
                case State.ReadControlAreaAndZoneAttribute:
                    if (this.retry)
                    {
                        this.ReadControlAreaAndZoneAttribute();
                        this.retry = false;
                    }
                    else
                    {
                        this.ConcludeOperation(OperationEventType.OperationFailed);
                    }

                    break;
                case State.WriteControlZoneAttribute:
                    if (this.retry)
                    {
                        this.WriteControlZoneAttribute();
                        this.retry = false;
                    }
                    else
                    {
                        this.ConcludeOperation(OperationEventType.OperationFailed);
                    }

                    break;
                case State.SendRestartDevice:
                    if (this.retry)
                    {
                        this.SendRestartDevice();
                        this.retry = false;
                    }
                    else
                    {
                        this.ConcludeOperation(OperationEventType.OperationFailed);
                    }

                    break;
            }
        }

        private void NwkAddressReq(Address destAddr, ulong ieeeAddrOfInterest)
        {
            this.ConnectionHandle.Dongle.Zdp.NwkAddrReq(destAddr, ieeeAddrOfInterest, this.ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(this.NwkAddressRsp));
        }

        private void MatchDescReq(Address destAddr, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId)
        {
            this.ConnectionHandle.Dongle.Zdp.MatchDescReq(destAddr, nwkAddrOfInterest, profileId, clusterId, this.ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(this.MatchDescRsp));
        }

        private void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            this.ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 20, zclCommand, this.ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(this.ZclResultCallback));
        }

        private void ReadControlAreaAndZoneAttribute()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            var zclCommand = new ReadAttributes(this.sequenceNumber, new ControlAreaIdAttribute(), new ControlZoneIdAttribute());

            this.SendZclCommand(Address.Short(this.deviceNetworkAddress, this.targetCommissioningEndpoint), zclCommand);

            this.Timer.Start(this.HandleZclTimeout, ZclTimeout);
        }

        private void GetAreaAssignment()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            var zclCommand = new GetAreaAssignment(this.sequenceNumber, this.controlZoneIdOld);

            // Broadcasts the query for the old zone id. Replies are collected in the
            // GetAreaAssignment state until the multicast window closes.
            this.SendZclCommand(Address.Broadcast(BroadcastMode.RxOnWhenIdle, 255), zclCommand);

            this.Timer.Start(this.HandleZclMulticastTimeout, ZCL_MULTICAST_TIMEOUT);
        }

        private void ReadMonitorConfiguration()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            var zclCommand = new GetAdditionalAreaList(this.sequenceNumber);

            // Addressed to the control area group, so every member there can answer.
            this.SendZclCommand(Address.Group(this.controlAreaId), zclCommand);

            this.Timer.Start(this.HandleZclMulticastTimeout, ZCL_MULTICAST_TIMEOUT);
        }

        private void WriteControlZoneAttribute()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            ZclCommand zclCommand;

            // Occupancy zones store the id as a control zone attribute. Other kinds store it as a
            // multiway attribute.
            if (this.controlZoneKind == ControlZoneKind.OccupancyControlZone)
            {
                zclCommand = new WriteAttributes(this.sequenceNumber, new ControlZoneIdAttribute(this.controlZoneId));
            }
            else
            {
                zclCommand = new WriteAttributes(this.sequenceNumber, new MultiwayIdAttribute(this.controlZoneId));
            }

            this.SendZclCommand(Address.Short(this.deviceNetworkAddress, this.targetCommissioningEndpoint), zclCommand);

            this.Timer.Start(this.HandleZclTimeout, ZclTimeout);
        }

        private void WriteMonitorConfiguration()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            // Default responses are requested only on error, so no success reply is awaited and
            // the multicast timer ends the step. The list is sent in the set's enumeration order,
            // with its count as a byte.
            var zclCommand = new SetAdditionalAreaList(ZclDisableDefaultResponse.OnlyOnError, this.sequenceNumber, this.controlAreaId, (byte)this.areaList.Count, new List<ushort>(this.areaList).ToArray());

            this.SendZclCommand(Address.Group(this.controlAreaId), zclCommand);

            this.Timer.Start(this.HandleZclMulticastTimeout, ZCL_MULTICAST_TIMEOUT);
        }

        private void SendRestartDevice()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            var zclCommand = new RestartDevice(
                this.sequenceNumber,
                RestartDevice.StartupModeOption.RestartUsingCurrentParameterSet,
                RestartDevice.ImmediateOption.DeviceMustRestartImmediatelyAfterDelay,
                0,
                0);

            this.SendZclCommand(Address.Short(this.deviceNetworkAddress, this.targetCommissioningEndpoint), zclCommand);

            this.Timer.Start(this.HandleZclTimeout, ZclTimeout);
        }

        /// <summary>
        /// The Idle guard lets only the first conclusion count. While the callback is set, the
        /// unicast timeout handler is stopped and the outcome recorded. The base class is then
        /// notified through OnOperationEvent.
        /// </summary>
        private void ConcludeOperation(OperationEventType eventType)
        {
            if (this.state == State.Idle)
            {
                return;
            }

            this.state = State.Idle;

            if (this.addToControlZoneCallback != null)
            {
                this.Timer.Stop(this.HandleZclTimeout);
                this.operationEventType = eventType;
            }

            this.OnOperationEvent(new OperationEventArgs(eventType));
        }
    }
}
