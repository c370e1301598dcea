using System.Collections.Generic;

internal class PrimaryBankHandler : BankHandlerBase
{
    public PrimaryBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 6, 7 };
    }

    protected override void ReadValueBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(7, 9, 1, b => ParseScaledValue(b), node);
    }

    protected override void ReadFlagBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(6, 8, 1, b => RaiseValueChanged(b), node);
    }


    protected override void WriteScaledValue(int value, NetworkLayout.NetworkNode endpoint)
    {
        byte[] data = new byte[] { (byte)(value / ScaleFactor) };
        UnlockMemoryBank(7, endpoint);
        WriteMemoryBank(7, 9, data, endpoint);
        LockMemoryBank(7, endpoint);
    }


    protected override void ParseScaledValue(CommLayerInterface.CommunicationMessage message)
    {
        int value = message.Data[0] * ScaleFactor;
        base.RaiseValueChanged(value);
    }

    protected override void ParseFlagMessage(CommLayerInterface.CommunicationMessage message)
    {
        bool state = message.Data[0] == 1;
        base.RaiseValueChanged(state);
    }

    protected override void WriteFlagValue(bool enabled, NetworkLayout.NetworkNode endpoint)
    {
        byte[] data = new byte[] { enabled ? (byte)1 : (byte)0 };
        UnlockMemoryBank(6, endpoint);
        WriteMemoryBank(6, 8, data, endpoint);
        LockMemoryBank(6, endpoint);
    }

}
