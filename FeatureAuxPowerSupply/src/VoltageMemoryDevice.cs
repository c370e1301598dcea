/*
 * Reads and writes one memory bank through the base class's communication calls, and adds the
 * first data byte of each reply as a new row in the AuxSupplyVoltage table of the feature data.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class VoltageMemoryDevice : MemoryBankDevice
{
    public VoltageMemoryDevice(ICommunicationManager commManager) : base(commManager) { }
    /// <summary>
    /// Lists the single bank index that the read and write methods below also use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)DeviceConstants.kv(4) };
    }
    protected override void ReadVoltageBank(NetworkNode node)
    {
        // The reply is handed to cn.
        base.ReadMemoryBank((ushort)DeviceConstants.kv(4), (byte)DeviceConstants.kv(3), (byte)DeviceConstants.kv(1), new Action<CommunicationMessage>(cn), node);
    }
    protected override void AddVoltageRow(CommunicationMessage message)
    {
        DataRowCollection rows = base.FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows;
        // The row length comes from a constant, and only the first cell is filled, from the first
        // byte of the message data.
        object[] row = new object[DeviceConstants.kv(1)];
        row[DeviceConstants.kv(0)] = message.Data[DeviceConstants.kv(0)];
        rows.Add(row);
    }
    protected override void WriteVoltageBank(byte[] values, NetworkNode node)
    {
        // The write sits between an unlock and a relock of the same bank.
        base.UnlockMemoryBank((ushort)DeviceConstants.kv(4), node);
        base.WriteMemoryBank((ushort)DeviceConstants.kv(4), (byte)DeviceConstants.kv(3), values, node);
        base.LockMemoryBank((ushort)DeviceConstants.kv(4), node);
    }
}
