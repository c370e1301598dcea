using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class BankWordWriter : MemoryBankOperation
{
    public BankWordWriter(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> list;
        list = new List<ushort>();
        list.Add((ushort)ProtocolConstants.kz(7));
        return list;
    }
    protected override void ReadValue(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ProtocolConstants.kz(7), (byte)ProtocolConstants.kz(8), (byte)ProtocolConstants.kz(5), new Action<CommunicationMessage>(cl), node);
    }
    protected override void WriteWordBank(int value, NetworkNode node)
    {
        byte[] data;
        data = BitConverter.GetBytes(Convert.ToUInt16(value));
        System.Array.Reverse(data);
        base.UnlockMemoryBank((ushort)ProtocolConstants.kz(7), node);
        base.WriteMemoryBank((ushort)ProtocolConstants.kz(7), (byte)ProtocolConstants.kz(8), data, node);
        base.LockMemoryBank((ushort)ProtocolConstants.kz(7), node);
    }
    protected override void HandleBankReply(CommunicationMessage message)
    {
        System.Array.Reverse(message.Data);
        UInt16 value;
        value = BitConverter.ToUInt16(message.Data, ProtocolConstants.kz(0));
        cl(value);
    }
}
