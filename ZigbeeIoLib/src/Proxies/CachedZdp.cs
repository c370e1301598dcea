/*
 * Wraps an IZdp and remembers the last successful answer to NwkAddrReq and to MatchDescReq for up
 * to MaxAge milliseconds, timed with actionRunner.GetElapsedMilliseconds. A repeated request with
 * equal parameters, made while its entry is alive, is answered at once from the cache by calling
 * the callback synchronously with zdp as sender. Any other request replaces the single entry of
 * its kind, stores its callback in a field and goes to the inner zdp. The inner zdp's reply fills
 * the entry on success and then calls the stored callback. MgmtLqiReq and IeeeAddrReq pass
 * straight through, and ClearCache drops both entries.
 */
using System;
using ZigBee;
using ZigbeeIoLib.Actions;

namespace ZigbeeIoLib.Proxies
{
    internal class CachedZdp : ICachedZdp, IZdp
    {
        private const long MaxAge = 15000; // in milliseconds

        private readonly IActionRunner actionRunner;

        private readonly IZdp zdp;

        private NwkAddrEntry nwkAddrCache;
        private EventHandler<ZdpAddressResponseCallbackEventArgs> nwkAddrCallback;

        private MatchDescEntry matchDescCache;
        private EventHandler<ZdpMatchDescriptorResponseCallbackEventArgs> matchDescCallback;

        public CachedZdp(IActionRunner actionRunner, IZdp zdp)
        {
            this.actionRunner = actionRunner;
            this.zdp = zdp;
        }

        /// <summary>
        /// Incomplete until a successful reply arrives, Alive while usable, Expired once IsValid
        /// finds it too old; only Alive entries are served.
        /// </summary>
        private enum EntryState
        {
            Incomplete,
            Alive,
            Expired
        }

        public void MgmtLqiReq(Address destAddress, byte startIndex, EventHandler<MgmtLqiResponseEventArgs> callback)
        {
            zdp.MgmtLqiReq(destAddress, startIndex, callback);
        }

        public void IeeeAddrReq(Address destAddress, ushort nwkAddrOfInterest, EventHandler<ZdpAddressResponseCallbackEventArgs> callback)
        {
            zdp.IeeeAddrReq(destAddress, nwkAddrOfInterest, callback);
        }

        public void NwkAddrReq(Address destAddress, ulong ieeeAddrOfInterest,
                               EventHandler<ZdpAddressResponseCallbackEventArgs> callback)
        {
            // check cache
            if (IsValid(nwkAddrCache) && nwkAddrCache.DestAddress == destAddress &&
                nwkAddrCache.IeeeAddrOfInterest == ieeeAddrOfInterest)
            {
                EventHandler<ZdpAddressResponseCallbackEventArgs> handler = callback;
                if (handler != null)
                {
                    // Every hit passes the same stored args object, and no request is sent.
                    handler(zdp, nwkAddrCache.EventArgs);
                }
                return;
            }

            // build cache entry
            nwkAddrCache = new NwkAddrEntry
                {
                    State = EntryState.Incomplete,
                    DestAddress = new Address(destAddress.AddressingMode, destAddress.Target, destAddress.Endpoint),
                    IeeeAddrOfInterest = ieeeAddrOfInterest
                };
            // Only one pending callback is held per kind; a later miss overwrites it.
            nwkAddrCallback = callback;
            // The reply lambda captures this entry rather than the field, so it fills the entry
            // built for this request even if a later miss or ClearCache has replaced nwkAddrCache
            // in the meantime.
            NwkAddrEntry entry = nwkAddrCache;
            zdp.NwkAddrReq(destAddress, ieeeAddrOfInterest, (s, a) =>
                {
                    // Failed replies are not cached: the entry stays Incomplete, so the next
                    // identical request goes out again, but the caller still receives the error
                    // reply.
                    if (a.Errorcode == Error.ZIGBEEIO_ERR_SUCCESS)
                    {
                        entry.EventArgs = new ZdpAddressResponseCallbackEventArgs(a);
                        entry.State = EntryState.Alive;
                        // Age is counted from when the reply arrived, not from when the request
                        // was sent.
                        entry.CreationTime = actionRunner.GetElapsedMilliseconds();
                    }
                    NwkAddressRsp(s, a);
                });
        }

