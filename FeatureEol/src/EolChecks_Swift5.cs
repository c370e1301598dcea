using System.Collections.Generic;

class SecondaryBankHandler : BankHandlerBase
{
    public SecondaryBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 10 };
    }

    protected override void ReadValueBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(10, 4, 1, b => ParseScaledValue(b), node);
    }

    protected override void ReadFlagBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(11, 12, 1, b => RaiseValueChanged(b), node);
    }

    protected override void WriteScaledValue(int value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[] { (byte)(value / ScaleFactor), 0 };
        WriteCommandEntry(14, 15, data, node, true);
    }

    protected override void ParseScaledValue(CommLayerInterface.CommunicationMessage message)
    {
        int value = message.Data[0] * ScaleFactor;
        base.RaiseValueChanged(value);
    }

    protected override void ParseFlagMessage(CommLayerInterface.CommunicationMessage message)
    {
        bool state = (message.Data[0] & 0x01) == 0x01;
        base.RaiseValueChanged(state);
    }

    protected override void WriteFlagValue(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[] { enabled ? (byte)1 : (byte)0, 13 };
        WriteCommandEntry(14, 1, data, node, true);
    }
}

class ExtendedBankHandler : SecondaryBankHandler
{
    public ExtendedBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ReadFlagBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(10, 16, 1, b => RaiseValueChanged(b), node);
    }

    protected override void WriteFlagValue(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[] { enabled ? (byte)1 : (byte)0 };
        UnlockMemoryBank(10, node);
        WriteMemoryBank(10, 16, data, node);
        LockMemoryBank(10, node);
    }

    protected override void WriteScaledValue(int value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[] { (byte)(value / ScaleFactor) };
        UnlockMemoryBank(10, node);
        WriteMemoryBank(10, 4, data, node);
        LockMemoryBank(10, node);
    }
}
