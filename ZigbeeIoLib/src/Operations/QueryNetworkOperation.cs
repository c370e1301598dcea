/*
 * Builds a list of the nodes on the network by walking neighbor tables with ZDP Mgmt_Lqi requests,
 * starting from the dongle. Entries from other extended PANs are dropped. Each routing node's
 * table is read page by page. Any neighbor whose IEEE address is unknown is resolved with an IEEE
 * address request sent to that neighbor. Only one request is outstanding at a time: each response
 * sends at most one follow-up, and the shared destAddress field tells the response which neighbor
 * it belongs to. When no neighbor remains unresolved or unread, the node list is reported through
 * the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZigBee;

using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.Proxies;

namespace ZigbeeIoLib.Operations
{
    class QueryNetworkOperation : NetworkOperation
    {
        /// <summary>
        /// Index is the start index of the next neighbor-table page to request, and 0xFF marks a
        /// node that is finished or will never be queried. Retried marks a node that has used its
        /// one non-busy retry or been given up on. RetryCnt counts busy retries and is never reset,
        /// so a node's three busy retries are shared by its LQI and IEEE requests.
        /// </summary>
        private class NeighborObject
        {
            public NeighborObject(NeighborTableEntry zigBeeNode, byte index)
            {
                this.ZigBeeNode = zigBeeNode;

                this.Index = index;
                this.Retried = false;
                this.RetryCnt = 0;
            }

            public NeighborTableEntry ZigBeeNode { get; set; }
            public byte Index { get; set; }
            public bool Retried { get; set; }
            public UInt16 RetryCnt { get; set; }
        }


        readonly List<NeighborObject> neighborObjects = new List<NeighborObject>();
        private readonly UInt64 extendedPanId;
        private OperationEventType operationEventType = OperationEventType.OperationFailed;
        private EventHandler<ZigbeeNodeListEventArgs> networkQueriedCallback;
        private ZigbeeNodeListEventArgs zigbeeNodeListEventArgs;
        /// <summary>
        /// The destination of the most recent request. Response handlers use it to find the
        /// neighbor entry, which works only because a single request is in flight at a time.
        /// </summary>
        private Address destAddress;
        /// <summary>
        /// The network address named in the most recent IEEE address request, used by
        /// IeeeAddressRsp to find the entry.
        /// </summary>
        private ushort nwkAddrOfInterest;
        /// <summary>
        /// The dongle is added to the table as a starting point but is left out of the reported
        /// list.
        /// </summary>
        private ulong dongleAddress;


        public QueryNetworkOperation(IActionRunner actionRunner, IConnectionController connectionController,
            ulong extendedPanId, EventHandler<ZigbeeNodeListEventArgs> callback) :
            base(actionRunner, connectionController, extendedPanId)
        {
            this.extendedPanId = extendedPanId;
            networkQueriedCallback = callback;
        }

        #region OperationState
        /// <summary>
        /// Records a failure so that OnCleanup reports an empty list with ERR_FAILED.
        /// </summary>
        protected override void OnInterrupt()
        {
            ConcludeOperation(OperationEventType.OperationFailed);
        }

        /// <summary>
        /// Seeds the table with the dongle itself, using network address ushort.MaxValue and
        /// queried by its long address. FindNeighbor matches the dongle's first response by IEEE
        /// address.
        /// </summary>
        protected override void OnConnectSuccess()
        {
            if (networkQueriedCallback != null)
            {
                dongleAddress = ConnectionHandle.Node.IeeeAddress;
                var neighborTableEntry = new NeighborTableEntry(dongleAddress, extendedPanId, ZigBeeNode.DeviceType.DEVICETYPE_ROUTER, ushort.MaxValue);
                var neighborObject = new NeighborObject(neighborTableEntry, 0);
                neighborObjects.Add(neighborObject);

                MgmtLqiReq(0, Address.Long(dongleAddress));
            }
        }

        protected override void OnConnectFailure()
        {
            zigbeeNodeListEventArgs = new ZigbeeNodeListEventArgs(new List<ZigBeeNode>(0), Error.ERR_FAILED);
        }

        /// <summary>
        /// Any outcome other than OperationCompleted replaces the result with an empty failed list
        /// before the callback runs once and is dropped.
        /// </summary>
        protected override void OnCleanup()
        {
            if (networkQueriedCallback != null)
            {
                if (operationEventType != OperationEventType.OperationCompleted)
                {
                    zigbeeNodeListEventArgs = new ZigbeeNodeListEventArgs(new List<ZigBeeNode>(), Error.ERR_FAILED);
                }
                networkQueriedCallback(this, zigbeeNodeListEventArgs);
                networkQueriedCallback = null;
            }

            base.OnCleanup();
        }
        #endregion

        #region MgmtLqi
        /// <summary>
        /// After the callback has been cleared, responses are ignored. The response is matched to
        /// its neighbor through destAddress, and the new entries are merged before deciding whether
        /// more pages remain.
        /// </summary>
        private void MgmtLqiRsp(object sender, MgmtLqiResponseEventArgs e)
        {
            if (networkQueriedCallback == null) { return; }
            NeighborObject neighborObject = FindNeighbor(destAddress);

            if (e.Errorcode == Error.ERR_OK)
            {
                if (e.neighborTableListCount > 0)
                {
                    AddToNeigborTable(e.neighborTableFragment);
                }
                if (neighborObject != null)
                {
                    neighborObject.Retried = false;
                    // Paging example: a table of 7 entries returned 3 at a time gives start 0,
                    // then Index 3 (7 > 0+3), then Index 6 (7 > 3+3). The last page of 1 entry
                    // gives 7 > 6+1 as false, so the node is marked done.
                    if (e.neighborTableListCount > 0 && e.neighborTableEntries > e.startIndex + e.neighborTableListCount)
                    {
                        neighborObject.Index += e.neighborTableListCount;
                        MgmtLqiReq(neighborObject.Index, destAddress);
                        return;
                    }
                    neighborObject.Index = 0xFF;
                }
            }
            else if (e.Errorcode == Error.ERR_BUSY)
            {
                if (neighborObject != null)
                {
                    // A busy reply is retried up to three times for each node in total. After that
                    // the node is marked Retried, which also removes it from the final list.
                    if (!neighborObject.Retried && neighborObject.RetryCnt < 3)
                    {
                        MgmtLqiReq(neighborObject.Index, destAddress);
                        neighborObject.RetryCnt++;
                        return;
                    }
                    neighborObject.Retried = true;
                    neighborObject.Index = 0xFF;
                }
            }
            else
            {
                if (neighborObject != null)
                {
                    // Any other error gets one retry. If that retry also fails, Retried stays
                    // true, so the node is finished and excluded from the result.
                    if (!neighborObject.Retried)
                    {
                        neighborObject.Retried = true;
                        MgmtLqiReq(neighborObject.Index, destAddress);
                        return;
                    }
                    neighborObject.Index = 0xFF;
                }
            }
            // IEEE resolution goes first: IsAllIeeeAddressesResolved sends a request itself and
            // returns false while any neighbor is still unresolved, so CheckAllDone runs only once
            // none remain.
            if (IsAllIeeeAddressesResolved())
                CheckAllDone();
        }

        /// <summary>
        /// Sends the next table read to the first unfinished neighbor, by short address, and
        /// returns. Only when every neighbor is marked 0xFF does it build and report the result.
        /// </summary>
        private void CheckAllDone()
        {
            foreach (var neighbor in neighborObjects.Where(neighbor => neighbor.Index != 0xFF))
            {
                MgmtLqiReq(neighbor.Index, Address.Short(neighbor.ZigBeeNode.NetworkAddress));
                return;
            }

            List<ZigBeeNode> zigbeenodes = new List<ZigBeeNode>();
            // Leaves out the dongle, neighbors whose IEEE address was never resolved, and
            // neighbors that were given up on.
            foreach (var neighbor in neighborObjects.Where(neighbor => neighbor.ZigBeeNode.IeeeAddress != dongleAddress && neighbor.ZigBeeNode.IeeeAddress != UInt64.MaxValue && !neighbor.Retried))
            {

                zigbeenodes.Add(new ZigBeeNode(neighbor.ZigBeeNode.IeeeAddress,
                    neighbor.ZigBeeNode.ExtendedPanId, neighbor.ZigBeeNode.Devicetype));
            }
            // A walk that found no other node is still concluded as completed but carries
            // ERR_FAILED.
            Error err = zigbeenodes.Count > 0 ? Error.ERR_OK : Error.ERR_FAILED;
     
            zigbeeNodeListEventArgs = new ZigbeeNodeListEventArgs(zigbeenodes, err);
            ConcludeOperation(OperationEventType.OperationCompleted);
        }
        #endregion

        #region Ieee address
        /// <summary>
        /// Looks up the neighbor by the network address of interest. A successful reply fills in
        /// its IEEE address and clears Retried so the node stays eligible for the result.
        /// </summary>
        private void IeeeAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            if (networkQueriedCallback == null) { return; }
            NeighborObject neighborObject = FindNeighbor(Address.Short(nwkAddrOfInterest));

            if (e.Errorcode == Error.ERR_OK)
            {
                if (neighborObject != null)
                {
                    neighborObject.Retried = false;
                    neighborObject.ZigBeeNode.IeeeAddress = e.IeeeAddressRemoteDevice;
                }
            }
            else if (e.Errorcode == Error.ERR_BUSY)
            {
                if (neighborObject != null)
                {
                    if (!neighborObject.Retried && neighborObject.RetryCnt < 3)
                    {
                        IeeeAddressReq(destAddress, neighborObject.ZigBeeNode.NetworkAddress);
                        neighborObject.RetryCnt++;
                        return;
                    }
                    neighborObject.Retried = true;
                    neighborObject.Index = 0xFF;
                }
            }
            else
            {
                if (neighborObject != null)
                {
                    if (!neighborObject.Retried)
                    {
                        neighborObject.Retried = true;
                        IeeeAddressReq(destAddress, neighborObject.ZigBeeNode.NetworkAddress);
                        return;
                    }
                    neighborObject.Index = 0xFF;
                }
            }
            if (IsAllIeeeAddressesResolved())
                CheckAllDone();
        }
        #endregion

        #region Help Functions

        /// <summary>
        /// Merges entries from a neighbor table page. Only entries in this operation's extended PAN
        /// are kept, and nodes already known are skipped.
        /// </summary>
        private void AddToNeigborTable(IEnumerable<NeighborTableEntry> nodeList)
        {
            foreach (var node in nodeList)
            {
                if (extendedPanId == node.ExtendedPanId)
                {
                    // A node counts as already known if its network address matches an entry, or
                    // if its IEEE address is known and matches. An unknown IEEE address
                    // (ulong.MaxValue) never matches on its own.
                    bool alreadyDiscovered = neighborObjects.Any(n => node.NetworkAddress == n.ZigBeeNode.NetworkAddress || (node.IeeeAddress == n.ZigBeeNode.IeeeAddress && node.IeeeAddress != ulong.MaxValue));
                    if (!alreadyDiscovered)
                    {
                        byte index = 0x00;
                        // End devices do not report neighbor tables, so they are marked done at
                        // once and are only resolved for their IEEE address.
                        if (node.Devicetype == ZigBeeNode.DeviceType.DEVICETYPE_ENDDEVICE)
                        {
                            index = 0xFF;
                        }
                        neighborObjects.Add(new NeighborObject(node, index));
                        Console.WriteLine("neighborObjects.Add(" + node.NetworkAddress);
                    }
                }
            }
        }

        /// <summary>
        /// Has a side effect: for the first neighbor with an unknown IEEE address, a usable network
        /// address and no retry given up, it sends the IEEE address request to that neighbor and
        /// returns false.
        /// </summary>
        private bool IsAllIeeeAddressesResolved()
        {
            var n = neighborObjects.FirstOrDefault(neighbor => (neighbor.ZigBeeNode.IeeeAddress == UInt64.MaxValue && neighbor.ZigBeeNode.NetworkAddress != ushort.MaxValue && !neighbor.Retried));
            if (n != null)
            {
                IeeeAddressReq(Address.Short(n.ZigBeeNode.NetworkAddress), n.ZigBeeNode.NetworkAddress);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Matches a long address by IEEE address, ignoring the unknown value ulong.MaxValue, and a
        /// short address by network address. Any other addressing mode finds nothing.
        /// </summary>
        private NeighborObject FindNeighbor(Address address)
        {
            if (address.AddressingMode == AddressingMode.Long && address.Target != UInt64.MaxValue)
            {
                foreach (var o in neighborObjects.Where(o => o.ZigBeeNode.IeeeAddress == address.Target))
                {
                    return o;
                }
            }
            if (address.AddressingMode == AddressingMode.Short)
            {
                foreach (var o in neighborObjects.Where(o => o.ZigBeeNode.NetworkAddress == address.Target))
                {
                    return o;
                }
            }
            return null;
        }

        /// <summary>
        /// Records both the destination and the address of interest before sending, so the response
        /// handler and its retries can find the neighbor again.
        /// </summary>
        private void IeeeAddressReq(Address destAddr, ushort addrOfInterest)
        {
            destAddress = destAddr;
            nwkAddrOfInterest = addrOfInterest;
            ConnectionHandle.Dongle.Zdp.IeeeAddrReq(destAddress, nwkAddrOfInterest,
                (ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(IeeeAddressRsp)));
        }

        private void MgmtLqiReq(byte startIndex, Address destAddr)
        {
            destAddress = destAddr;

            ConnectionHandle.Dongle.Zdp.MgmtLqiReq(destAddress, startIndex,
                                                   ActionRunner.EventActionDelegate<MgmtLqiResponseEventArgs>(
                                                       MgmtLqiRsp));
        }
        #endregion

        /// <summary>
        /// Clearing the callback in OnCleanup makes this, and every response handler, stop acting
        /// once the operation has been cleaned up.
        /// </summary>
        private void ConcludeOperation(OperationEventType eventType)
        {
            if (networkQueriedCallback != null)
            {
                operationEventType = eventType;
                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }
    }
}