        public void MatchDescReq(Address destAddress, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId,
                                 EventHandler<ZdpMatchDescriptorResponseCallbackEventArgs> callback)
        {
            // check cache
            if (IsValid(matchDescCache) && matchDescCache.DestAddress == destAddress &&
                matchDescCache.NwkAddrOfInterest == nwkAddrOfInterest && matchDescCache.ProfileId == profileId &&
                matchDescCache.ClusterId == clusterId)
            {
                EventHandler<ZdpMatchDescriptorResponseCallbackEventArgs> handler = callback;
                if (handler != null)
                {
                    handler(zdp, matchDescCache.EventArgs);
                }
                return;
            }

            // build cache entry
            matchDescCache = new MatchDescEntry
                {
                    State = EntryState.Incomplete,
                    DestAddress = new Address(destAddress.AddressingMode, destAddress.Target, destAddress.Endpoint),
                    NwkAddrOfInterest = nwkAddrOfInterest,
                    ProfileId = profileId,
                    ClusterId = clusterId
                };
            matchDescCallback = callback;
            // Unlike NwkAddrReq, the reply handler writes to whatever matchDescCache holds when
            // the reply arrives.
            zdp.MatchDescReq(destAddress, nwkAddrOfInterest, profileId, clusterId, MatchDescRsp);
        }

        public void ClearCache()
        {
            // Pending callbacks are kept, so replies still reach their callers; a match-descriptor
            // reply after this finds a null entry and is not cached.
            nwkAddrCache = null;
            matchDescCache = null;
        }

        private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e)
        {
            EventHandler<ZdpAddressResponseCallbackEventArgs> handler = nwkAddrCallback;
            if (handler != null)
            {
                // The field is cleared before the callback runs; a new request made from inside it
                // keeps its callback.
                nwkAddrCallback = null;
                handler(sender, e);
            }
        }

        private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            // The null check covers a reply that arrives after ClearCache.
            if (e.Errorcode == Error.ZIGBEEIO_ERR_SUCCESS && matchDescCache != null)
            {
                matchDescCache.EventArgs = new ZdpMatchDescriptorResponseCallbackEventArgs(e);
                matchDescCache.State = EntryState.Alive;
                matchDescCache.CreationTime = actionRunner.GetElapsedMilliseconds();
            }

            EventHandler<ZdpMatchDescriptorResponseCallbackEventArgs> handler = matchDescCallback;
            if (handler != null)
            {
                matchDescCallback = null;
                handler(sender, e);
            }
        }

        /// <summary>
        /// Example: an entry created at 1000 ms is still valid at 16000 ms (age 15000 is not above
        /// MaxAge) and expires at 16001 ms, where it is marked Expired so later checks fail at the
        /// state test.
        /// </summary>
        private bool IsValid(ZdpCacheEntry entry)
        {
            if (entry == null)
            {
                return false;
            }

            if (entry.State != EntryState.Alive)
            {
                return false;
            }

            if (actionRunner.GetElapsedMilliseconds() - entry.CreationTime > MaxAge)
            {
                entry.State = EntryState.Expired;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared age and state fields; the two subclasses hold the request key and the saved
        /// reply.
        /// </summary>
        private class ZdpCacheEntry
        {
            public long CreationTime { get; set; }

            public EntryState State { get; set; }
        }

        private class NwkAddrEntry : ZdpCacheEntry
        {
            public Address DestAddress { get; set; }

            public ulong IeeeAddrOfInterest { get; set; }

            public ZdpAddressResponseCallbackEventArgs EventArgs { get; set; }
        }

        private class MatchDescEntry : ZdpCacheEntry
        {
            public Address DestAddress { get; set; }

            public ushort NwkAddrOfInterest { get; set; }

            public ushort ProfileId { get; set; }

            public ushort ClusterId { get; set; }

            public ZdpMatchDescriptorResponseCallbackEventArgs EventArgs { get; set; }
        }
    }
}
