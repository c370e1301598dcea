/*
 * Reads a ZigBee node's capabilities, memory-bank support, model identifier and software version
 * over an already connected dongle, and hands them to the caller's callback in one
 * DeviceInfoEventArgs. The work is a single state machine: a broadcast device-count query, then a
 * network address lookup for the node's IEEE address, a device-info query, match-descriptor
 * searches for the DataTransfer and Basic clusters, and a read of two Basic attributes. The
 * response or timeout of each step starts the next one, and the state field decides which handler
 * reacts to an incoming event. ZCL replies arrive through a ZclCommandReceived subscription that
 * lasts from a successful connect until cleanup, while ZDP replies come back through per-request
 * callbacks.
 */
using System;
using System.Linq;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Proxies;
using ZigBee;
using ZigBee.Zcl;
using ZigBee.Zcl.BasicCluster;
using ZigBee.Zcl.ControlAreaInformationCluster;
using ZigBee.Zcl.Foundation;

namespace ZigbeeIoLib.Operations
{
    /// <summary>
    /// The device-info query goes to one of two addresses, chosen by the count phase: the best
    /// responder if any reply reported a nonzero count, otherwise the node's own
    /// ControlAreaInformation endpoint.
    /// </summary>
    internal class GetDeviceInfoOperation : NetworkOperation
    {
        /// <summary>
        /// Filled step by step (capabilities, memory-bank flag, model and version) and passed to
        /// the callback in cleanup whether or not every step ran.
        /// </summary>
        private readonly DeviceInfoData deviceInfoData;

        private readonly ZigBeeNode zigBeeNode;
        private EventHandler<DeviceInfoEventArgs> getDeviceInfoCallback;
        private GetDeviceInfoOperation.State state;
        /// <summary>
        /// Stays ERR_FAILED unless the attribute read succeeds (ERR_OK) or a query runs out of
        /// retries (ERR_TIMEOUT); this is the error code handed to the callback.
        /// </summary>
        private Error error = Error.ERR_FAILED;
        /// <summary>
        /// Sequence number of the last ZCL request sent; replies are matched against it, so a late
        /// reply to an earlier attempt of a resent request is dropped.
        /// </summary>
        private byte sequenceNumber;
        /// <summary>
        /// Short network address of the node, learned from the network address response and used
        /// for every match-descriptor request and as the subject of the device-info query.
        /// </summary>
        private ushort networkAddressDeviceOfInterest;
        /// <summary>
        /// Resends allowed after a timeout; set to 3 before each retried phase, so a request is
        /// sent at most four times.
        /// </summary>
        private ushort retry = 3;
        /// <summary>
        /// Largest device count reported so far in the count phase; because it starts at 0, a reply
        /// that reports zero devices is never recorded.
        /// </summary>
        private byte highestDeviceCountKnown;
        /// <summary>
        /// Destination of device-info and attribute requests; null until a count reply or a
        /// matching endpoint sets it, and whether it is still null after the count phase picks the
        /// next branch.
        /// </summary>
        private Address remoteDeviceAddress;

        public GetDeviceInfoOperation(IActionRunner actionRunner,
                                      IConnectionController connectionController,
                                      ZigBeeNode zigBeeNode,
                                      EventHandler<DeviceInfoEventArgs> callback)
            : base(actionRunner, connectionController, zigBeeNode.ExtendedPanId)
        {
            this.zigBeeNode = zigBeeNode;
            getDeviceInfoCallback = callback;
            deviceInfoData = new DeviceInfoData();
        }

        protected override void OnInterrupt()
        {
        }

        protected override void OnConnectSuccess()
        {
            // Subscribed before the first request is sent and removed again in OnCleanup.
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;

            // Starts the count phase, which always ends on the timer: replies only update the best
            // responder and never advance the state.
            GetDeviceCount();
            state = State.GetHighestDeviceCount;
        }

        protected override void OnConnectFailure()
        {
        }

