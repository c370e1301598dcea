/*
 * Reads and writes one byte at offset 0xFC of memory bank 0x2B on a node. Reads hand the first
 * reply byte to AddValueRow, and writes run unlock, write, lock in that order.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using CommLayer;

internal class BankAccessor : MemoryBankAccessBase
{
    public BankAccessor(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { 0x2B }; }
    protected override void ReadBriretecMin_Internal(NetworkNode node)
    {
        ReadMemoryBank(0x2B, 0xFC, 1, ProcessMessage, node);
    }
    protected override void ProcessMessage(CommunicationMessage message)
    {
        byte responseByte = message.Data[0];
        AddValueRow(responseByte);
    }
    protected override void OnWriteNode(Int32 value, NetworkNode node)
    {
        UnlockMemoryBank(0x2B, node);

        byte[] data = new byte[1];
        // The cast keeps only the low 8 bits, so 300 is written as 44.
        data[0] = (byte)value;
        WriteMemoryBank(0x2B, 0xFC, data, node);

        LockMemoryBank(0x2B, node);
    }
}
