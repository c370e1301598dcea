/*
 * Reads and writes the driver temperature protection settings of a network node through a single
 * memory bank, mm(6), using the memory-bank helpers of MemoryBankFeatureBase. Load methods request
 * byte ranges and pass them to callbacks, which turn the returned bytes into one-value rows of
 * FeatureData tables keyed by setting name. Save methods build a byte buffer and wrap each write
 * in an unlock, write and lock sequence on that bank. Callback_2 reads the same byte indices that
 * SaveProtectionSettings writes, so the two layouts must change together.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

class DriverTemperatureProtectionV1 : MemoryBankFeatureBase
{
    internal DriverTemperatureProtectionV1(CommLayer.ICommunicationManager manager) : base(manager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.mm(6) };
    }

    protected override void LoadEnabledFlag(NetworkNode node)
    {
        // Reads mm(1) bytes at offset mm(7), and Callback_1 turns the first byte into the Enabled
        // flag.
        this.ReadMemoryBank((ushort)ConstantTable.mm(6), (byte)ConstantTable.mm(7), (byte)ConstantTable.mm(1), this.Callback_1, node);
    }

    protected override void WriteEnabledStatus(bool enabled, NetworkNode node)
    {
        // The flag is encoded as mm(1) or mm(0), the same value Callback_1 compares against, so a
        // written true reads back as true.
        byte status = (byte)(enabled ? ConstantTable.mm(1) : ConstantTable.mm(0));
        byte[] statusData = new byte[ConstantTable.mm(1)];
        statusData[ConstantTable.mm(0)] = status;

        // Every write in this class is bracketed by unlocking and relocking bank mm(6).
        this.UnlockMemoryBank((ushort)ConstantTable.mm(6), node);
        this.WriteMemoryBank((ushort)ConstantTable.mm(6), (byte)ConstantTable.mm(7), statusData, node);
        this.LockMemoryBank((ushort)ConstantTable.mm(6), node);
    }

    protected override void LoadDimLevel(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.mm(6), (byte)ConstantTable.mm(4), (byte)ConstantTable.mm(2), this.Callback_2, node);
    }

    /// <summary>
    /// Left empty, so this class loads no TMax settings.
    /// </summary>
    protected override void LoadProtectionSettings(NetworkNode node)
    {
    }

    protected override void SaveProtectionSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // The buffer indices match those Callback_2 reads: dim level at mm(0), start at mm(3),
        // stop at mm(5) and shutdown at mm(9). The gap bytes are filled with mm(0). A missing key
        // throws KeyNotFoundException here, before the bank is unlocked.
        byte[] writeValues = new byte[ConstantTable.mm(2)];
        writeValues[ConstantTable.mm(0)] = values[Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        writeValues[ConstantTable.mm(1)] = (byte)ConstantTable.mm(0);
        writeValues[ConstantTable.mm(3)] = values[Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        writeValues[ConstantTable.mm(8)] = (byte)ConstantTable.mm(0);
        writeValues[ConstantTable.mm(5)] = values[Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        writeValues[ConstantTable.mm(4)] = (byte)ConstantTable.mm(0);
        writeValues[ConstantTable.mm(9)] = values[Utility.FeatureSet.DriverTemperatureProtection.ShutDown];

        this.UnlockMemoryBank((ushort)ConstantTable.mm(6), node);
        this.WriteMemoryBank((ushort)ConstantTable.mm(6), (byte)ConstantTable.mm(4), writeValues, node);
        this.LockMemoryBank((ushort)ConstantTable.mm(6), node);
    }

    private void Callback_1(CommunicationMessage message)
    {
        object[] row = new object[ConstantTable.mm(1)];
        // Reads as true only when the byte equals mm(1). Any other byte reads as false.
        row[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(0)] == ConstantTable.mm(1);
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void Callback_2(CommunicationMessage message)
    {
        // Each load appends new rows and leaves the rows from earlier loads in place.
        object[] dimLevelRow = new object[ConstantTable.mm(1)];
        dimLevelRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(0)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        object[] startDimRow = new object[ConstantTable.mm(1)];
        startDimRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(3)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        object[] stopDimRow = new object[ConstantTable.mm(1)];
        stopDimRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(5)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        object[] shutDownRow = new object[ConstantTable.mm(1)];
        shutDownRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(9)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }
}
