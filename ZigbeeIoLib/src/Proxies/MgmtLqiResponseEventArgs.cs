using System;
using System.Collections.Generic;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Event arguments required for MgmtLqi Response Event.
    /// Contains Array of Neighbor table entries start index of Neighbor table entries
    /// and size of the Neighbor table fragment.
    /// </summary>
    internal class MgmtLqiResponseEventArgs : ResultEventArgs
    {
        public List<NeighborTableEntry> neighborTableFragment;
        public byte neighborTableEntries;
        public byte startIndex;
        public byte neighborTableListCount;

        public MgmtLqiResponseEventArgs(List<NeighborTableEntry> neighborTableFragment, byte entries,
           byte startIndex, byte listCount, Error error) : base(error)
        {
            try
            {
                // The first copy only checks the source; a null list throws ArgumentNullException,
                // which is not caught here and escapes the constructor.
                this.neighborTableFragment = new List<NeighborTableEntry>(neighborTableFragment);
            }
            catch (ArgumentException)
            {
                return;
            }
            // The list is copied, so later changes by the sender don't show through the event.
            this.neighborTableFragment = new List<NeighborTableEntry>(neighborTableFragment);
            this.neighborTableEntries = entries;
            this.startIndex = startIndex;
            this.neighborTableListCount = listCount;
        }
    }
}
