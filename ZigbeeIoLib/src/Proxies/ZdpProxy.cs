using System;
using System.Collections.Generic;
using ZigBee;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Proxies
{
    internal interface IZdp
    {
        void MgmtLqiReq(Address destAddress, byte startIndex, EventHandler<MgmtLqiResponseEventArgs> callback);
        void IeeeAddrReq(Address destAddress, ushort nwkAddrOfInterest, EventHandler<ZdpAddressResponseCallbackEventArgs> callback);
        void NwkAddrReq(Address destAddress, ulong ieeeAddrOfInterest, EventHandler<ZdpAddressResponseCallbackEventArgs> callback);
        void MatchDescReq(Address destAddress, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId,
                          EventHandler<ZdpMatchDescriptorResponseCallbackEventArgs> callback);
    }

    internal interface ICachedZdp : IZdp
    {
        void ClearCache();
    }

    /// <summary>
    /// ZigBee device profile requests, sent by the dongle to the destination.
    /// </summary>
    internal class ZdpProxy : DongleProxy, IZdp
    {
        public ZdpProxy(IDongleCmdHandler dongleCmdHandler, IActionRunner actionRunner)
            : base(dongleCmdHandler, actionRunner, "Zdp")
        {
        }

        /// <summary>
        /// One page of the destination's neighbour table from startIndex. The answer holds the
        /// table size, the start index and the entry count, then per entry its IEEE address,
        /// extended PAN id, device type and network address.
        /// </summary>
        public void MgmtLqiReq(Address destAddress, byte startIndex, EventHandler<MgmtLqiResponseEventArgs> callback)
        {
            Request("MgmtLqi", ShortTimeout, (error, data) =>
            {
                List<NeighborTableEntry> entries = new List<NeighborTableEntry>();
                for (int i = 3; i + 3 < data.Count; i += 4)
                {
                    entries.Add(new NeighborTableEntry(Number(data, i), Number(data, i + 1), (ZigBeeNode.DeviceType)Number(data, i + 2), (ushort)Number(data, i + 3)));
                }
                callback(this, new MgmtLqiResponseEventArgs(entries, (byte)Number(data, 0), (byte)Number(data, 1), (byte)entries.Count, error));
            }, Arguments(destAddress, startIndex));
        }

        /// <summary>
        /// Answers the IEEE and network address of the device with the given network address.
        /// </summary>
        public void IeeeAddrReq(Address destAddress, ushort nwkAddrOfInterest, EventHandler<ZdpAddressResponseCallbackEventArgs> callback)
        {
            Request("IeeeAddr", ShortTimeout, (error, data) => AddressResponse(callback, data, error), Arguments(destAddress, Hex(nwkAddrOfInterest)));
        }

        /// <summary>
        /// Answers the IEEE and network address of the device with the given IEEE address.
        /// </summary>
        public void NwkAddrReq(Address destAddress, ulong ieeeAddrOfInterest, EventHandler<ZdpAddressResponseCallbackEventArgs> callback)
        {
            Request("NwkAddr", ShortTimeout, (error, data) => AddressResponse(callback, data, error), Arguments(destAddress, Hex(ieeeAddrOfInterest)));
        }

        /// <summary>
        /// Answers the endpoints of the device that serve the cluster under the profile.
        /// </summary>
        public void MatchDescReq(Address destAddress, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId,
                                 EventHandler<ZdpMatchDescriptorResponseCallbackEventArgs> callback)
        {
            Request("MatchDesc", ShortTimeout, (error, data) =>
            {
                List<byte> matchList = new List<byte>();
                for (int i = 1; i < data.Count; i++)
                {
                    matchList.Add((byte)Number(data, i));
                }
                callback(this, new ZdpMatchDescriptorResponseCallbackEventArgs(nwkAddrOfInterest, matchList, error));
            }, Arguments(destAddress, Hex(nwkAddrOfInterest), Hex(profileId), Hex(clusterId)));
        }

        private void AddressResponse(EventHandler<ZdpAddressResponseCallbackEventArgs> callback, List<string> data, Error error)
        {
            callback(this, new ZdpAddressResponseCallbackEventArgs(Number(data, 0), (ushort)Number(data, 1), error));
        }
    }
}
