using System;
using CommLayer;
using Utility;
using NetworkLayout;
using System.Collections.Generic;
using CommLayerInterface;

class AIDC_Invalbeto_Imager : MemoryBankHandler
{
    public AIDC_Invalbeto_Imager(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.Get(10) };
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(11), (byte)ConstantTable.Get(12), (byte)ConstantTable.Get(0), new Action<CommunicationMessage>(_responseAfterEnable), node);
    }

    protected override void ReadSecondaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(4), (byte)ConstantTable.Get(0), new Action<CommunicationMessage>(OnSecondaryMessage), node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte valueToWrite = (byte)(enabled ? ConstantTable.Get(0) : ConstantTable.Get(1));
        byte[] data = new byte[ConstantTable.Get(2)];
        data[ConstantTable.Get(1)] = valueToWrite;
        data[ConstantTable.Get(0)] = (byte)ConstantTable.Get(13);

        WriteCommandEntry((ushort)ConstantTable.Get(14), (byte)ConstantTable.Get(0), data, node, ConstantTable.Get(0) != 0);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.Get(2)];
        data[ConstantTable.Get(1)] = (byte)(value / ScaleFactor);

        WriteCommandEntry((ushort)ConstantTable.Get(14), (byte)ConstantTable.Get(15), data, node, ConstantTable.Get(0) != 0);
    }

    protected override void OnPrimaryMessage(CommunicationMessage message)
    {
        bool enaletrig = (message.Data[ConstantTable.Get(1)] & ConstantTable.Get(0)) == ConstantTable.Get(0);
        _responseAfterEnable(enaletrig);
    }

    protected override void OnSecondaryMessage(CommunicationMessage message)
    {
        int value = message.Data[ConstantTable.Get(1)] * ScaleFactor;
        _responseAfterEnable(value);
    }
}

class AIDC_Invalbeto_Imager_MemoryBank : AIDC_Invalbeto_Imager
{
    public AIDC_Invalbeto_Imager_MemoryBank(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(16), (byte)ConstantTable.Get(0), new Action<CommunicationMessage>(_responseAfterEnable), node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = (byte)(enabled ? ConstantTable.Get(0) : ConstantTable.Get(1));

        UnlockMemoryBank((ushort)ConstantTable.Get(10), node);
        WriteMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(16), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(10), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = (byte)(value / ScaleFactor);

        UnlockMemoryBank((ushort)ConstantTable.Get(10), node);
        WriteMemoryBank((ushort)ConstantTable.Get(10), (byte)ConstantTable.Get(4), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(10), node);
    }
}
