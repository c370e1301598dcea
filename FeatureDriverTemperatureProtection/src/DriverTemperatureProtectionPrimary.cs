/*
 * Reads and writes a node's driver temperature protection settings in one memory bank, the one
 * given by ConstantSource.mm(6), which UsedMemoryBanks reports to the base class. The Read
 * overrides request a byte range and pass the reply to a private callback, which appends
 * one-column rows to the FeatureData table for each setting. The Write overrides build a byte
 * buffer and place each WriteMemoryBank call between UnlockMemoryBank and LockMemoryBank on the
 * same bank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DriverTemperatureProtectionPrimary : MemoryBankFeature
{
    // Methods

    internal DriverTemperatureProtectionPrimary(ICommunicationManager manager) : base(manager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort) ConstantSource.mm(6)
        };
    }
    protected override void ReadEnabledBank(NetworkNode node)
    {
        // Reads one byte at offset mm(7) of the bank; OnEnabledRead handles the reply.
        base.ReadMemoryBank((ushort) ConstantSource.mm(6), (byte) ConstantSource.mm(7), (byte) ConstantSource.mm(1), new System.Action<CommunicationMessage>(this.OnEnabledRead), node);
    }
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // The byte is mm(1) for enabled and mm(0) for disabled, which matches the comparison in
        // OnEnabledRead.
        byte settingMaskToWrite = (byte)(enabled ? ConstantSource.mm(1) : ConstantSource.mm(0));

        // Unlocking before the write and locking after it leaves the bank locked once the call
        // returns.
        base.UnlockMemoryBank((ushort)ConstantSource.mm(6), node);

        byte[] data = new byte[ConstantSource.mm(1)];
        data[ConstantSource.mm(0)] = settingMaskToWrite;
        base.WriteMemoryBank((ushort)ConstantSource.mm(6), (byte)ConstantSource.mm(7), data, node);

        base.LockMemoryBank((ushort)ConstantSource.mm(6), node);
    }
    protected override void ReadDimLevelBank(NetworkNode node)
    {
        // Reads from offset mm(4), the same offset WriteDimSettings writes to, and OnDimLevelRead
        // takes the four settings from the reply.
        base.ReadMemoryBank((ushort) ConstantSource.mm(6), (byte) ConstantSource.mm(4), (byte) ConstantSource.mm(2), new System.Action<CommunicationMessage>(this.OnDimLevelRead), node);
    }
    protected override void ReadDimSettingsBank(NetworkNode node)
    {
    }
    protected override void WriteDimSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Positions mm(0), mm(3), mm(5) and mm(9) hold the four settings, the same positions
        // OnDimLevelRead reads. The other assigned positions are written as mm(0). A missing key
        // in values throws KeyNotFoundException before the bank is unlocked.
        byte[] data = new byte[ConstantSource.mm(2)];
        data[ConstantSource.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ConstantSource.mm(1)] = (byte)ConstantSource.mm(0);
        data[ConstantSource.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[ConstantSource.mm(8)] = (byte)ConstantSource.mm(0);
        data[ConstantSource.mm(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[ConstantSource.mm(4)] = (byte)ConstantSource.mm(0);
        data[ConstantSource.mm(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        base.UnlockMemoryBank((ushort)ConstantSource.mm(6), node);
        base.WriteMemoryBank((ushort)ConstantSource.mm(6), (byte)ConstantSource.mm(4), data, node);
        base.LockMemoryBank((ushort)ConstantSource.mm(6), node);
    }

    // Methods

    private void OnEnabledRead(CommunicationMessage message)
    {
        DataRowCollection rows = this.FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows;
        object[] row = new object[ConstantSource.mm(1)];
        // A first byte other than mm(1) is stored as false.
        row[ConstantSource.mm(0)] = message.Data[ConstantSource.mm(0)] == ConstantSource.mm(1);
        rows.Add(row);
    }
    private void OnDimLevelRead(CommunicationMessage message)
    {
        AddValue(FeatureSet.DriverTemperatureProtection.DimLevel, message.Data[ConstantSource.mm(0)]);
        AddValue(FeatureSet.DriverTemperatureProtection.StartDim, message.Data[ConstantSource.mm(3)]);
        AddValue(FeatureSet.DriverTemperatureProtection.StopDim, message.Data[ConstantSource.mm(5)]);
        AddValue(FeatureSet.DriverTemperatureProtection.ShutDown, message.Data[ConstantSource.mm(9)]);
    }
    private void AddValue(string key, byte value)
    {
        // Adds a new row instead of replacing one, so each read adds another row to that setting's
        // table.
        DataRowCollection rows = this.FeatureData[key].Rows;
        object[] row = new object[ConstantSource.mm(1)];
        row[ConstantSource.mm(0)] = value;
        rows.Add(row);
    }
}
