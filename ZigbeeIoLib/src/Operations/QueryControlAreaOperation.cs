/*
 * Discovers which devices belong to a control area and collects them as ControlAreaNode entries.
 * It first sends a QueryDeviceList command to the profile's configuration group and listens for
 * replies for QUERY_TIMEOUT. The largest address list received, and the device that sent it, are
 * kept. Then the operation asks that same responder for details of each address in turn. Devices
 * with non-zero capabilities are added to the result. OnCleanup hands the caller the collected
 * nodes with an error code that is ERR_OK only if the last address was answered, or if no list
 * arrived at all.
 */
using System;
using System.Collections.Generic;
using ZigBee;
using ZigBee.Zcl;
using ZigBee.Zcl.ControlAreaInformationCluster;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Actions;

namespace ZigbeeIoLib.Operations
{
    internal class QueryControlAreaOperation : NetworkOperation
    {
        /// <summary>
        /// A listening window, not a failure limit: when it expires in the QueryDeviceList step,
        /// the operation moves on to the next step or completes.
        /// </summary>
        internal const int QUERY_TIMEOUT = 4000;

        // Parameters
        private EventHandler<ControlAreaQueriedEventArgs> controlAreaQueriedCallback;
        private ControlAreaProfile controlAreaProfile;
        /// <summary>
        /// Sent with the QueryDeviceList command; its meaning is left to the receiving devices.
        /// </summary>
        private uint capabilities;

        // State
        private byte sequenceNumber;
        private State state;
        private bool retry;
        /// <summary>
        /// Kept as it grows, so a failed run still reports the nodes found before the failure.
        /// </summary>
        private List<ControlAreaNode> controlAreaNodes;
        /// <summary>
        /// Starts as ERR_FAILED and is changed to ERR_OK only on the two completion paths in
        /// HandleZclCommandReceived and HandleZclTimeout.
        /// </summary>
        private Error error;

        // Query variables
        private List<ushort> nwkAddressList;
        /// <summary>
        /// The device that sent the kept list. Every GetQueryDeviceInfo request goes to it, not to
        /// the listed devices themselves.
        /// </summary>
        private Address responderAddress;
        private int nwkAddressListIndex;


        private enum State
        {
            Idle,
            QueryDeviceList,
            GetQueryDeviceInfo,
            Completed
        }

        public QueryControlAreaOperation(IActionRunner actionRunner, IConnectionController connectionController, ulong extendedPanId, ControlAreaProfile controlAreaProfile, uint capabilities, EventHandler<ControlAreaQueriedEventArgs> callback) :
            base(actionRunner, connectionController, extendedPanId)
        {
            this.controlAreaProfile = controlAreaProfile;
            this.capabilities = capabilities;
            this.controlAreaQueriedCallback = callback;

            controlAreaNodes = new List<ControlAreaNode>();
            error = Error.ERR_FAILED;

            state = State.Idle;
        }

        /// <summary>
        /// Resets the per-run collections and subscribes to ZCL commands before sending the group
        /// query, so replies arriving during the window are caught.
        /// </summary>
        protected override void OnConnectSuccess()
        {
            retry = true;

            nwkAddressList = new List<ushort>();
            nwkAddressListIndex = 0;
            state = State.QueryDeviceList;
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;
            QueryDeviceList();
        }

        protected override void OnConnectFailure()
        {
        }

        protected override void OnInterrupt()
        {
        }

        /// <summary>
        /// Unsubscribes and invokes the callback once with whatever nodes were gathered, then drops
        /// the callback reference.
        /// </summary>
        protected override void OnCleanup()
        {
            state = State.Idle;

            ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;
            controlAreaQueriedCallback(this, new ControlAreaQueriedEventArgs(controlAreaNodes, error));
            controlAreaQueriedCallback = null;

            base.OnCleanup();
        }

