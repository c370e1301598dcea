/*
 * Reads and writes a driver temperature protection feature through a single device memory bank.
 * Read requests go out through ReadMemoryBank with a callback, and each callback adds one row per
 * setting to the matching FeatureData table. Writes build a byte buffer, unlock the bank, write
 * the buffer and lock the bank again. The byte slots used when writing the protection settings
 * match the slots the dim-level callback reads back, so the two must change together.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using Utility;
using System.Collections.Generic;
using NetworkLayout;

internal class DriverTemperatureProtectionV1 : FeatureGeneric
{
    internal DriverTemperatureProtectionV1(ICommunicationManager manager) : base(manager)
    {
    }

    /// <summary>
    /// Lists the single bank touched by both the enabled flag and the dim-level block.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantTable.Get(6)
        };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        // Reads the enabled flag: offset is table entry 7 and length is entry 1 within the shared
        // bank, handled by OnEnabledStateRead.
        ReadMemoryBank((ushort)ConstantTable.Get(6), (byte)ConstantTable.Get(7), (byte)ConstantTable.Get(1), OnEnabledStateRead, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Encodes enabled as entry 1 and disabled as entry 0, so OnEnabledStateRead compares
        // against entry 1 to decode it.
        byte value = (byte)(enabled ? ConstantTable.Get(1) : ConstantTable.Get(0));
        // The write sits between an unlock and a lock of the same bank, so the bank ends up locked
        // again afterwards.
        UnlockMemoryBank((ushort)ConstantTable.Get(6), node);
        byte[] data = new byte[ConstantTable.Get(1)];
        data[ConstantTable.Get(0)] = value;
        WriteMemoryBank((ushort)ConstantTable.Get(6), (byte)ConstantTable.Get(7), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(6), node);
    }

    protected override void ReadDimLevelState(NetworkNode node)
    {
        // Reads the dim-level block starting at entry 4 with length entry 2, the same region
        // WriteProtectionSettings writes.
        ReadMemoryBank((ushort)ConstantTable.Get(6), (byte)ConstantTable.Get(4), (byte)ConstantTable.Get(2), OnDimLevelRead, node);
    }

    /// <summary>
    /// This layout has no detail settings, so nothing is read and no detail rows are added.
    /// </summary>
    protected override void ReadDetailSettings(NetworkNode node)
    {
    }

    protected override void WriteProtectionSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // The dictionary must hold all four keys, or the indexer throws KeyNotFoundException
        // before anything is sent; the filler slots between the values are zeroed explicitly.
        byte[] data = new byte[ConstantTable.Get(2)];
        data[ConstantTable.Get(0)] = values[Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ConstantTable.Get(1)] = 0;
        data[ConstantTable.Get(3)] = values[Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        data[ConstantTable.Get(8)] = 0;
        data[ConstantTable.Get(5)] = values[Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        data[ConstantTable.Get(4)] = 0;
        data[ConstantTable.Get(9)] = values[Utility.FeatureSet.DriverTemperatureProtection.ShutDown];
        UnlockMemoryBank((ushort)ConstantTable.Get(6), node);
        WriteMemoryBank((ushort)ConstantTable.Get(6), (byte)ConstantTable.Get(4), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(6), node);
    }

    private void OnEnabledStateRead(CommunicationMessage message)
    {
        // Adds true only when the first byte equals the entry-1 value written for enabled; any
        // other byte reads as disabled.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(0)] == ConstantTable.Get(1)
        });
    }

    private void OnDimLevelRead(CommunicationMessage message)
    {
        // Takes the values from the same slots (entries 0, 3, 5 and 9) that
        // WriteProtectionSettings fills, skipping the zeroed filler bytes.
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(0)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(3)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(5)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(9)]
        });
    }
}
