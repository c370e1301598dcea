/*
 * Reads and writes a single memory bank at address 0x8500 on a network node. A read fetches one
 * byte from offset 0. A write is wrapped in unlock and lock calls. The received byte is stored as
 * a TxPower feature row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class TxPowerBankHandler : MemoryBankHandler
{
    public TxPowerBankHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 0x8500 };
    }

    protected override void _RetrieveValues(NetworkNode node)
    {
        ReadMemoryBank(0x8500, 0, 0x01, co, node);
    }

    protected override void WriteNodeMemory(byte[] values, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it, so it is left locked
        // once the write finishes.
        UnlockMemoryBank(0x8500, node);

        WriteMemoryBank(0x8500, 0, values, node);

        LockMemoryBank(0x8500, node);
    }

    protected override void StoreTxPowerRow(CommunicationMessage message)
    {
        // The first data byte is read as a signed value, so 0xFF is stored as -1.
        FeatureData[FeatureSet.TxPower.TxPower].Rows.Add((sbyte)message.Data[0x00]);
    }
}
