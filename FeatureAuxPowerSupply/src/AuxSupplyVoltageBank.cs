/*
 * Reads and writes one device memory bank for the auxiliary supply voltage feature, plugging into
 * a base class that decides when each override runs. Reads pass Response as the callback, writes
 * are wrapped in an unlock and lock of the same bank, and AppendAuxVoltageRow turns a received
 * message into a table row.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class AuxSupplyVoltageBank : MemoryBankDeviceBase
{
    public AuxSupplyVoltageBank(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the single bank used by the reads and writes below, so all of them must stay on the
    /// same bank number.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ProtocolConstants.kv(4) };
    }

    protected override void RequestDataFromDevice(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.kv(4), (byte)ProtocolConstants.kv(3), (byte)ProtocolConstants.kv(1), Response, node);
    }

    protected override void ProcessBankWrite(byte[] values, NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank is locked again once the new values
        // are written.
        UnlockMemoryBank((ushort)ProtocolConstants.kv(4), node);
        WriteMemoryBank((ushort)ProtocolConstants.kv(4), (byte)ProtocolConstants.kv(3), values, node);
        LockMemoryBank((ushort)ProtocolConstants.kv(4), node);
    }

    protected override void AppendAuxVoltageRow(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows;
        object[] row = new object[ProtocolConstants.kv(1)];
        row[ProtocolConstants.kv(0)] = message.Data[ProtocolConstants.kv(0)];
        // Rows.Add fills columns in order and throws if the array holds more values than the table
        // has columns.
        rows.Add(row);
    }
}
