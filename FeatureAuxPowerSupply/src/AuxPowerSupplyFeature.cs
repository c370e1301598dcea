/*
 * Handles the aux supply voltage kept in memory bank 4 of a node: reads ask bank 4 for one value
 * at offset 3, replies are stored in a feature table, and writes go to offset 3 between an unlock
 * and a lock.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class AuxPowerSupplyFeature : d
{
    public AuxPowerSupplyFeature(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)4 };
    }
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank(4, 3, 1, cn, node);
    }
    protected override void __nd3bff2f46df9d97c71c9e1e2(CommunicationMessage message)
    {
        // Only the reply's first data byte is kept, added as a one-column row.
        FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(new object[1] { message.Data[0] });
    }
    protected override void __nbd7333b06d436e7cae2560e0(byte[] values, NetworkNode node)
    {
        // The write sits between unlocking and relocking bank 4, so the bank ends up locked again.
        UnlockMemoryBank(4, node);
        {
            WriteMemoryBank(4, 3, values, node);
        }
        LockMemoryBank(4, node);
    }
}
