/*
 * Assigns a ZigBee node to a control area by running one network step at a time. Once connected,
 * it broadcasts a network address request for the node's IEEE address and asks the resolved node
 * for an endpoint that matches the commissioning cluster. It then writes the control area
 * profile's three group ids to that endpoint and sends a restart command. Each response handler
 * acts only in its own State, so stray or late replies are ignored. Each ZCL request takes a fresh
 * sequence number and starts a timer, and a timeout resends once before failing. Success and every
 * failure the handlers detect go through ConcludeOperation, and OnCleanup later reports ERR_OK or
 * ERR_FAILED to the callback.
 */
namespace ZigbeeIoLib.Operations
{
    using System;
    using ZigBee;
    using ZigBee.Zcl;
    using ZigBee.Zcl.Foundation;
    using ZigBee.Zcl.CommissioningCluster;
    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;
    using global::ZigbeeIoLib.Proxies;

    /// <summary>
    /// Operation for adding to control area
    /// </summary>
    internal class AddToControlAreaOperation : NetworkOperation
    {
        /// <summary>
        /// Current step of the sequence. Every handler compares against it before acting, and Idle
        /// means the operation has concluded or not yet started.
        /// </summary>
        private State state;
        private ControlAreaProfile controlAreaProfile;
        private ZigBeeNode zigBeeNode;
        /// <summary>
        /// Called once in OnCleanup and then cleared. While it is non-null, ConcludeOperation stops
        /// the timer and records the outcome.
        /// </summary>
        private EventHandler<ResultEventArgs> addToControlAreaCallback;
        /// <summary>
        /// Outcome read by OnCleanup. Only OperationCompleted maps to ERR_OK, and any other value
        /// maps to ERR_FAILED.
        /// </summary>
        private OperationEventType operationEventType;

        /// <summary>
        /// Short address taken from the network address response. It is the target of the match
        /// descriptor request and of every ZCL unicast.
        /// </summary>
        private ushort deviceNetworkAddress;
        private byte targetCommissioningEndpoint;
        /// <summary>
        /// Sequence number of the most recent ZCL request. After a resend, a late reply to the
        /// earlier attempt carries the old number and is ignored.
        /// </summary>
        private byte sequenceNumber;
        /// <summary>
        /// Set when a ZCL step starts and cleared by its one resend, so each step gets at most two
        /// attempts.
        /// </summary>
        private bool retry;

        private enum State
        {
            Idle,
            ResolveNetworkAddress,
            FindEndpoint,
            WriteControlAreaAttributes,
            SendRestartDevice,
            Completed
        }

        /// <summary>
        /// AddToControlArea Operation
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
        /// <param name="controlAreaProfile">
        /// Kind of Control Area
        /// </param>
        /// <param name="callback">
        /// Callback
        /// </param>
        public AddToControlAreaOperation(IActionRunner actionRunner, IConnectionController connectionController, ZigBeeNode zigBeeNode, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback)
            : base(actionRunner, connectionController, zigBeeNode.ExtendedPanId)
        {
            this.addToControlAreaCallback = callback;
            this.controlAreaProfile = controlAreaProfile;
            this.zigBeeNode = zigBeeNode;
            this.state = State.Idle;
        }

        /// <summary>
        /// OnConnectSuccess
        /// </summary>
        protected override void OnConnectSuccess()
        {
            // Subscribes before any request is sent so that responses are not missed. OnCleanup
            // removes the same handler.
            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived += this.HandleZclCommandReceived;

            // The node's short address is not known yet, so the request is broadcast and looked up
            // by IEEE address.
            this.NwkAddressReq(Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0), this.zigBeeNode.IeeeAddress);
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
            // Setting Idle first makes later handler calls and ConcludeOperation do nothing once
            // cleanup has begun.
            this.state = State.Idle;

            this.ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= this.HandleZclCommandReceived;

            if (OperationEventType.OperationCompleted == this.operationEventType)
            {
                this.addToControlAreaCallback(this, new ResultEventArgs(Error.ERR_OK));
            }
            else
            {
                this.addToControlAreaCallback(this, new ResultEventArgs(Error.ERR_FAILED));
            }

            this.addToControlAreaCallback = null;

            base.OnCleanup();
        }

