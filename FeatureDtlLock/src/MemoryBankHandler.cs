/*
 * Reads and writes one byte of memory bank 0x04 on a network node through the base class's bank
 * helpers. A read's reply fills the DtlLock enabled table, and a write sits between unlock and
 * lock calls on that bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankHandler : BankAccessBase
{
    internal MemoryBankHandler(CommLayer.ICommunicationManager manager) : base(manager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() {0x04};
    }
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        base.ReadMemoryBank(0x04, 0x03, 0x01, new Action<CommunicationMessage>(OnBankRead), node);
    }
    protected override void RunBankProtocol(byte value, NetworkNode node)
    {
        var data = new byte[0x01];
        data[0] = value;
        // Unlock, write and lock run in this order on the same bank 0x04.
        base.UnlockMemoryBank(0x04, node);
        base.WriteMemoryBank(0x04, 0x03, data, node);
        base.LockMemoryBank(0x04, node);
    }

    private void OnBankRead(CommunicationMessage message)
    {
        // Only the reply's first byte is kept, and each reply adds a new row.
        FeatureData[Utility.FeatureSet.DtlLock.Enabled].Rows.Add(message.Data[0]);
    }
}
