/*
 * Reads and writes a single memory bank of a network node through the base class's memory-bank
 * calls, and turns received message data into rows of the aux supply voltage table. The same bank
 * code is reported as used, read and written. Writes are bracketed by unlock and lock of that
 * bank.
 */
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;

/** Feature:		aux power support class
 *  Description:	Read auxiliary power supply information
 */
internal class AuxPowerSupplyMemoryDevice : MemoryBankDevice
{
    public AuxPowerSupplyMemoryDevice(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> usedMem = new List<ushort>();
        usedMem.Add((ushort)ValueCodes.kv(4));
        return usedMem;
    }

    protected override void Read(NetworkNode node)
    {
        // Replies are handled by FeatureGeneric_MessageReceived, not returned here.
        ReadMemoryBank((ushort)ValueCodes.kv(4), (byte)ValueCodes.kv(3), (byte)ValueCodes.kv(1), FeatureGeneric_MessageReceived, node);
    }

    protected override void WriteBankValues(byte[] values, NetworkNode node)
    {
        // The write runs only between this unlock and the lock below, so keep this order.
        UnlockMemoryBank((ushort)ValueCodes.kv(4), node);
        WriteMemoryBank((ushort)ValueCodes.kv(4), (byte)ValueCodes.kv(3), values, node);
        LockMemoryBank((ushort)ValueCodes.kv(4), node);
    }

    protected override void AppendAuxVoltageRow(CommunicationMessage message)
    {
        // The row length and the cell index both come from ValueCodes.kv, so they must match the
        // voltage table's columns.
        object[] row = new object[ValueCodes.kv(1)];
        row[ValueCodes.kv(0)] = message.Data[ValueCodes.kv(0)];
        FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(row);
    }
}
