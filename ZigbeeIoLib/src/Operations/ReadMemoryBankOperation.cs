/*
 * Reads a block of bytes from one memory bank of a ZigBee node and returns it to the caller's
 * callback. After a successful connect it resolves the node's network address by IEEE broadcast
 * and finds the node's first DataTransfer endpoint by match descriptor. It then sends one read
 * request and resends it once on timeout. A reply counts as success only if it is a tunnelled read
 * response with status 0 and exactly the requested length. The state field gates every handler,
 * and ConcludeOperation records the outcome that OnCleanup turns into the callback's error code.
 */
using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Proxies;
using ZigBee;
using ZigBee.Zcl;
using ZigBee.Zcl.TunnelCluster;

namespace ZigbeeIoLib.Operations
{
    internal class ReadMemoryBankOperation : NetworkOperation
    {
        private readonly ZigBeeNode zigbeenode;
        private readonly ushort targetBank;
        private readonly ushort targetSubBank;
        private readonly ushort targetAddress;
        /// <summary>
        /// Requested byte count; also the size of readData and the exact count a reply must carry.
        /// </summary>
        private readonly byte lengthOfBank;
        /// <summary>
        /// Holds the read bytes and is filled only on success, so a failed read hands the caller a
        /// zero-filled buffer of the requested length.
        /// </summary>
        private readonly byte[] readData;

        private State state;
        private EventHandler<ReadMemoryBankDoneEventArgs> readMemoryBankExecuted;
        private Address deviceNetworkAddress;
        private byte sequenceNumber;
        /// <summary>
        /// Outcome recorded by ConcludeOperation or by a failed connect; anything but
        /// OperationCompleted makes cleanup report ERR_FAILED.
        /// </summary>
        private OperationEventType operationEventType;
        /// <summary>
        /// Allows one resend of the read request; set after the first send and cleared by the
        /// resend.
        /// </summary>
        private bool retry;

        public ReadMemoryBankOperation(IActionRunner actionRunner,
                                       IConnectionController connectionController,
                                       EventHandler<ReadMemoryBankDoneEventArgs> callback,
                                       ZigBeeNode node,
                                       ushort bank,
                                       ushort subbank,
                                       ushort address,
                                       byte length)
            : base(actionRunner, connectionController, node.ExtendedPanId)
        {
            readMemoryBankExecuted = callback;
            zigbeenode = node;
            state = State.Idle;
            targetBank = bank;
            targetSubBank = subbank;
            targetAddress = address;
            lengthOfBank = length;
            readData = new byte[length];
        }

        protected override void OnInterrupt()
        {
        }

        protected override void OnCleanup()
        {
            state = State.Idle;
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;
            // Bank and sub-bank are packed into one 16-bit value with the bank in the high byte.
            // Example: bank 2 and sub-bank 5 give (2 << 8) + 5 = 517, that is 0x0205.
            var args = new ReadMemoryBankDoneEventArgs(Error.ERR_OK, zigbeenode, (ushort)((targetBank << 8) + targetSubBank), targetAddress, readData);
            if (operationEventType != OperationEventType.OperationCompleted)
            {
                args.Errorcode = Error.ERR_FAILED;
            }
            // ReSharper disable once UseNullPropagation
            readMemoryBankExecuted.Invoke(this, args);
            readMemoryBankExecuted = null;
            base.OnCleanup();
        }

        protected override void OnConnectSuccess()
        {
            // Subscribed before the address lookup starts and removed again in OnCleanup.
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;

            // Broadcast lookup of the node's short address from its IEEE address; the reply goes
            // to NwkAddressRsp.
            NwkAddressReq(
                Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0),
                zigbeenode.IeeeAddress);
            state = State.ResolveNetworkAddress;
        }

        protected override void OnConnectFailure()
        {
            operationEventType = OperationEventType.OperationFailed;
        }

