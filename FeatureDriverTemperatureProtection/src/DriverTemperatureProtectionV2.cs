/*
 * Handles a variant of the driver temperature protection feature that keeps the enabled flag and
 * dim settings in bank mm(10) and also reads the TMax start, stop and shutdown values from bank
 * mm(12). It inherits DriverTemperatureProtectionV1 but overrides every memory-touching member, so
 * none of V1's bank numbers or offsets are used. Its private callbacks hide V1's private callbacks
 * of the same name, and each method here binds to this class's copies. The dim settings are packed
 * with no gap bytes, and the read and write layouts share the same indices.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

class DriverTemperatureProtectionV2 : DriverTemperatureProtectionV1
{
    public DriverTemperatureProtectionV2(CommLayer.ICommunicationManager manager) : base(manager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Replaces V1's bank list with bank mm(10) alone.
        return new List<ushort>() { (ushort)ConstantTable.mm(10) };
    }

    protected override void LoadEnabledFlag(NetworkNode node)
    {
        // Performs the same one-byte enabled read as V1, but at bank mm(10), offset mm(11).
        this.ReadMemoryBank((ushort)ConstantTable.mm(10), (byte)ConstantTable.mm(11), (byte)ConstantTable.mm(1), this.Callback_1, node);
    }

    protected override void WriteEnabledStatus(bool enabled, NetworkNode node)
    {
        // Uses the same encoding that Callback_1 checks: mm(1) for enabled, mm(0) otherwise.
        byte status = (byte)(enabled ? ConstantTable.mm(1) : ConstantTable.mm(0));
        byte[] statusData = new byte[ConstantTable.mm(1)];
        statusData[ConstantTable.mm(0)] = status;

        this.UnlockMemoryBank((ushort)ConstantTable.mm(10), node);
        this.WriteMemoryBank((ushort)ConstantTable.mm(10), (byte)ConstantTable.mm(11), statusData, node);
        this.LockMemoryBank((ushort)ConstantTable.mm(10), node);
    }

    protected override void LoadDimLevel(NetworkNode node)
    {
        // Reads mm(5) bytes from offset mm(5). Callback_2 takes the four settings at indices
        // mm(0), mm(1), mm(3) and mm(8).
        this.ReadMemoryBank((ushort)ConstantTable.mm(10), (byte)ConstantTable.mm(5), (byte)ConstantTable.mm(5), this.Callback_2, node);
    }

    protected override void LoadProtectionSettings(NetworkNode node)
    {
        // Reads mm(8) bytes at offset mm(13) of bank mm(12) and hands them to Callback_3 for the
        // TMax values.
        this.ReadMemoryBank((ushort)ConstantTable.mm(12), (byte)ConstantTable.mm(13), (byte)ConstantTable.mm(8), this.Callback_3, node);
    }

    protected override void SaveProtectionSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Uses a packed layout with no gap bytes. The indices mirror those in Callback_2, and the
        // mm(5)-byte buffer goes back to offset mm(5), the same range that LoadDimLevel reads. A
        // missing key throws KeyNotFoundException before any unlock is sent.
        byte[] writeValues = new byte[ConstantTable.mm(5)];
        writeValues[ConstantTable.mm(0)] = values[Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        writeValues[ConstantTable.mm(1)] = values[Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        writeValues[ConstantTable.mm(3)] = values[Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        writeValues[ConstantTable.mm(8)] = values[Utility.FeatureSet.DriverTemperatureProtection.ShutDown];

        this.UnlockMemoryBank((ushort)ConstantTable.mm(10), node);

        this.WriteMemoryBank((ushort)ConstantTable.mm(10), (byte)ConstantTable.mm(5), writeValues, node);

        this.LockMemoryBank((ushort)ConstantTable.mm(10), node);
    }

    private void Callback_1(CommunicationMessage message)
    {
        object[] row = new object[ConstantTable.mm(1)];
        // Reads as true only when the byte equals mm(1), the value WriteEnabledStatus writes for
        // enabled.
        row[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(0)] == ConstantTable.mm(1);
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void Callback_2(CommunicationMessage message)
    {
        // Each load appends one row per setting, and rows from earlier loads stay.
        object[] dimLevelRow = new object[ConstantTable.mm(1)];
        dimLevelRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(0)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        object[] startDimRow = new object[ConstantTable.mm(1)];
        startDimRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(1)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        object[] stopDimRow = new object[ConstantTable.mm(1)];
        stopDimRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(3)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        object[] shutDownRow = new object[ConstantTable.mm(1)];
        shutDownRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(8)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }

    private void Callback_3(CommunicationMessage message)
    {
        // Bytes mm(0), mm(1) and mm(3) of the TMax read become TMaxStart, TMaxStop and
        // TMaxShutdown. SaveProtectionSettings takes no TMax keys, so these values are only loaded
        // here.
        object[] startRow = new object[ConstantTable.mm(1)];
        startRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(0)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(startRow);

        object[] stopRow = new object[ConstantTable.mm(1)];
        stopRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(1)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(stopRow);

        object[] shutdownRow = new object[ConstantTable.mm(1)];
        shutdownRow[ConstantTable.mm(0)] = message.Data[ConstantTable.mm(3)];
        this.FeatureData[Utility.FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(shutdownRow);
    }
}
