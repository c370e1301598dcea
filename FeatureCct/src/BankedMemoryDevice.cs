/*
 * Reads and writes one 16-bit value kept in a node's memory bank through the base class's bank
 * helpers. Writes unlock the bank, send the value most significant byte first, then relock it;
 * replies are byte-reversed on little-endian hosts before decoding and appending the value as a
 * row.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
// ReSharper disable once CheckNamespace
internal class BankedMemoryDevice : CctScriptBase
{
    public BankedMemoryDevice(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)BankConstants.bb(5) };
    }

    protected override void ReadCctValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.bb(5), (byte)BankConstants.bb(6),
            (byte)BankConstants.bb(2), OnMessageReceived, node);
    }

    protected override void OnNodeWrite(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException outside 0 to 65535; after reversal, 0x1234
        // goes out as 0x12, 0x34.
        var setBaudRateFrameT = BitConverter.GetBytes(Convert.ToUInt16(value));
        var bf = BitConverter.IsLittleEndian ? 1 : 0;
        if (bf == 1) Array.Reverse(setBaudRateFrameT);
        UnlockMemoryBank((ushort)BankConstants.bb(5), node);
        WriteMemoryBank((ushort)BankConstants.bb(5), (byte)BankConstants.bb(6), setBaudRateFrameT, node);
        LockMemoryBank((ushort)BankConstants.bb(5), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        var b = message.Data;
        var bf = BitConverter.IsLittleEndian ? 1 : 0;
        // The reversal happens in place on message.Data, so the decode offset below counts within
        // the reversed buffer.
        if (bf == 1) Array.Reverse(b);
        var ramBuffer = BitConverter.ToUInt16(b, BankConstants.bb(1));
        AppendRow(ramBuffer);
    }
}
