/*
 * Maps the driver temperature protection feature onto one device memory bank for the first device
 * version. Reads go through the base class's ReadMemoryBank, which gets a callback that turns the
 * returned bytes into single-value rows in FeatureData. Writes pack values into a byte array and
 * put the write between an unlock and a lock of the same bank. The byte positions used by the
 * write methods mirror those decoded by the callbacks, so a change to one layout must be made in
 * both.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

/// <summary>
/// Featureimplementation for the driver temperature protection, first device version.
/// </summary>
internal class DriverTemperatureProtectionV1 : FeatureDeviceBase
{
    internal DriverTemperatureProtectionV1(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Reports the single bank this version uses; the enabled flag and the settings both live in
    /// it.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() {
            (ushort)ProtocolValues.mm(6),
        };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // Reads the enabled flag from bank mm(6); DriverTemperatureProtectionEnabled decodes it
        // once the reply arrives.
        ReadMemoryBank((ushort)ProtocolValues.mm(6), (byte)ProtocolValues.mm(7), (byte)ProtocolValues.mm(1), DriverTemperatureProtectionEnabled, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        var on = enabled;
        // True is written as mm(1) and false as mm(0), the same value the read callback compares
        // against, so a flag written here reads back unchanged.
        var on_temp = (byte)(on ? ProtocolValues.mm(1) : ProtocolValues.mm(0));

        // The bank stays unlocked only around the write and is locked again right after it.
        UnlockMemoryBank((ushort)ProtocolValues.mm(6), node);

        //Enabled Flag : Bool (Byte) 1Byte
        var bytevalues = new byte[ProtocolValues.mm(1)];
        bytevalues[ProtocolValues.mm(0)] = on_temp;
        WriteMemoryBank((ushort)ProtocolValues.mm(6), (byte)ProtocolValues.mm(7), bytevalues, node);

        LockMemoryBank((ushort)ProtocolValues.mm(6), node);
    }

    protected override void ReadDimLevelSettings(NetworkNode node)
    {
        // One read returns the whole settings block that WriteSettingsValues writes, and
        // DriverTemperatureLED splits it into four settings.
        ReadMemoryBank((ushort)ProtocolValues.mm(6), (byte)ProtocolValues.mm(4), (byte)ProtocolValues.mm(2), DriverTemperatureLED, node);
    }

    /// <summary>
    /// Left empty here because the start-dim value is already decoded by DriverTemperatureLED from
    /// the dim-level read.
    /// </summary>
    protected override void ReadStartDimSettings(NetworkNode node)
    {
    }

    protected override void WriteSettingsValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // Each of the four settings gets its own position, with mm(0) filler bytes written between
        // them; if any of the four keys is missing from values, a KeyNotFoundException is thrown
        // before the bank is unlocked.
        var bytevalues = new byte[ProtocolValues.mm(2)];
        bytevalues[ProtocolValues.mm(0)] = values[DriverTemperatureProtection.DimLevel];
        bytevalues[ProtocolValues.mm(1)] = (byte)ProtocolValues.mm(0);
        bytevalues[ProtocolValues.mm(3)] = values[DriverTemperatureProtection.StartDim];
        bytevalues[ProtocolValues.mm(8)] = (byte)ProtocolValues.mm(0);
        bytevalues[ProtocolValues.mm(5)] = values[DriverTemperatureProtection.StopDim];
        bytevalues[ProtocolValues.mm(4)] = (byte)ProtocolValues.mm(0);
        bytevalues[ProtocolValues.mm(9)] = values[DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)ProtocolValues.mm(6), node);
        WriteMemoryBank((ushort)ProtocolValues.mm(6), (byte)ProtocolValues.mm(4), bytevalues, node);
        LockMemoryBank((ushort)ProtocolValues.mm(6), node);
    }

    /// <summary>
    /// Any byte other than mm(1) gives false; rows are appended, so each read adds a new row
    /// instead of replacing the earlier one.
    /// </summary>
    private void DriverTemperatureProtectionEnabled(CommunicationMessage message)
    {
        var row = new object[ProtocolValues.mm(1)];
        row[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(0)] == ProtocolValues.mm(1);
        FeatureData[DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void DriverTemperatureLED(CommunicationMessage message)
    {
        // Reads the same four positions that WriteSettingsValues fills and skips the filler bytes.
        var dimLevelRow = new object[ProtocolValues.mm(1)];
        dimLevelRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(0)];
        FeatureData[DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        var startDimRow = new object[ProtocolValues.mm(1)];
        startDimRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(3)];
        FeatureData[DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        var stopDimRow = new object[ProtocolValues.mm(1)];
        stopDimRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(5)];
        FeatureData[DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        var shutDownRow = new object[ProtocolValues.mm(1)];
        shutDownRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(9)];
        FeatureData[DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }
}
