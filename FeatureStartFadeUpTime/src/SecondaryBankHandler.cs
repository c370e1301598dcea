using System;
using System.Collections.Generic;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class SecondaryBankHandler : MemoryBankHandler
{ 
    public SecondaryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected static ushort BankNumber()
    {
        return (ushort)bj.kz(9);
    }

    protected static byte StartOffset()
    {
        return (byte)bj.kz(6);
    }

    private static byte ReadDataLength()
    {
        return (byte)bj.kz(5);
    }

    private static ushort CommandBankNumber()
    {
        return (ushort)bj.kz(11);
    }

    private static byte CommandOffset()
    {
        return (byte)bj.kz(12);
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

    protected override void WriteCommandValue(int value, NetworkNode node)
    {
        byte[] offsetBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        //Reverse the bytes
        Array.Reverse(offsetBytes);
        byte[] valueBytes = { 0x00, 0x00 };
        valueBytes[0] = offsetBytes[0];
        valueBytes[1] = offsetBytes[1];
        //Write the value as a command entry.
        WriteCommandEntry(CommandBankNumber(), CommandOffset(), valueBytes, node, true);
    }

    protected override void ProcessResponse(CommunicationMessage message)
    {
        byte[] offsetBytesInFile = message.Data;
        //Reverse the bytes
        Array.Reverse(offsetBytesInFile);
        var offset = BitConverter.ToUInt16(offsetBytesInFile, 0);
        DoAfterRead(offset);
    }
}
