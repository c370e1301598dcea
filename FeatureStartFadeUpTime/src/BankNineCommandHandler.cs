using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

class BankNineCommandHandler : MemoryBankHandler
{
    public BankNineCommandHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(bytes);
        byte[] entry = new byte[ConstantTable.Get(10)];
        entry[ConstantTable.Get(0)] = bytes[ConstantTable.Get(0)];
        entry[ConstantTable.Get(2)] = bytes[ConstantTable.Get(2)];
        base.WriteCommandEntry((ushort)ConstantTable.Get(11), (byte)ConstantTable.Get(12), entry, node, ConstantTable.Get(2) != 0);
    }

    protected override void SetupDefaultValue(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.Get(9), (byte)ConstantTable.Get(6), (byte)ConstantTable.Get(5), CmdReadResult, node);
    }

    protected override void HandleResponse(CommunicationMessage message)
    {
        byte[] value = message.Data;
        Array.Reverse(value);
        UpdateSetting(BitConverter.ToUInt16(value, 0));
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.Get(9) };
    }
}
