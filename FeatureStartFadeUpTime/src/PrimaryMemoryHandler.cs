using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class PrimaryMemoryHandler : MemoryBankHandler
{
    public PrimaryMemoryHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.kz(7) };
    }

    protected override void QueueDownloadProductInfo(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.kz(7), (byte)ConstantTable.kz(8), (byte)ConstantTable.kz(5), new Action<CommunicationMessage>(GenericNotifyDownloadComplete), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var data = BitConverter.GetBytes(Convert.ToUInt16(value));

        // Flip the bytes to big endian
        Array.Reverse(data);

        base.UnlockMemoryBank((ushort)ConstantTable.kz(7), node);
        base.WriteMemoryBank((ushort)ConstantTable.kz(7), (byte)ConstantTable.kz(8), data, node);
        base.LockMemoryBank((ushort)ConstantTable.kz(7), node);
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
