using System;
using CommLayer;
using Utility;
using NetworkLayout;
using System.Collections.Generic;
using CommLayerInterface;

class AIDC_Product_Info : MemoryBankHandler
{
    public AIDC_Product_Info(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.Get(6), (ushort)ConstantTable.Get(7) };
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(6), (byte)ConstantTable.Get(8), (byte)ConstantTable.Get(0), new Action<CommunicationMessage>(_responseAfterEnable), node);
    }

    protected override void ReadSecondaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), (byte)ConstantTable.Get(0), new Action<CommunicationMessage>(OnSecondaryMessage), node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte valueToWrite = (byte)(enabled ? ConstantTable.Get(0) : ConstantTable.Get(1));
        byte[] data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = valueToWrite;

        UnlockMemoryBank((ushort)ConstantTable.Get(6), node);
        WriteMemoryBank((ushort)ConstantTable.Get(6), (byte)ConstantTable.Get(8), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(6), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = (byte)(value / ScaleFactor);

        UnlockMemoryBank((ushort)ConstantTable.Get(7), node);
        WriteMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    protected override void OnPrimaryMessage(CommunicationMessage message)
    {
        bool enaletrig = message.Data[ConstantTable.Get(1)] == ConstantTable.Get(0);
        _responseAfterEnable(enaletrig);
    }

    protected override void OnSecondaryMessage(CommunicationMessage message)
    {
        int value = message.Data[ConstantTable.Get(1)] * ScaleFactor;
        _responseAfterEnable(value);
    }
}
