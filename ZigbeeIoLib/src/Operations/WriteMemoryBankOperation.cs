/*
 * Writes a byte block into a memory bank of one device through a tunnelled data transfer exchange
 * and reports the outcome. After the base connects to the node's network, a state machine runs. A
 * broadcast network address request finds the device's short address, and a match descriptor
 * request finds its data transfer endpoint. The write request is then sent, and the matching
 * response is awaited on the ZCL command event, with one resend on timeout. ConcludeOperation can
 * end the run from any step, and OnCleanup unsubscribes and passes the result to the caller's
 * callback.
 */
namespace ZigbeeIoLib.Operations
{
    using System;

    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;
    using global::ZigbeeIoLib.Proxies;

    using ZigBee;
    using ZigBee.Zcl.TunnelCluster;

    using ZigbeePayload = ZigBee.Payload;

    internal class WriteMemoryBankOperation : NetworkOperation
    {
        public WriteMemoryBankOperation(IActionRunner actionRunner, IConnectionController connectionController, EventHandler<WriteMemoryBankDoneEventArgs> callback, ZigBeeNode node, ushort bank, ushort subbank, ushort address, byte[] data)
            : base(actionRunner, connectionController, node.ExtendedPanId)
        {
            this.writeMemoryBankExecuted = callback;
            this.zigbeenode = node;
            this.state = State.Idle;
            this.targetBank = bank;
            this.targetSubBank = subbank;
            this.targetAddress = address;
            this.targetPayload = data;
        }

        protected override void OnInterrupt()
        {
        }

        protected override void OnCleanup()
        {
            this.state = State.Idle;

            // This undoes the subscription made in OnConnectSuccess, so a later ZCL command no
            // longer reaches this finished operation.
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;

            // The bank goes in the high byte and the sub-bank in the low byte: bank 2 and sub-bank
            // 5 give 0x0205 (517).
            var result = new WriteMemoryBankDoneEventArgs(
                Error.ERR_OK,
                this.targetAddress,
                (ushort)((this.targetBank << 8) + this.targetSubBank),
                this.zigbeenode,
                this.targetPayload);

            // operationEventType starts as OperationCompleted and changes only in
            // ConcludeOperation or on a connect failure. ERR_OK is therefore reported unless one
            // of those recorded a failure.
            if (this.operationEventType != OperationEventType.OperationCompleted)
            {
                result.Errorcode = Error.ERR_FAILED;
            }

            this.writeMemoryBankExecuted(this, result);
            this.writeMemoryBankExecuted = null;

            base.OnCleanup();
        }

        protected override void OnConnectSuccess()
        {
            // The handler is attached before any request goes out, and it ignores commands until
            // the state reaches DeviceNetworkFound.
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;

            this.NwkAddressReq(
                ZigBee.Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0),
                this.zigbeenode.IeeeAddress);
            this.state = State.ResolveNetworkAddress;
        }

        protected override void OnConnectFailure()
        {
            this.operationEventType = OperationEventType.OperationFailed;
        }

        private void HandleZclCommandReceived(object sender, ZclCommandReceivedEventArgs e)
        {
            // Commands that arrive in any other step, including after the operation has concluded,
            // are ignored.
            if (this.state != State.DeviceNetworkFound)
            {
                return;
            }

            // Any command accepted here ends the wait. Only a data type 0 tunnel message with the
            // write response opcode and status 0 completes the operation; any other command in
            // this state fails it.
            this.Timer.Stop(this.HandleZclTimeout);

            var transferData = new TransferData(e.zclCommand);
            if (transferData.dataType == 0x00)
            {
                var tunnel = new ILIMessageTunnel((e.zclCommand));
                if (tunnel.iliOpCode == ILIMessageTunnel.OpCodes.SPI_MB_WRITE_RESPONSE)
                {
                    var rsp = new WriteMemoryBankResponse(tunnel);
                    if (rsp.Status == 0x00)
                    {
                        this.state = State.MemoryBankWritten;
                        this.ConcludeOperation(OperationEventType.OperationCompleted);

                        return;
                    }
                }
            }

            //// Error
            this.ConcludeOperation(OperationEventType.OperationFailed);
        }

