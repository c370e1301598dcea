/*
 * Reads and writes one value in a single memory bank of network nodes through the base class's
 * bank operations. A read's reply arrives in OnMessageReceived, which passes one data byte to
 * UpdateValues; a write unlocks the bank, writes, then relocks it.
 */
using System;
using System.Collections.Generic;
using DeviceLayerInterface;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MemoryBankClient : MemoryBankBase
{
    public MemoryBankClient(ICommunicationManager commManager) : base(commManager)
    {
        
    }

    /// <summary>
    /// Names the same bank that ReadNodeMemory and WriteValueToBank address.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (ushort)ConstantTable.kx(5) };
    }

    protected override void ReadNodeMemory(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.kx(5), (byte)ConstantTable.kx(4), (byte)ConstantTable.kx(0), ReadMessageCallback, node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        Byte i_val = message.Data[ConstantTable.kx(1)];
        // Widening the byte limits received values to 0–255.
        UpdateValues((int)i_val);
    }

    protected override void WriteValueToBank(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.kx(5), node);

        ushort bank = (ushort)ConstantTable.kx(5);
        byte offset = (byte)ConstantTable.kx(4);
        Byte[] data = new Byte[ConstantTable.kx(0)];
        // The cast keeps only the value's low byte, so 300 is written as 44.
        data[ConstantTable.kx(1)] = (byte)value;

        WriteMemoryBank(bank, offset, data, node);

        // Relocking after the write keeps the unlock scoped to this write.
        LockMemoryBank((ushort)ConstantTable.kx(5), node);
    }

   
}
