/*
 * Reads and writes a node's temperature-protection settings in memory bank mm(6), turning raw
 * bytes into FeatureData rows and back. Reads pass ReadMemoryBank a callback that adds one row per
 * feature key from message.Data. Writes build a byte buffer and send it between an unlock and a
 * lock of the same bank. ApplyTemperatureValues does nothing here.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class TemperatureProtectionPrimary : DriverTemperatureProtectionScript {
    internal TemperatureProtectionPrimary(ICommunicationManager manager) : base(manager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConfigValues.mm(6) };
    }

    protected override void ApplyStartDim(NetworkNode node)
    {
        // The flag counts as enabled only when the stored byte equals mm(1), the byte ApplyEnabled
        // writes for true; any other byte reads as disabled.
        ReadMemoryBank((ushort)ConfigValues.mm(6), (byte)ConfigValues.mm(7), (byte)ConfigValues.mm(1),
            message => { FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[ConfigValues.mm(0)] == ConfigValues.mm(1)); },
            node);
    }

    protected override void ApplyEnabled(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConfigValues.mm(1)];
        data[ConfigValues.mm(0)] = (byte)(enabled ? ConfigValues.mm(1) : ConfigValues.mm(0));

        // Unlock Memory Bank
        UnlockMemoryBank((ushort)ConfigValues.mm(6), node);
        // Unlock, write and lock all use one bank number, so a change to the bank must be made in
        // all three calls.
        WriteMemoryBank((ushort)ConfigValues.mm(6), (byte)ConfigValues.mm(7), data, node);
        // Lock Memory Bank
        LockMemoryBank((ushort)ConfigValues.mm(6), node);
    }

    protected override void ApplyValues(NetworkNode node)
    {
        // Uses the same byte arguments ApplyValueMap writes with, and the indices read here match
        // the slots filled there, so a written value reads back under the same feature key.
        ReadMemoryBank((ushort)ConfigValues.mm(6), (byte)ConfigValues.mm(4), (byte)ConfigValues.mm(2),
            message =>
            {
                FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[ConfigValues.mm(0)]);
                FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[ConfigValues.mm(3)]);
                FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[ConfigValues.mm(5)]);
                FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[ConfigValues.mm(9)]);
            },
            node);
    }

    protected override void ApplyTemperatureValues(NetworkNode node)
    {
    }

    protected override void ApplyValueMap(Dictionary<string, byte> values, NetworkNode node)
    {
        // Slots mm(1), mm(8) and mm(4) are set to mm(0) between the four values, and every index
        // must stay below the buffer length mm(2). A missing dictionary key throws
        // KeyNotFoundException before the bank is unlocked.
        byte[] data = new byte[ConfigValues.mm(2)];
        data[ConfigValues.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ConfigValues.mm(1)] = (byte)ConfigValues.mm(0);
        data[ConfigValues.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[ConfigValues.mm(8)] = (byte)ConfigValues.mm(0);
        data[ConfigValues.mm(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[ConfigValues.mm(4)] = (byte)ConfigValues.mm(0);
        data[ConfigValues.mm(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        // Unlock Memory Bank
        UnlockMemoryBank((ushort)ConfigValues.mm(6), node);
        WriteMemoryBank((ushort)ConfigValues.mm(6), (byte)ConfigValues.mm(4), data, node);
        // Lock Memory Bank
        LockMemoryBank((ushort)ConfigValues.mm(6), node);
    }
}