        /// <summary>
        /// Only replies that arrive while the read is outstanding are handled. Any ZCL command
        /// arriving in that state stops the timer and then either completes the read or fails the
        /// operation.
        /// </summary>
        private void HandleZclCommandReceived(object sender, ZclCommandReceivedEventArgs e)
        {
            if (state != State.DeviceNetworkFound)
            {
                return;
            }

            Timer.Stop(HandleZclTimeout);

            // Parsed first as a TransferData message; only data type 0 is then parsed as a
            // tunnelled ILI message.
            var response = new TransferData(e.zclCommand);

            if (response.dataType.HasValue && response.dataType == 0)
            {
                var iliResponse = new ILIMessageTunnel(e.zclCommand);

                if (iliResponse.iliOpCode == ILIMessageTunnel.OpCodes.SPI_MB_READ_RESPONSE)
                {
                    var r = new ReadMemoryBankResponse(iliResponse);
                    // The reply must report status 0 and exactly the requested length; a shorter
                    // or longer block fails the whole read.
                    if (r.Status == 0 && r.dataCount == lengthOfBank)
                    {
                        for (var i = 0; i < r.dataCount; i++)
                        {
                            readData[i] = r.Data[i];
                        }
                        // MemoryBankRead is set just before ConcludeOperation, which then moves
                        // the state to Idle.
                        state = State.MemoryBankRead;
                        ConcludeOperation(OperationEventType.OperationCompleted);
                        return; 
                    }
                }
            }
            // Reached for every reply that is not an accepted read response.
            ConcludeOperation(OperationEventType.OperationFailed);
        }

        /// <summary>
        /// A failed lookup ends the operation; in any other state the reply is ignored.
        /// </summary>
        private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            if (state == State.ResolveNetworkAddress)
            {
                if (e.Errorcode == Error.ERR_OK)
                {
                    // The match-descriptor request goes to the node's newly learned short address
                    // and asks for DataTransfer endpoints under the ZLL profile.
                    MatchDescReq(
                        Address.Short(e.NetworkAddressRemoteDevice),
                        e.NetworkAddressRemoteDevice,
                        (ushort)ZigbeeNetworkProtocol.ZLL,
                        (ushort)ZclClusterId.DataTransfer);
                    state = State.FindDataTransferEndpoint;
                }
                else
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            if (state == State.FindDataTransferEndpoint)
            {
                if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                {
                    // The first matching endpoint becomes the destination of the read request.
                    deviceNetworkAddress = Address.Short(e.NwkAddressOfInterest, e.MatchList[0]);
                    ReadMemoryBankRequest();
                    // Set after the first send, leaving exactly one resend for the timeout
                    // handler.
                    retry = true;
                    state = State.DeviceNetworkFound;
                }
                else
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// The first timeout resends the read request and a second one fails the operation;
        /// timeouts in other states are ignored.
        /// </summary>
        private void HandleZclTimeout()
        {
            if (state == State.DeviceNetworkFound)
            {
                if (retry)
                {
                    ReadMemoryBankRequest();
                    retry = false;
                }
                else
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// Any failed send ends the operation as failed; once the state is Idle, ConcludeOperation
        /// ignores it.
        /// </summary>
        private void ZclResultCallback(object sender, ZclResultCallbackEventArgs e)
        {
            if (e.zclStatus != ZclStatus.SUCCESS)
            {
                ConcludeOperation(OperationEventType.OperationFailed);
            }
        }
        
        private void NwkAddressReq(Address destAddr, ulong ieeeAddrOfInterest)
        {
            ConnectionHandle.Dongle.Zdp.NwkAddrReq(
                destAddr,
                ieeeAddrOfInterest,
                ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(
                     NwkAddressRsp));
        }

        private void MatchDescReq(Address destAddr, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId)
        {
            ConnectionHandle.Dongle.Zdp.MatchDescReq(
                destAddr, 
                nwkAddrOfInterest, 
                profileId,
                clusterId,
                ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(
                    MatchDescRsp));
        }

        private void ReadMemoryBankRequest()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            // Each value is narrowed to a byte, so only its low 8 bits are sent, while cleanup
            // reports the full bank and sub-bank values.
            var readMemoryBankRequest = new ReadMemoryBankRequest(
                sequenceNumber,
                (byte)targetBank,
                (byte)targetSubBank,
                (byte)targetAddress,
                lengthOfBank);
            SendZclCommand(deviceNetworkAddress, readMemoryBankRequest);
            // Each send takes a fresh sequence number and starts the timeout.
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }

        private void ConcludeOperation(OperationEventType eventType)
        {
            if (state != State.Idle)  // Check to prevent failing in case we received multiple responses (can happen if you send a command to a group)
            {
                state = State.Idle;
                // The timer is stopped and the outcome recorded only while the callback is still
                // set, that is, before cleanup has run.
                if (readMemoryBankExecuted != null)
                {
                    Timer.Stop(HandleZclTimeout);
                    operationEventType = eventType;                    
                }
                
                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }

        private void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            ConnectionHandle.Dongle.Zcl.SendZclCommand(
                destAddr,
                20, // endpoint 20 is hardcoded, see: OEM-199
                zclCommand,
                ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(ZclResultCallback));
        }

        private enum State
        {
            Idle,
            ResolveNetworkAddress,
            FindDataTransferEndpoint,
            DeviceNetworkFound,
            MemoryBankRead,
        }
    }
}
