/*
 * Replaces the earlier feature layout with one that keeps the enabled flag and the four protection
 * values in another bank (table entry 10). It also reads three temperature thresholds from a
 * separate bank. Every read and write override from the base class is replaced. The base callbacks
 * are private, so this class declares its own callbacks with the same names, and its overrides
 * bind to those. The protection values are packed into consecutive-entry slots with no zero
 * fillers.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class DriverTemperatureProtectionV2 : DriverTemperatureProtectionV1
{
    public DriverTemperatureProtectionV2(ICommunicationManager manager) : base(manager)
    {
    }

    /// <summary>
    /// Returns only bank entry 10, which both the enabled and dim-level reads and writes use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantTable.Get(10)
        };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        // Same one-byte enabled read as the base layout, but at offset entry 11 in bank entry 10.
        ReadMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(11), (byte)ConstantTable.Get(1), OnEnabledStateRead, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Keeps the base encoding: entry 1 means enabled and entry 0 means disabled.
        byte value = (byte)(enabled ? ConstantTable.Get(1) : ConstantTable.Get(0));
        UnlockMemoryBank((ushort)ConstantTable.Get(10), node);
        byte[] data = new byte[ConstantTable.Get(1)];
        data[ConstantTable.Get(0)] = value;
        WriteMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(11), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(10), node);
    }

    protected override void ReadDimLevelState(NetworkNode node)
    {
        // Reads the dim block at offset entry 5; its length is also entry 5, matching the buffer
        // size in WriteProtectionSettings.
        ReadMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(5), (byte)ConstantTable.Get(5), OnDimLevelRead, node);
    }

    protected override void ReadDetailSettings(NetworkNode node)
    {
        // Reads three threshold bytes from bank entry 12 at offset entry 13, with the request
        // length taken from entry 8.
        ReadMemoryBank((ushort)ConstantTable.Get(12), (byte)ConstantTable.Get(13), (byte)ConstantTable.Get(8), OnDetailSettingsRead, node);
    }

    protected override void WriteProtectionSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Fills slots 0, 1, 3 and 8 (table entries) with the four values; any missing dictionary
        // key throws before the bank is unlocked.
        byte[] on = new byte[ConstantTable.Get(5)];
        on[ConstantTable.Get(0)] = values[Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        on[ConstantTable.Get(1)] = values[Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        on[ConstantTable.Get(3)] = values[Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        on[ConstantTable.Get(8)] = values[Utility.FeatureSet.DriverTemperatureProtection.ShutDown];
        // @as refers to the same array as on, not a copy.
        byte[] @as = on;
        // As in the base class, the write is wrapped by an unlock and a lock of the same bank.
        UnlockMemoryBank((ushort)ConstantTable.Get(10), node);
        WriteMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(5), @as, node);
        LockMemoryBank((ushort)ConstantTable.Get(10), node);
    }

    private void OnEnabledStateRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(0)] == ConstantTable.Get(1)
        });
    }

    private void OnDimLevelRead(CommunicationMessage message)
    {
        // Reads the slots at entries 0, 1, 3 and 8, matching the write layout, and adds one row
        // per setting.
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(0)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(1)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(3)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(8)]
        });
    }

    private void OnDetailSettingsRead(CommunicationMessage message)
    {
        // The thresholds are only read here; this class has no write path for them.
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(0)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(1)]
        });
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(new object[]
        {
            message.Data[ConstantTable.Get(3)]
        });
    }
}