        /// <summary>
        /// Acts only while resolving the address. A nonzero error code ends the operation as
        /// failed.
        /// </summary>
        private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            if (this.state == State.ResolveNetworkAddress)
            {
                if (e.Errorcode == 0)
                {
                    this.deviceNetworkAddress = e.NetworkAddressRemoteDevice;

                    // Sends the query to the node itself, with 0xc05f as the profile id and the
                    // commissioning cluster id.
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
                // An empty match list fails. Only the first entry is used, so a match list of [3,
                // 7] selects endpoint 3.
                if (e.Errorcode == 0 && e.MatchList.Count >= 1)
                {
                    this.targetCommissioningEndpoint = e.MatchList[0];

                    this.WriteControlAreaConfigurationAttributes();

                    // Retry is armed after the first write is sent, so a timeout resends the write
                    // exactly once.
                    this.retry = true;
                    this.state = State.WriteControlAreaAttributes;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// Reports transmission status only. Success does nothing here, and the step waits for the
        /// response command or the timer.
        /// </summary>
        private void ZclResultCallback(object sender, ZclResultCallbackEventArgs e)
        {
            if (this.state == State.WriteControlAreaAttributes || this.state == State.SendRestartDevice)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// Receives every ZCL command from the dongle. As&lt;T&gt; returning null filters out other
        /// command types, and the sequence number filters out other requests.
        /// </summary>
        private void HandleZclCommandReceived(object sender, ZclCommandReceivedEventArgs e)
        {
            switch (this.state)
            {
                case State.WriteControlAreaAttributes:
                    var writeCtrlAreaAttributeResponse = e.zclCommand.As<WriteAttributesResponse>();

                    if (writeCtrlAreaAttributeResponse != null)
                    {
                        if (e.zclCommand.SequenceNumber == this.sequenceNumber)
                        {
                            // An empty attribute list in a write response means every write was
                            // accepted. Any listed attribute counts as a rejection.
                            if (writeCtrlAreaAttributeResponse.Attributes.Length == 0)
                            {
                                this.SendRestartDevice();
                                this.retry = true;
                                this.state = State.SendRestartDevice;
                            }
                            else
                            {
                                this.ConcludeOperation(OperationEventType.OperationFailed);
                            }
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
        /// The first timeout in a step resends the request with a new sequence number and clears
        /// retry. A second timeout in the same step fails the operation.
        /// </summary>
        private void HandleZclTimeout()
        {
            switch (this.state)
            {
                case State.WriteControlAreaAttributes:
                    if (this.retry)
                    {
                        this.WriteControlAreaConfigurationAttributes();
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
            // Callbacks are wrapped by the action runner's EventActionDelegate rather than passed
            // directly.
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

        private void WriteControlAreaConfigurationAttributes()
        {
            // Each attempt, including a resend, takes a new sequence number.
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            // Writes the profile's control area, heartbeat and configuration group ids in a single
            // request.
            var zclCommand = new WriteAttributes(this.sequenceNumber, new ControlAreaIdAttribute(this.controlAreaProfile.ControlAreaGroupId), new HeartbeatIdAttribute(this.controlAreaProfile.HeartbeatGroupId), new ConfigurationIdAttribute(this.controlAreaProfile.ConfigurationGroupId));

            this.SendZclCommand(Address.Short(this.deviceNetworkAddress, this.targetCommissioningEndpoint), zclCommand);

            this.Timer.Start(this.HandleZclTimeout, ZclTimeout);
        }

        private void SendRestartDevice()
        {
            this.sequenceNumber = this.ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            // Asks the node to restart with its current parameter set.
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
        /// The Idle guard lets only the first conclusion take effect, and later calls return at
        /// once. The timer is stopped and the outcome recorded only while the callback is still
        /// set. The base class is then notified through OnOperationEvent.
        /// </summary>
        private void ConcludeOperation(OperationEventType eventType)
        {
            if (this.state == State.Idle)
            {
                return;
            }

            this.state = State.Idle;

            if (this.addToControlAreaCallback != null)
            {
                this.Timer.Stop(this.HandleZclTimeout);
                this.operationEventType = eventType;
            }

            this.OnOperationEvent(new OperationEventArgs(eventType));
        }
    }
}
