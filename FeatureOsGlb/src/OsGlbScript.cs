using System;
using System.Collections.Generic;

using CommLayerInterface;

using NetworkLayout;

using CommLayer;

using Utility;

/// <summary>
/// Reads and writes the two OsGlb bytes: the occupancy sharing flag, then the group light
/// behavior, in the order the data handler writes them.
/// </summary>
internal class OsGlbScript : OsGlbScriptBase
{
    // No file gives the OsGlb memory bank or its offsets; they are the minimum, 0 (see the
    // README's "Values that no file gives").
    private const ushort OSGLB_MB = 0;
    private const byte SHARING_ADDR = 0;

    internal OsGlbScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { OSGLB_MB };
    }

    protected override void ReadNodeValues(NetworkNode node)
    {
        this.ReadMemoryBank(OSGLB_MB, SHARING_ADDR, 2, this.HandleValues, node);
    }

    protected override void WriteNodeValues(Byte[] data, NetworkNode node)
    {
        this.UnlockMemoryBank(OSGLB_MB, node);
        this.WriteMemoryBank(OSGLB_MB, SHARING_ADDR, data, node);
        this.LockMemoryBank(OSGLB_MB, node);
    }

    private void HandleValues(CommunicationMessage message)
    {
        this.FeatureData[FeatureSet.OsGlb.OccupancySharingEnabled].Rows.Add(message.Data[0] != 0);
        this.FeatureData[FeatureSet.OsGlb.GroupLightBehavior].Rows.Add(message.Data[1]);
    }
}
