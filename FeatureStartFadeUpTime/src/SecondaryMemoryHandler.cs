using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class SecondaryMemoryHandler : MemoryBankHandler
{
    public SecondaryMemoryHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.kz(9) };
    }

    protected override void QueueDownloadProductInfo(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.kz(9), (byte)ConstantTable.kz(6), (byte)ConstantTable.kz(5), new Action<CommunicationMessage>(GenericNotifyDownloadComplete), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var data = BitConverter.GetBytes(Convert.ToUInt16(value));

        // Flip the bytes to big endian
        Array.Reverse(data);
        byte[] doubledData = new byte[ConstantTable.kz(10)];
        doubledData[ConstantTable.kz(0)] = data[ConstantTable.kz(0)];
        doubledData[ConstantTable.kz(2)] = data[ConstantTable.kz(2)];

        base.WriteCommandEntry((ushort)ConstantTable.kz(11), (byte)ConstantTable.kz(12), doubledData, node, ConstantTable.kz(2) != 0);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        var data = message.Data;

        // Flip the bytes to little endian
        Array.Reverse(data);

        ushort value = BitConverter.ToUInt16(data, ConstantTable.kz(0));

        GenericNotifyDownloadComplete(value);
    }
}
