/*
 * Holds the result of a match-descriptor request: the network address asked about, its matching
 * endpoints and an error code.
 */
using System;
using System.Collections.Generic;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Event arguments required for ZdpMatchDescriptor Response Callback.
    /// Contains Network address of interest,list of Match Endpoints,
    /// </summary>
    internal class ZdpMatchDescriptorResponseCallbackEventArgs : ResultEventArgs
    {
        public readonly ushort NwkAddressOfInterest;
        public readonly List<byte> MatchList;

        public ZdpMatchDescriptorResponseCallbackEventArgs(ushort nwkAddressOfInterest, IEnumerable<byte> matchList, Error error)
            : base(error)
        {
            this.NwkAddressOfInterest = nwkAddressOfInterest;
            // A null matchList makes the List constructor throw ArgumentNullException, a subclass
            // of ArgumentException, so it is caught and MatchList stays null.
            try
            {
                this.MatchList = new List<byte>(matchList);
            }
            catch (ArgumentException) { }
        }

        /// <summary>
        /// A null e.MatchList throws here, outside the main constructor's catch.
        /// </summary>
        public ZdpMatchDescriptorResponseCallbackEventArgs(ZdpMatchDescriptorResponseCallbackEventArgs e)
            : this(e.NwkAddressOfInterest, new List<byte>(e.MatchList), e.Errorcode)
        {
        }
    }
}
