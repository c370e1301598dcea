using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;

class PrimaryBankAccess : EolRollFeature_Fenbefen
{
    public PrimaryBankAccess(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {0x0006, 0x0007};
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        base.ReadMemoryBank(0x0006, 0x08, 1, OnStatusReceived, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        base.ReadMemoryBank(0x0007, 0x09, 1, OnValueReceived, node);
    }

    protected override void WriteStatus(bool enabled, NetworkNode node)
    {
        byte dataVal = (byte)((enabled) ? 1 : 0);
        byte[] data = new byte[1];
        data[0] = dataVal;

        base.UnlockMemoryBank(0x0006, node);
        base.WriteMemoryBank(0x0006, 0x08, data, node);
        base.LockMemoryBank(0x0006, node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(value / mValue);

        base.UnlockMemoryBank(0x0007, node);
        base.WriteMemoryBank(0x0007, 0x09, data, node);
        base.LockMemoryBank(0x0007, node);
    }

    protected override void OnStatusReceived(CommunicationMessage message)
    {
        bool isTested = message.Data[0] == 1;
        NotifyOnValue(isTested);
    }

    protected override void OnValueReceived(CommunicationMessage message)
    {
        int valueToNotify = message.Data[0] * mValue;
        NotifyOnValue(valueToNotify);
    }
}

class SecondaryBankAccess : EolRollFeature_Fenbefen
{
    public SecondaryBankAccess(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {0x000A};
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        base.ReadMemoryBank(0x000B, 0x0C, 1, OnStatusReceived, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        base.ReadMemoryBank(0x000A, 0x04, 1, OnValueReceived, node);
    }

    protected override void WriteStatus(bool enabled, NetworkNode node)
    {
        byte data = (byte)((enabled) ? 1 : 0);

        byte[] dataArr = new byte[2];
        dataArr[0] = data;
        dataArr[1] = 0x0D;

        base.WriteCommandEntry(0x0E, 1, dataArr, node, true);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0] = (byte)(value / mValue);

        base.WriteCommandEntry(0x0E, 0x0F, data, node, true);
    }

    protected override void OnStatusReceived(CommunicationMessage message)
    {
        bool isTested = (message.Data[0] & 1) == 1;
        NotifyOnValue(isTested);
    }

    protected override void OnValueReceived(CommunicationMessage message)
    {
        int valueToNotify = message.Data[0] * mValue;
        NotifyOnValue(valueToNotify);
    }
}

class TertiaryBankAccess : SecondaryBankAccess
{
    public TertiaryBankAccess(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        base.ReadMemoryBank(0x000A, 0x10, 1, OnStatusReceived, node);
    }

    protected override void WriteStatus(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)((enabled) ? 1 : 0);

        base.UnlockMemoryBank(0x000A, node);
        base.WriteMemoryBank(0x000A, 0x10, data, node);
        base.LockMemoryBank(0x000A, node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(value / mValue);

        base.UnlockMemoryBank(0x000A, node);
        base.WriteMemoryBank(0x000A, 0x04, data, node);
        base.LockMemoryBank(0x000A, node);
    }
}
