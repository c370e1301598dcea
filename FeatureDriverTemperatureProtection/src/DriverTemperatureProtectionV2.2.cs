/*
 * Overrides the first-version device access for the second device version. This version keeps the
 * enabled flag and the four dim settings in bank mm(10) and also reads three maximum temperature
 * values from bank mm(12). The read, write, unlock and lock calls are inherited, while the
 * callbacks are declared again here because the first version's are private. The settings layout
 * has no filler bytes, so the write array and DriverTemperatureLED use different positions than in
 * the first version.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

/// <summary>
/// Featureimplementation for the driver temperature protection, second device version.
/// </summary>
internal class DriverTemperatureProtectionV2 : DriverTemperatureProtectionV1
{
    /// <summary>
    /// Passes the manager straight up the chain to FeatureDeviceBase.
    /// </summary>
    public DriverTemperatureProtectionV2(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Replaces the first version's list instead of extending it, so bank mm(6) is not reported for
    /// this version.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() {
            (ushort)ProtocolValues.mm(10),
        };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // Uses the same callback pattern as the first version at a different bank and position;
        // the callback named here is this class's own private copy.
        ReadMemoryBank((ushort)ProtocolValues.mm(10), (byte)ProtocolValues.mm(11), (byte)ProtocolValues.mm(1), DriverTemperatureProtectionEnabled, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        var on = enabled;
        // The encoding matches what DriverTemperatureProtectionEnabled tests for, so true and
        // false round-trip.
        var on_temp = (byte)(on ? ProtocolValues.mm(1) : ProtocolValues.mm(0));

        // Unlock, write and lock must stay in this order around the one-byte write.
        UnlockMemoryBank((ushort)ProtocolValues.mm(10), node);

        //Enabled Flag : Bool (Byte) 1Byte
        var bytevalues = new byte[ProtocolValues.mm(1)];
        bytevalues[ProtocolValues.mm(0)] = on_temp;
        WriteMemoryBank((ushort)ProtocolValues.mm(10), (byte)ProtocolValues.mm(11), bytevalues, node);

        LockMemoryBank((ushort)ProtocolValues.mm(10), node);
    }

    protected override void ReadDimLevelSettings(NetworkNode node)
    {
        // Reads the packed settings block; DriverTemperatureLED expects the positions laid out by
        // WriteSettingsValues below.
        ReadMemoryBank((ushort)ProtocolValues.mm(10), (byte)ProtocolValues.mm(5), (byte)ProtocolValues.mm(5), DriverTemperatureLED, node);
    }

    protected override void ReadStartDimSettings(NetworkNode node)
    {
        // The first version leaves this empty, but here it fills TMaxStart, TMaxStop and
        // TMaxShutdown from a separate bank; nothing in this class writes them back.
        ReadMemoryBank((ushort)ProtocolValues.mm(12), (byte)ProtocolValues.mm(13), (byte)ProtocolValues.mm(8), DriverTemperatureMaxLevels, node);
    }

    protected override void WriteSettingsValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // Settings are packed at positions mm(0), mm(1), mm(3) and mm(8) with no filler writes; a
        // missing dictionary key throws before the bank is unlocked.
        var bytevalues = new byte[ProtocolValues.mm(5)];
        bytevalues[ProtocolValues.mm(0)] = values[DriverTemperatureProtection.DimLevel];
        bytevalues[ProtocolValues.mm(1)] = values[DriverTemperatureProtection.StartDim];
        bytevalues[ProtocolValues.mm(3)] = values[DriverTemperatureProtection.StopDim];
        bytevalues[ProtocolValues.mm(8)] = values[DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)ProtocolValues.mm(10), node);
        WriteMemoryBank((ushort)ProtocolValues.mm(10), (byte)ProtocolValues.mm(5), bytevalues, node);
        LockMemoryBank((ushort)ProtocolValues.mm(10), node);
    }

    /// <summary>
    /// A byte equal to mm(1) becomes true and anything else false; the row is appended to the
    /// Enabled table.
    /// </summary>
    private void DriverTemperatureProtectionEnabled(CommunicationMessage message)
    {
        var row = new object[ProtocolValues.mm(1)];
        row[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(0)] == ProtocolValues.mm(1);
        FeatureData[DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Decodes the same four positions that WriteSettingsValues fills and appends one row per
    /// setting.
    /// </summary>
    private void DriverTemperatureLED(CommunicationMessage message)
    {
        var dimLevelRow = new object[ProtocolValues.mm(1)];
        dimLevelRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(0)];
        FeatureData[DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        var startDimRow = new object[ProtocolValues.mm(1)];
        startDimRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(1)];
        FeatureData[DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        var stopDimRow = new object[ProtocolValues.mm(1)];
        stopDimRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(3)];
        FeatureData[DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        var shutDownRow = new object[ProtocolValues.mm(1)];
        shutDownRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(8)];
        FeatureData[DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }

    /// <summary>
    /// Splits the three maximum values out of the separate bank read and appends one row for each;
    /// this class only reads these values and never writes them.
    /// </summary>
    private void DriverTemperatureMaxLevels(CommunicationMessage message)
    {
        var maxStartRow = new object[ProtocolValues.mm(1)];
        maxStartRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(0)];
        FeatureData[DriverTemperatureProtection.TMaxStart].Rows.Add(maxStartRow);

        var maxStopRow = new object[ProtocolValues.mm(1)];
        maxStopRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(1)];
        FeatureData[DriverTemperatureProtection.TMaxStop].Rows.Add(maxStopRow);

        var maxShutdownRow = new object[ProtocolValues.mm(1)];
        maxShutdownRow[ProtocolValues.mm(0)] = message.Data[ProtocolValues.mm(3)];
        FeatureData[DriverTemperatureProtection.TMaxShutdown].Rows.Add(maxShutdownRow);
    }
}