        private void ZclResultCallback(object sender, Proxies.ZclResultCallbackEventArgs e)
        {
            if (state == State.QueryDeviceList || state == State.GetQueryDeviceInfo)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        #region Query Device List

        /// <summary>
        /// Replies are compared by length. For example, if one device answers with a list count of
        /// 2 and another with 5, the list from the second device and its address win; a later reply
        /// that also has a count of 5 does not replace it.
        /// </summary>
        private void receiveQueryDeviceListRsp(List<ushort> addresses, Proxies.ZclCommandReceivedEventArgs e)
        {
            QueryDeviceListResponse zclResponse = e.zclCommand.As<QueryDeviceListResponse>();
            if (zclResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber
                 && zclResponse.ListCount > nwkAddressList.Count)
            {
                // There is more than 1 response!
                nwkAddressList = new List<ushort>(zclResponse.NwkAddressList);
                responderAddress = e.sourceAddress;
            }
        }

        #endregion

        #region ZclCommandHandlers

        /// <summary>
        /// Acts only on commands that belong to the current step. Unrelated commands, or commands
        /// with the wrong sequence number, are ignored.
        /// </summary>
        private void HandleZclCommandReceived(object sender, Proxies.ZclCommandReceivedEventArgs e)
        {
            switch (state)
            {
                case State.QueryDeviceList:
                    receiveQueryDeviceListRsp(nwkAddressList, e);
                    break;
                case State.GetQueryDeviceInfo:
                    GetQueryDeviceInfoResponse zclResponse = e.zclCommand.As<GetQueryDeviceInfoResponse>();
                    // The response must also have command ID 3, in addition to converting to the
                    // right type and matching the sequence number.
                    if (zclResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber && e.zclCommand.CommandId == 3)
                    {
                        // A device that reports zero capabilities is skipped, but the index still
                        // advances, so the walk continues to the next address.
                        if (zclResponse.Capabilities != 0)
                        {
                            ZigBeeNode.DeviceType deviceType;
                            switch (zclResponse.DeviceType)
                            {
                                case GetQueryDeviceInfoResponse.DeviceType_t.EndDevice:
                                    deviceType = ZigBeeNode.DeviceType.DEVICETYPE_ENDDEVICE;
                                    break;
                                case GetQueryDeviceInfoResponse.DeviceType_t.Router:
                                    deviceType = ZigBeeNode.DeviceType.DEVICETYPE_ROUTER;
                                    break;
                                default:
                                    deviceType = ZigBeeNode.DeviceType.DEVICETYPE_NONE;
                                    break;
                            }
                            controlAreaNodes.Add(new ControlAreaNode(new ZigBeeNode(zclResponse.IeeeAddress, ExtendedPanId, deviceType), controlAreaProfile));
                        }

                        // Each new address gets a fresh single retry. Reaching the end of the list
                        // is the only way this step succeeds.
                        nwkAddressListIndex++;
                        if (nwkAddressListIndex < nwkAddressList.Count)
                        {
                            GetQueryDeviceInfo();
                            retry = true;
                        }
                        else
                        {
                            error = Error.ERR_OK;
                            ConcludeOperation(OperationEventType.OperationCompleted);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region ZclTimeoutHandler
        /// <summary>
        /// Each step has different timeout behaviour. In the list step the timeout ends the
        /// listening window; in the info step it allows one resend per address.
        /// </summary>
        void HandleZclTimeout()
        {
            switch (state)
            {
                case State.QueryDeviceList:
                    // No device answered the group query, which counts as a successful query with
                    // zero nodes.
                    if (nwkAddressList.Count == 0)
                    {
                        error = Error.ERR_OK;
                        ConcludeOperation(OperationEventType.OperationCompleted);
                    }
                    else
                    {
                        nwkAddressListIndex = 0;
                        state = State.GetQueryDeviceInfo;
                        retry = true;
                        GetQueryDeviceInfo();
                    }
                    break;
                // A second timeout for the same address fails the whole query, keeping the nodes
                // gathered so far.
                case State.GetQueryDeviceInfo:
                    if (retry)
                    {
                        retry = false;
                        GetQueryDeviceInfo();
                    }
                    else
                    {
                        ConcludeOperation(OperationEventType.OperationFailed);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion


        private void QueryDeviceList()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            var zclCommand = new QueryDeviceList(sequenceNumber, capabilities);
            // Sent as a group-addressed command, so several devices may answer to the same
            // sequence number.
            SendZclCommand(Address.Group(controlAreaProfile.ConfigurationGroupId), zclCommand);
            Timer.Start(HandleZclTimeout, QUERY_TIMEOUT);
        }

        private void GetQueryDeviceInfo()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            // Requires nwkAddressListIndex to be within the list. Callers only advance it after
            // checking it against the count.
            var zclCommand = new GetQueryDeviceInfo(sequenceNumber, nwkAddressList[nwkAddressListIndex]);
            SendZclCommand(responderAddress, zclCommand);
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }

        private void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 20, zclCommand, ActionRunner.EventActionDelegate<Proxies.ZclResultCallbackEventArgs>(ZclResultCallback));
        }

        /// <summary>
        /// The Idle check makes any later conclusion or late callback have no effect after the
        /// first one.
        /// </summary>
        private void ConcludeOperation(OperationEventType eventType)
        {
            if (state != State.Idle)
            {
                state = State.Idle;

                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }
    }
}