        protected override void OnCleanup()
        {
            // Unsubscribed before the callback runs, so no further ZCL reply reaches this
            // operation.
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;
            // ReSharper disable once UseNullPropagation
            getDeviceInfoCallback.Invoke(this, new DeviceInfoEventArgs(deviceInfoData, error));
            // Cleared after the single call so the caller is notified once and the delegate is no
            // longer held.
            getDeviceInfoCallback = null;
            base.OnCleanup();
        }

        /// <summary>
        /// Handles match-descriptor results for the three endpoint searches; in any other state,
        /// including Idle after conclusion, the response is ignored.
        /// </summary>
        private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            switch (state)
            {
                default:
                    return;

                case State.FindControlAreaInfoEndpoint:
                    // Needs at least one matching endpoint; the first one listed becomes the query
                    // destination on the node.
                    if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                    {
                        remoteDeviceAddress = Address.Short(networkAddressDeviceOfInterest, e.MatchList.First());

                        GetQueryDeviceInfo();
                        retry = 3;
                        state = State.GetQueryDeviceInfo;
                        return;
                    }
                    ConcludeOperation(OperationEventType.OperationFailed);
                    return;

                case State.FindDataTransferEndpoint:
                    // An empty match list is not an error here: it only records that the node has
                    // no DataTransfer endpoint, and the flow goes on to the Basic search.
                    if (e.Errorcode == Error.ERR_OK)
                    {
                        deviceInfoData.DeviceSupportsMemoryBanks = e.MatchList.Count >= 1;

                        FindEndpoint(ZclClusterId.Basic);
                        state = State.FindBasicEndpoint;
                        return;
                    }
                    ConcludeOperation(OperationEventType.OperationFailed);
                    return;

                case State.FindBasicEndpoint:
                    // The node's first Basic endpoint replaces the earlier destination, so the
                    // attribute read goes to the Basic endpoint rather than to wherever the
                    // device-info query went.
                    if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                    {
                        remoteDeviceAddress = Address.Short(networkAddressDeviceOfInterest, e.MatchList.First());

                        ReadBasicAttributes();
                        retry = 3;
                        state = State.ReadBasicAttributes;
                        return;
                    }
                    ConcludeOperation(OperationEventType.OperationFailed);
                    return;
            }
        }

