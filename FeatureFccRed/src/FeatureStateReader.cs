/*
 * Reads and writes one node memory bank for the FccRed feature. A read hands its reply to
 * StoreFeatureData, which copies single bytes into five feature tables; a write unlocks the bank,
 * writes, then locks it again. The bank index and byte positions all come from MemoryMap lookups.
 */
using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;

internal class FeatureStateReader : NodeMemoryBase
{
    public FeatureStateReader(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Returns a list of memory banks that will be used by the feature.
    /// </summary>
    /// <returns>List of memory bank indexes.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryMap.Get(13) };
    }

    protected override void _readFeatureDataFromNode(NetworkNode node)
    {
        // The start position and length come from MemoryMap entries 5 and 6, and StoreFeatureData
        // receives the reply message.
        base.ReadMemoryBank((ushort)MemoryMap.Get(13),
            (byte)MemoryMap.Get(5),
            (byte)MemoryMap.Get(6),
            new Action<CommLayerInterface.CommunicationMessage>(StoreFeatureData),
            node);
    }

    protected override void WriteFeatureState(byte[] values, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)MemoryMap.Get(13), node);
        // The values are written from the same MemoryMap entry 5 position that the read starts at.
        base.WriteMemoryBank((ushort)MemoryMap.Get(13),
            (byte)MemoryMap.Get(5),
            values,
            node);
        base.LockMemoryBank((ushort)MemoryMap.Get(13), node);
    }

    protected override void StoreFeatureData(CommLayerInterface.CommunicationMessage message)
    {
        // Each call appends one row to each table, so repeated reads add rows rather than
        // replacing earlier ones.
        FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add((Byte)message.Data[MemoryMap.Get(0)]);
        FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add((Byte)message.Data[MemoryMap.Get(1)]);
        FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add((Byte)message.Data[MemoryMap.Get(3)]);
        FeatureData[FeatureSet.FccRed.Channel].Rows.Add((Byte)message.Data[MemoryMap.Get(4)]);
        FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add((Byte)message.Data[MemoryMap.Get(5)]);
    }
}
