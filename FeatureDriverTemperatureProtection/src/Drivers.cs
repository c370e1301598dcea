/*
 * Reads and writes a device's temperature-protection settings as memory-bank transfers on a
 * network node, in two layouts. TemperatureProtectionV1 keeps the enable flag and four settings in
 * one bank. TemperatureProtectionV2 derives from it and overrides every bank access to use another
 * bank with a packed layout. It also reads three maximum thresholds from a second bank. Reads pass
 * a callback that parses the returned message bytes and appends one row per value to the
 * FeatureData tables. Writes fill a byte buffer and place WriteMemoryBank between UnlockMemoryBank
 * and LockMemoryBank on the same bank.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class TemperatureProtectionV1 : FeatureDeviceBase
{
    internal TemperatureProtectionV1(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Lists only the bank that all V1 reads and writes target.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks() { return new List<UInt16>() { (UInt16)OffsetTable.mm(6) }; }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // Reads at the same bank position that WriteEnabled writes, with a length equal to that
        // method's buffer size, so ProcessEnableData sees the stored flag byte first.
        ReadMemoryBank((UInt16)OffsetTable.mm(6), (byte)OffsetTable.mm(7), (byte)OffsetTable.mm(1), ProcessEnableData, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte enable = Convert.ToByte(enabled ? OffsetTable.mm(1) : OffsetTable.mm(0));

        byte[] data = new byte[OffsetTable.mm(1)];
        data[OffsetTable.mm(0)] = enable;

        // Unlock, write and lock all name the same bank, so the bank is relocked right after this
        // single write.
        UnlockMemoryBank((UInt16)OffsetTable.mm(6), node);
        WriteMemoryBank((UInt16)OffsetTable.mm(6), (byte)OffsetTable.mm(7), data, node);
        LockMemoryBank((UInt16)OffsetTable.mm(6), node);
    }

    protected override void ReadTemperatureSettings(NetworkNode node)
    {
        // Position and length match the WriteTemperatureSettings buffer, so ProcessTemperatureData
        // indexes the same layout that was written.
        ReadMemoryBank((UInt16)OffsetTable.mm(6), (byte)OffsetTable.mm(4), (byte)OffsetTable.mm(2), ProcessTemperatureData, node);
    }

    protected override void ReadSettingsBlock(NetworkNode node)
    {
    }

    protected override void WriteTemperatureSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // The four values go to the positions that ProcessTemperatureData reads back, and the
        // positions between them get the OffsetTable.mm(0) value. A missing dictionary key throws
        // KeyNotFoundException before any bank is unlocked.
        byte[] data = new byte[OffsetTable.mm(2)];
        data[OffsetTable.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[OffsetTable.mm(1)] = (byte)OffsetTable.mm(0);
        data[OffsetTable.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[OffsetTable.mm(8)] = (byte)OffsetTable.mm(0);
        data[OffsetTable.mm(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[OffsetTable.mm(4)] = (byte)OffsetTable.mm(0);
        data[OffsetTable.mm(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((UInt16)OffsetTable.mm(6), node);
        WriteMemoryBank((UInt16)OffsetTable.mm(6), (byte)OffsetTable.mm(4), data, node);
        LockMemoryBank((UInt16)OffsetTable.mm(6), node);
    }

    private void ProcessEnableData(CommunicationMessage message)
    {
        object[] row = new object[OffsetTable.mm(1)];
        // The flag is true only when the first byte equals the OffsetTable.mm(1) value; any other
        // byte reads as false.
        row[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(0)] == OffsetTable.mm(1);
        // This appends a row rather than replacing one, so repeated reads leave several rows in
        // the table.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void ProcessTemperatureData(CommunicationMessage message)
    {
        // Each setting becomes a one-column row in its own table, taken from the same index it was
        // written to.
        object[] dimLevel = new object[OffsetTable.mm(1)];
        dimLevel[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevel);

        object[] startDim = new object[OffsetTable.mm(1)];
        startDim[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDim);

        object[] stopDim = new object[OffsetTable.mm(1)];
        stopDim[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(5)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDim);

        object[] shutDown = new object[OffsetTable.mm(1)];
        shutDown[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(9)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDown);
    }
}

/// <summary>
/// Keeps V1's call pattern but uses another bank and drops the filler bytes from the settings
/// layout.
/// </summary>
internal class TemperatureProtectionV2 : TemperatureProtectionV1
{
    public TemperatureProtectionV2(ICommunicationManager manager) : base(manager) { }

    public override List<UInt16> UsedMemoryBanks() { return new List<UInt16>() { (UInt16)OffsetTable.mm(10) }; }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // The callback binds to V2's own ProcessEnableData, because V1's private copy is not
        // visible here.
        ReadMemoryBank((UInt16)OffsetTable.mm(10), (byte)OffsetTable.mm(11), (byte)OffsetTable.mm(1), ProcessEnableData, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte enable = Convert.ToByte(enabled ? OffsetTable.mm(1) : OffsetTable.mm(0));

        byte[] data = new byte[OffsetTable.mm(1)];
        data[OffsetTable.mm(0)] = enable;

        UnlockMemoryBank((UInt16)OffsetTable.mm(10), node);
        WriteMemoryBank((UInt16)OffsetTable.mm(10), (byte)OffsetTable.mm(11), data, node);
        LockMemoryBank((UInt16)OffsetTable.mm(10), node);
    }

    protected override void ReadTemperatureSettings(NetworkNode node)
    {
        // Offset and length are both OffsetTable.mm(5), which matches the start and buffer size
        // used by WriteTemperatureSettings below.
        ReadMemoryBank((UInt16)OffsetTable.mm(10), (byte)OffsetTable.mm(5), (byte)OffsetTable.mm(5), ProcessTemperatureData, node);
    }

    protected override void ReadSettingsBlock(NetworkNode node)
    {
        // Reads from a separate bank that this class never writes, and hands the result to
        // ReadMaxThresholdData.
        ReadMemoryBank((UInt16)OffsetTable.mm(12), (byte)OffsetTable.mm(13), (byte)OffsetTable.mm(8), ReadMaxThresholdData, node);
    }

    protected override void WriteTemperatureSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Holds only the four values with no filler positions, so the indices differ from V1's
        // layout.
        byte[] data = new byte[OffsetTable.mm(5)];
        data[OffsetTable.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[OffsetTable.mm(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[OffsetTable.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[OffsetTable.mm(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((UInt16)OffsetTable.mm(10), node);
        WriteMemoryBank((UInt16)OffsetTable.mm(10), (byte)OffsetTable.mm(5), data, node);
        LockMemoryBank((UInt16)OffsetTable.mm(10), node);
    }

    /// <summary>
    /// Duplicates V1's parser, because private members are not inherited for use by the subclass.
    /// </summary>
    private void ProcessEnableData(CommunicationMessage message)
    {
        object[] row = new object[OffsetTable.mm(1)];
        row[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(0)] == OffsetTable.mm(1);
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void ProcessTemperatureData(CommunicationMessage message)
    {
        object[] dimLevel = new object[OffsetTable.mm(1)];
        dimLevel[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevel);

        object[] startDim = new object[OffsetTable.mm(1)];
        // Indices mirror the V2 write buffer: start dim at mm(1), stop dim at mm(3), shut down at
        // mm(8).
        startDim[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDim);

        object[] stopDim = new object[OffsetTable.mm(1)];
        stopDim[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDim);

        object[] shutDown = new object[OffsetTable.mm(1)];
        shutDown[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(8)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDown);
    }

    /// <summary>
    /// Splits the threshold block into three single-value rows; these values are only read, never
    /// written back.
    /// </summary>
    private void ReadMaxThresholdData(CommunicationMessage message)
    {
        object[] maxStart = new object[OffsetTable.mm(1)];
        maxStart[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(maxStart);

        object[] maxStop = new object[OffsetTable.mm(1)];
        maxStop[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(maxStop);

        object[] maxShutdown = new object[OffsetTable.mm(1)];
        maxShutdown[OffsetTable.mm(0)] = message.Data[OffsetTable.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(maxShutdown);
    }
}
