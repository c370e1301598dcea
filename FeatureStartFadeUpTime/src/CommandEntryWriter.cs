using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class CommandEntryWriter : MemoryBankOperation
{
    public CommandEntryWriter(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> list;
        list = new List<ushort>();
        list.Add((ushort)ProtocolConstants.kz(9));
        return list;
    }
    protected override void ReadValue(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ProtocolConstants.kz(9), (byte)ProtocolConstants.kz(6), (byte)ProtocolConstants.kz(5), new Action<CommunicationMessage>(cl), node);
    }
    protected override void WriteCommandEntry(int value, NetworkNode node)
    {
        byte[] data;
        byte[] parameters;
        data = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(data);
        parameters = new byte [ ProtocolConstants.kz(10) ];
        parameters [ ProtocolConstants.kz(0) ] = data [ ProtocolConstants.kz(0) ];
        parameters [ ProtocolConstants.kz(3) ] = data [ ProtocolConstants.kz(3) ];
        base.WriteCommandEntry((ushort)ProtocolConstants.kz(11), (byte)ProtocolConstants.kz(12), parameters, node, ProtocolConstants.kz(3) != 0);
    }
    protected override void HandleEntryReply(CommunicationMessage message)
    {
        Array.Reverse(message.Data);
        UInt16 read;
        read = BitConverter.ToUInt16(message.Data, ProtocolConstants.kz(0));
        cl(read);
    }
}
