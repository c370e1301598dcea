using System;
using System.Collections.Generic;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class PrimaryBankHandler : MemoryBankHandler
{ 
    public PrimaryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    private static ushort BankNumber()
    {
        return (ushort)bj.kz(7);
    }

    private static byte StartOffset()
    {
        return (byte)bj.kz(8);
    }

    private static byte ReadDataLength()
    {
        return (byte)bj.kz(5);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { BankNumber() };
    }

    protected override void DoRequestFromNode(NetworkNode node)
    {
        //Read the memory bank from a node.
        ReadMemoryBank(BankNumber(), StartOffset(), ReadDataLength(), DoAfterRead, node);
    }

    protected override void WriteWordValue(int value, NetworkNode node)
    {
        var offsetBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        //Reverse the bytes
        Array.Reverse(offsetBytes);
        //Unlock the bank of memory.
        UnlockMemoryBank(BankNumber(), node);
        //Write to the bank of memory.
        WriteMemoryBank(BankNumber(), StartOffset(), offsetBytes, node);
        //Lock the bank of memory.
        LockMemoryBank(BankNumber(), node);
    }

    protected override void ProcessReply(CommunicationMessage message)
    {
        byte[] offsetBytesInFile = message.Data;
        //Reverse the bytes
        Array.Reverse(offsetBytesInFile);
        var offset = BitConverter.ToUInt16(offsetBytesInFile, 0);
        DoAfterRead(offset);
    }
}