        /// <summary>
        /// Handles the reply to the broadcast network address request; both accepted states store
        /// the node's short address, then branch on how the device-info query will be addressed.
        /// </summary>
        private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            switch (state)
            {
                default:
                    return;

                // Reached when no count reply was recorded: the device-info query is instead sent
                // to the node's ControlAreaInformation endpoint, which must be found first.
                case State.ResolveNetworkAddressActiLumeRf:
                    if (e.Errorcode == Error.ERR_OK)
                    {
                        networkAddressDeviceOfInterest = e.NetworkAddressRemoteDevice;

                        FindEndpoint(ZclClusterId.ControlAreaInformation);
                        state = State.FindControlAreaInfoEndpoint;
                        return;
                    }
                    ConcludeOperation(OperationEventType.OperationFailed);
                    return;

                // A count reply was recorded, so the query goes straight to that responder's
                // address, with the node's network address as its subject.
                case State.ResolveNetworkAddress:
                    if (e.Errorcode == Error.ERR_OK)
                    {
                        networkAddressDeviceOfInterest = e.NetworkAddressRemoteDevice;

                        GetQueryDeviceInfo();
                        retry = 3;
                        state = State.GetQueryDeviceInfo;
                        return;
                    }
                    ConcludeOperation(OperationEventType.OperationFailed);
                    return;
            }
        }
        
        /// <summary>
        /// Send results matter only in the two query phases, where a failed send ends the operation
        /// at once; a failed attribute-read send is left to the timeout and retry logic.
        /// </summary>
        private void ZclResultCallback(object sender, ZclResultCallbackEventArgs e)
        {
            if (state == State.GetQueryDeviceInfo || state == State.GetHighestDeviceCount)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }
        
        /// <summary>
        /// ZCL replies are filtered by state and sequence number; in any state not listed,
        /// including Idle, they are ignored.
        /// </summary>
        private void HandleZclCommandReceived(object sender, ZclCommandReceivedEventArgs e)
        {
            switch (state)
            {
                case State.GetHighestDeviceCount:
                    var getDeviceCountResponse = e.zclCommand.As<GetDeviceCountResponse>();
                    // Several devices may answer the broadcast, and the one with the highest count
                    // wins. Example: replies with counts 2, 5 and 3 leave remoteDeviceAddress at
                    // the responder that reported 5 and highestDeviceCountKnown at 5.
                    if (getDeviceCountResponse != null && e.zclCommand.SequenceNumber == sequenceNumber &&
                        getDeviceCountResponse.DeviceCount > highestDeviceCountKnown)
                    {
                        remoteDeviceAddress = e.sourceAddress;
                        highestDeviceCountKnown = getDeviceCountResponse.DeviceCount;
                    }
                    break;

                case State.GetQueryDeviceInfo:
                    var queryDeviceInfoResponse = e.zclCommand.As<GetQueryDeviceInfoResponse>();
                    if (queryDeviceInfoResponse != null && e.zclCommand.SequenceNumber == sequenceNumber)
                    {
                        deviceInfoData.Capabilities = queryDeviceInfoResponse.Capabilities;

                        // The state moves on here, so when the pending timer for this query fires,
                        // HandleZclTimeout finds no matching case and does nothing.
                        FindEndpoint(ZclClusterId.DataTransfer);
                        state = State.FindDataTransferEndpoint;
                    }
                    break;

                case State.ReadBasicAttributes:
                    // The sequence number is checked before the type, so a reply to this request
                    // that is not a ReadAttributesResponse fails the operation.
                    if (e.zclCommand.SequenceNumber == sequenceNumber)
                    {
                        var responseAttributes = e.zclCommand.As<ReadAttributesResponse>();
                        if (responseAttributes == null)
                        {
                            ConcludeOperation(OperationEventType.OperationFailed);
                            break;
                        }
                        // Only Basic-cluster attributes are used, and unknown IDs are skipped. An
                        // attribute missing from the reply leaves its field unchanged, and a null
                        // string value becomes empty.
                        foreach (var attribute in responseAttributes.Attributes.Where(attribute => attribute.ClusterId == ZclClusterId.Basic))
                        {
                            switch (attribute.AttributeId)
                            {
                                case ModelIdentifierAttribute.AttributeId:
                                    deviceInfoData.ModelIdentifier = attribute.GetValueString() ?? string.Empty;
                                    break;
                                case SoftwareVersionAttribute.AttributeId:
                                    deviceInfoData.SoftwareVersion = attribute.GetValueString() ?? string.Empty;
                                    break;
                            }
                        }

                        // Success is set even if neither attribute was present in the response.
                        error = Error.ERR_OK;
                        ConcludeOperation(OperationEventType.OperationCompleted);
                    }
                    break;
            }
        }

        /// <summary>
        /// Timer expiry moves the count phase forward and drives the retries of the two unicast ZCL
        /// requests; in any other state it does nothing.
        /// </summary>
        private void HandleZclTimeout()
        {
            switch (state)
            {
                case State.GetHighestDeviceCount:
                    // The count phase ends here whether or not anything replied; the node's IEEE
                    // address is then resolved by broadcast.
                    NwkAddressReq(
                        Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0),
                        zigBeeNode.IeeeAddress);
                    // remoteDeviceAddress is non-null only if some reply reported a count above
                    // zero.
                    state = remoteDeviceAddress != null ? State.ResolveNetworkAddress : State.ResolveNetworkAddressActiLumeRf;
                    break;

                case State.GetQueryDeviceInfo:
                    // With retry starting at 3, the request is sent once and then resent three
                    // times before ERR_TIMEOUT. Example: timeouts at retry 3, 2 and 1 each resend;
                    // the fourth timeout sees 0 and fails.
                    if (retry > 0)
                    {
                        GetQueryDeviceInfo();
                        retry--;
                    }
                    else
                    {
                        error = Error.ERR_TIMEOUT;
                        ConcludeOperation(OperationEventType.OperationFailed);
                    }
                    break;

                case State.ReadBasicAttributes:
                    if (retry > 0)
                    {
                        ReadBasicAttributes();
                        retry--;
                    }
                    else
                    {   
                        error = Error.ERR_TIMEOUT;
                        ConcludeOperation(OperationEventType.OperationFailed);
                    }
                    break;
            }
        }

        /// <summary>
        /// Asks the node itself, at its short address, which of its endpoints support the given
        /// cluster under the ZLL profile; the answer arrives in MatchDescRsp.
        /// </summary>
        private void FindEndpoint(ZclClusterId zclClusterId)
        {
            MatchDescReq(
                Address.Short(networkAddressDeviceOfInterest),
                networkAddressDeviceOfInterest,
                (ushort)ZigbeeNetworkProtocol.ZLL,
                (ushort)zclClusterId);
        }

        /// <summary>
        /// The reply is routed through the action runner to MatchDescRsp, which reads the current
        /// state to know which search it answers.
        /// </summary>
        private void MatchDescReq(Address destAddr, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId)
        {
            ConnectionHandle.Dongle.Zdp.MatchDescReq(
                destAddr,
                nwkAddrOfInterest,
                profileId,
                clusterId,
                ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(MatchDescRsp));
        }

        /// <summary>
        /// The reply is routed through the action runner to NwkAddressRsp.
        /// </summary>
        private void NwkAddressReq(Address destAddr, ulong ieeeAddrOfInterest)
        {
            ConnectionHandle.Dongle.Zdp.NwkAddrReq(
                destAddr,
                ieeeAddrOfInterest,
                ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(NwkAddressRsp));
        }

        /// <summary>
        /// Each call takes a fresh sequence number and starts the timeout, so every resend is
        /// matched by its own number.
        /// </summary>
        private void GetQueryDeviceInfo()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            var getQueryDeviceInfo = new GetQueryDeviceInfo(sequenceNumber, networkAddressDeviceOfInterest);
            SendZclCommand(remoteDeviceAddress, getQueryDeviceInfo);
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }

        /// <summary>
        /// Broadcast with a fresh sequence number; every reply carrying that number competes in
        /// HandleZclCommandReceived.
        /// </summary>
        private void GetDeviceCount()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            var zclCommand = new GetDeviceCount(sequenceNumber);
            SendZclCommand(Address.Broadcast(BroadcastMode.RxOnWhenIdle, 255), zclCommand);
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }

        /// <summary>
        /// Requests the software version and model identifier in one ReadAttributes command sent to
        /// the Basic endpoint found earlier.
        /// </summary>
        private void ReadBasicAttributes()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            var zclCommand = new ReadAttributes(sequenceNumber, new SoftwareVersionAttribute(), new ModelIdentifierAttribute());
            SendZclCommand(remoteDeviceAddress, zclCommand);
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }

        /// <summary>
        /// Every ZCL command here uses endpoint 20, and its send result goes to ZclResultCallback.
        /// </summary>
        private void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            ConnectionHandle.Dongle.Zcl.SendZclCommand(
                destAddr,
                20, // endpoint 20 is hardcoded, see: OEM-199
                zclCommand,
                ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(ZclResultCallback));
        }

        /// <summary>
        /// Only the first conclusion counts: setting Idle makes every handler ignore later replies,
        /// and a second call does nothing.
        /// </summary>
        private void ConcludeOperation(OperationEventType eventType)
        {
            if (state != State.Idle)  // Check to prevent failing in case we received multiple responses (can happen if you send a command to a group)
            {
                state = State.Idle;
                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }

        /// <summary>
        /// The states follow the order of the flow; Idle is the state before connecting and after
        /// the operation concludes.
        /// </summary>
        private enum State
        {
            Idle,
            GetHighestDeviceCount,
            ResolveNetworkAddress,
            ResolveNetworkAddressActiLumeRf,
            GetQueryDeviceInfo,
            FindControlAreaInfoEndpoint,
            FindDataTransferEndpoint,
            FindBasicEndpoint,
            ReadBasicAttributes,
        }
    }
}