        private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            // This state check drops a reply that arrives after the operation has moved on or
            // concluded.
            if (this.state == State.ResolveNetworkAddress)
            {
                if (e.Errorcode == Error.ERR_OK)
                {
                    this.MatchDescReq(
                        ZigBee.Address.Short(e.NetworkAddressRemoteDevice),
                        e.NetworkAddressRemoteDevice,
                        0xC0DF,
                        (ushort)ZigBee.Zcl.ZclClusterId.DataTransfer);
                    this.state = State.FindDataTransferEndpoint;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            if (this.state == State.FindDataTransferEndpoint)
            {
                if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                {
                    // Only the first matching endpoint is used, combined with the device's short
                    // address.
                    this.deviceNetworkAddress = ZigBee.Address.Short(e.NwkAddressOfInterest, e.MatchList[0]);
                    this.WriteMemoryBankRequest();
                    // retry is armed after the first send, so one timeout resends the request and
                    // a second timeout fails the operation.
                    this.retry = true;
                    this.state = State.DeviceNetworkFound;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// Runs when the ZclTimeout timer started by WriteMemoryBankRequest expires; outside
        /// DeviceNetworkFound it does nothing.
        /// </summary>
        private void HandleZclTimeout()
        {
            if (this.state == State.DeviceNetworkFound)
            {
                if (this.retry)
                {
                    this.WriteMemoryBankRequest();
                    this.retry = false;
                }
                else
                {
                    this.ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        private void ZclResultCallback(object sender, ZclResultCallbackEventArgs e)
        {
            // A failed send status fails the operation in any state. ConcludeOperation's Idle
            // check keeps a late status from concluding the operation twice.
            if (e.zclStatus != ZigBee.Zcl.ZclStatus.SUCCESS)
            {
                this.ConcludeOperation(OperationEventType.OperationFailed);
            }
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

        private void WriteMemoryBankRequest()
        {
            this.sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();

            ZigbeePayload pay = new ZigbeePayload(this.targetPayload);

            // Bank, sub-bank and address are cast to byte, so only their low bytes are sent:
            // address 0x0123 goes out as 0x23.
            var request = new WriteMemoryBankRequest(
                this.sequenceNumber,
                (byte)this.targetBank,
                (byte)this.targetSubBank,
                (byte)this.targetAddress,
                pay);

            this.SendZclCommand(this.deviceNetworkAddress, request);
            // Each send restarts the wait, so a resend gets its own full ZclTimeout.
            this.Timer.Start(this.HandleZclTimeout, ZclTimeout);
        }

        private void ConcludeOperation(OperationEventType eventType)
        {
            // Only the first conclusion counts. It moves the state to Idle, so later calls from
            // late replies or timeouts do nothing.
            if (this.state != State.Idle)
            {
                this.state = State.Idle;
                // While cleanup has not yet run, the pending timeout is stopped and the outcome is
                // recorded for OnCleanup to report.
                if (this.writeMemoryBankExecuted != null)
                {
                    this.Timer.Stop(this.HandleZclTimeout);
                    this.operationEventType = eventType;
                }

                this.OnOperationEvent(new OperationEventArgs(eventType));
            }
        }

        private void SendZclCommand(ZigBee.Address destAddr, ZigBee.Zcl.ZclCommand zclCommand)
        {
            ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 0x14, zclCommand, this.ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(this.ZclResultCallback));
        }

        private readonly ZigBeeNode zigbeenode;

        private readonly ushort targetBank;
        private readonly ushort targetSubBank;
        private readonly ushort targetAddress;
        private readonly byte[] targetPayload;

        private State state = State.Idle;
        private EventHandler<WriteMemoryBankDoneEventArgs> writeMemoryBankExecuted;

        private Address deviceNetworkAddress;

        private byte sequenceNumber = 0x00;
        private OperationEventType operationEventType = OperationEventType.OperationCompleted;

        private bool retry;

        private enum State
        {
            Idle,
            ResolveNetworkAddress,
            FindDataTransferEndpoint,
            DeviceNetworkFound,
            MemoryBankWritten
        }
    }
}
