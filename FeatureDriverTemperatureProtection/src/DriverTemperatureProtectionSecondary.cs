/*
 * Handles the same settings for another memory layout by overriding each bank access of
 * DriverTemperatureProtectionPrimary. The enabled flag and dim values are in the bank from
 * ConstantSource.mm(10), and the TMax thresholds are read from a second bank, mm(12). Reads go
 * through ReadMemoryBank with a callback that appends rows to FeatureData, and writes are placed
 * between unlock and lock on bank mm(10). The callbacks and AddValue are declared again here
 * because a subclass cannot reach private members of its base class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DriverTemperatureProtectionSecondary : DriverTemperatureProtectionPrimary
{
    // Methods

    public DriverTemperatureProtectionSecondary(ICommunicationManager manager) : base(manager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort) ConstantSource.mm(10)
        };
    }
    protected override void ReadEnabledBank(NetworkNode node)
    {
        // In this layout the enabled byte is at offset mm(11).
        base.ReadMemoryBank((ushort) ConstantSource.mm(10), (byte) ConstantSource.mm(11), (byte) ConstantSource.mm(1), new System.Action<CommunicationMessage>(this.OnEnabledRead), node);
    }
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte settingMaskToWrite = (byte)(enabled ? ConstantSource.mm(1) : ConstantSource.mm(0));

        base.UnlockMemoryBank((ushort)ConstantSource.mm(10), node);

        byte[] data = new byte[ConstantSource.mm(1)];
        data[ConstantSource.mm(0)] = settingMaskToWrite;
        base.WriteMemoryBank((ushort)ConstantSource.mm(10), (byte)ConstantSource.mm(11), data, node);

        base.LockMemoryBank((ushort)ConstantSource.mm(10), node);
    }
    protected override void ReadDimLevelBank(NetworkNode node)
    {
        // Reads mm(5) bytes from offset mm(5), the same offset WriteDimSettings writes to.
        // OnDimLevelRead takes the settings from positions mm(0), mm(1), mm(3) and mm(8).
        base.ReadMemoryBank((ushort) ConstantSource.mm(10), (byte) ConstantSource.mm(5), (byte) ConstantSource.mm(5), new System.Action<CommunicationMessage>(this.OnDimLevelRead), node);
    }
    protected override void ReadDimSettingsBank(NetworkNode node)
    {
        // Reads mm(8) bytes from bank mm(12) at offset mm(13), a different bank from the one the
        // other methods use. OnTMaxRead stores the thresholds.
        base.ReadMemoryBank((ushort)ConstantSource.mm(12), (byte)ConstantSource.mm(13), (byte)ConstantSource.mm(8), new Action<CommunicationMessage>(this.OnTMaxRead), node);
    }
    protected override void WriteDimSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Only the four setting positions are assigned: mm(0), mm(1), mm(3) and mm(8), the same
        // ones OnDimLevelRead reads back. Every other byte keeps the zero default of a new byte
        // array. Each key must be in values, or the indexer throws before the bank is unlocked.
        byte[] array = new byte[ConstantSource.mm(5)];
        array[ConstantSource.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        array[ConstantSource.mm(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        array[ConstantSource.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        array[ConstantSource.mm(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        base.UnlockMemoryBank((ushort)ConstantSource.mm(10), node);
        base.WriteMemoryBank((ushort)ConstantSource.mm(10), (byte)ConstantSource.mm(5), array, node);
        base.LockMemoryBank((ushort)ConstantSource.mm(10), node);
    }

    // Methods

    private void OnEnabledRead(CommunicationMessage message)
    {
        DataRowCollection rows = this.FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows;
        object[] row = new object[ConstantSource.mm(1)];
        // A first byte equal to mm(1) becomes true and any other value becomes false, which
        // mirrors the byte WriteEnabled writes.
        row[ConstantSource.mm(0)] = message.Data[ConstantSource.mm(0)] == ConstantSource.mm(1);
        rows.Add(row);
    }
    private void OnDimLevelRead(CommunicationMessage message)
    {
        AddValue(FeatureSet.DriverTemperatureProtection.DimLevel, message.Data[ConstantSource.mm(0)]);
        AddValue(FeatureSet.DriverTemperatureProtection.StartDim, message.Data[ConstantSource.mm(1)]);
        AddValue(FeatureSet.DriverTemperatureProtection.StopDim, message.Data[ConstantSource.mm(3)]);
        AddValue(FeatureSet.DriverTemperatureProtection.ShutDown, message.Data[ConstantSource.mm(8)]);
    }
    /// <summary>
    /// Takes three thresholds from positions mm(0), mm(1) and mm(3) of the reply and adds each one
    /// as a row in its own table.
    /// </summary>
    private void OnTMaxRead(CommunicationMessage message)
    {
        //Tmax
        AddValue(FeatureSet.DriverTemperatureProtection.TMaxStart, message.Data[ConstantSource.mm(0)]);
        AddValue(FeatureSet.DriverTemperatureProtection.TMaxStop, message.Data[ConstantSource.mm(1)]);
        AddValue(FeatureSet.DriverTemperatureProtection.TMaxShutdown, message.Data[ConstantSource.mm(3)]);
    }
    private void AddValue(string key, byte value)
    {
        // Each call adds another row, so repeated reads leave several rows for one setting.
        DataRowCollection rows = this.FeatureData[key].Rows;
        object[] row = new object[ConstantSource.mm(1)];
        row[ConstantSource.mm(0)] = value;
        rows.Add(row);
    }
}
