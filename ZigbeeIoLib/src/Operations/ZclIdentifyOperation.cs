/*
 * Makes devices identify themselves, first with one group or broadcast Identify command and then,
 * once that wait times out, by unicasting Identify to each node of a dispatch list in turn. For
 * each listed node, a broadcast network address request and a match descriptor request for the
 * Identify cluster find its endpoint before the command is sent. A unicast step that fails or
 * times out moves on to the next node, and the operation completes when the list runs out. Only a
 * failed send of the group or broadcast command fails the operation.
 */
namespace ZigbeeIoLib.Operations
{
    using System;
    using System.Collections.Generic;

    using ZigBee;
    using ZigBee.Zcl;
    using ZigBee.Zcl.IdentifyCluster;

    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;
    using global::ZigbeeIoLib.Proxies;
    using Error = global::ZigbeeIoLib.Error;

    internal class ZclIdentifyOperation : NetworkOperation
    {
        private readonly ushort? identifyTimeout;
        private readonly ushort? groupId;

        private readonly IEnumerable<ControlAreaNode> unicastDispatchList;
        private IEnumerator<ControlAreaNode> currentUnicastDispatch;
        private OperationEventType operationEventType = OperationEventType.OperationCompleted;

        private EventHandler<ResultEventArgs> identifiedCallback;

        enum State
        {
            Idle,
            ZclIdentifying,
            ResolveNetworkAddress,
            FindEndpoint,
            SendUnicastIdentify,
        }

        private State state = State.Idle;

        private byte sequenceNumber = 0x00;

        public ZclIdentifyOperation(IActionRunner actionRunner, IConnectionController connectionController,
            ulong extPanId, ushort? groupId, IEnumerable<ControlAreaNode> unicastDispatchList, ushort? identifyTimeout,
            EventHandler<ResultEventArgs> callback)
            : base(actionRunner, connectionController, extPanId)
        {
            this.groupId = groupId;
            this.unicastDispatchList = unicastDispatchList;
            // Unlike the inter-PAN identify, the timeout is passed to the Identify command
            // unscaled, and null becomes 65535.
            this.identifyTimeout = identifyTimeout ?? ushort.MaxValue;

            this.identifiedCallback = callback;

            this.state = State.Idle;
        }

        protected override void OnInterrupt()
        {
        }

        protected override void OnConnectSuccess()
        {
            // A null group id broadcasts to all devices; otherwise the command is addressed to
            // that group.
            Address destAddr = groupId != null ? Address.Group((ushort)groupId) : Address.Broadcast(BroadcastMode.AllDevices, 0xFF); 
            // A group address with target 0x0000 skips the group send and goes straight to the
            // unicast pass.
            if (destAddr.AddressingMode == AddressingMode.Group && destAddr.Target == 0x0000)
            {
                // Leaves Idle first, so a conclusion from the (possibly empty) unicast pass is raised.
                this.state = State.ResolveNetworkAddress;
                this.StartUnicastDispatches();
            }
            else
            {
                this.ZclIdentify(destAddr);
                this.state = State.ZclIdentifying;
            }
        }

        protected override void OnConnectFailure()
        {
        }

        protected override void OnCleanup()
        {
            this.state = State.Idle;

            // Only a failed group or broadcast send records OperationFailed, so unicast steps
            // never turn the result into ERR_FAILED.
            ResultEventArgs args = (this.operationEventType == OperationEventType.OperationCompleted) ? new ResultEventArgs(Error.ERR_OK) : new ResultEventArgs(Error.ERR_FAILED);
            this.identifiedCallback(this, args);
            this.identifiedCallback = null;

            base.OnCleanup();
        }

        private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            if (this.state == State.ResolveNetworkAddress)
            {
                if (e.Errorcode == Error.ERR_OK)
                {
                    var shortaddress = e.NetworkAddressRemoteDevice;
                    // 0x03 is the ZCL Identify cluster id, so the match finds the endpoint that
                    // will receive the command.
                    this.MatchDescReq(Address.Short(shortaddress), shortaddress, 0xC0DF, 0x03);
                    state = State.FindEndpoint;
                }
                else
                {
                    // A node whose address cannot be resolved is skipped rather than treated as a
                    // failure.
                    this.NextDispatch();
                }
            }
        }

        private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            if (this.state == State.FindEndpoint)
            {
                if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                {
                    // Only the first matching endpoint is used.
                    var destAddr = Address.Short(e.NwkAddressOfInterest, e.MatchList[0]);
                    this.ZclIdentify(destAddr);
                    this.state = State.SendUnicastIdentify;
                }
                else
                {
                    this.NextDispatch();
                    this.state = State.ResolveNetworkAddress;
                }
            }
        }

        private void ZclResultCallback(object sender, ZclResultCallbackEventArgs e)
        {
            // Send status counts only for the group or broadcast command; unicast send failures
            // are left to the timeout.
            if (this.state == State.ZclIdentifying)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        private void HandleZclTimeout()
        {
            switch (this.state)
            {
                // A timeout after the group or broadcast command is the normal way into the
                // unicast pass, not an error.
                case State.ZclIdentifying:
                    this.StartUnicastDispatches();
                    break;
                // An unanswered unicast identify just moves on to the next node.
                case State.SendUnicastIdentify:
                    this.NextDispatch();

                    this.state = State.ResolveNetworkAddress;
                    break;
            }
        }

        private void NextDispatch()
        {
            // Null entries are skipped, and the first non-null node gets a broadcast address
            // request. Example: the list [null, A] requests A's address, while [null] or an empty
            // list concludes as completed.
            while (this.currentUnicastDispatch.MoveNext())
            {
                if (this.currentUnicastDispatch.Current != null)
                {
                    this.NwkAddressReq(Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0), this.currentUnicastDispatch.Current.ZigBeeNode.IeeeAddress);
                    state = State.ResolveNetworkAddress;

                    return;
                }
            }

            this.ConcludeOperation(OperationEventType.OperationCompleted);
        }

        private void NwkAddressReq(Address destAddr, ulong ieeeAddrOfInterest)
        {
            ConnectionHandle.Dongle.Zdp.NwkAddrReq(destAddr, ieeeAddrOfInterest, this.ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(this.NwkAddressRsp));
        }

        private void MatchDescReq(Address destAddr, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId)
        {
            ConnectionHandle.Dongle.Zdp.MatchDescReq(
                destAddr,
                nwkAddrOfInterest,
                profileId,
                clusterId,
                this.ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(this.MatchDescRsp));
        }

        private void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 0x14, zclCommand, this.ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(this.ZclResultCallback));
            // The wait is 250 for a unicast short address and 1000 for group or broadcast
            // addresses.
            this.Timer.Start(this.HandleZclTimeout, destAddr.AddressingMode == AddressingMode.Short ? 250 : 1000);
        }

        private void ZclIdentify(Address destAddress)
        {
            // A fresh ZCL sequence number is taken for every Identify sent.
            this.sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            var zclIdentify = new Identify(ZclDisableDefaultResponse.OnlyOnError, this.sequenceNumber, this.identifyTimeout);
            this.SendZclCommand(destAddress, zclIdentify);
        }

        private void StartUnicastDispatches()
        {
            // A null list ends the operation as completed, the same as an empty one.
            if (this.unicastDispatchList != null)
            {
                this.currentUnicastDispatch = this.unicastDispatchList.GetEnumerator();
                this.NextDispatch();
                state = State.ResolveNetworkAddress;
            }
            else
            {
                this.ConcludeOperation(OperationEventType.OperationCompleted);                
            }
        }

        private void ConcludeOperation(OperationEventType eventType)
        {
            // The Idle check makes only the first conclusion count, and cleanup reports the
            // operationEventType recorded here.
            if (this.state != State.Idle)
            {
                this.state = State.Idle;
                if (this.identifiedCallback != null)
                {
                    this.Timer.Stop(this.HandleZclTimeout);
                    this.operationEventType = eventType;
                }

                this.OnOperationEvent(new OperationEventArgs(eventType));
            }
        }
    }
}
