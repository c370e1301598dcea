using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class TuningBankAccessor : MemoryBankClient
{
    public TuningBankAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
       
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>() { (ushort)BankConstants.ky(6) };
    }
    /// <summary>
    /// Read current reader field antenna settings.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.ky(6), (byte)BankConstants.ky(5), (byte)BankConstants.ky(1), cp, node);
    }

    /// <summary>
    /// Write reader field antenna settings.
    /// </summary>
    protected override void WriteTuningValue(int fieldTaskTuningValue, NetworkNode node)
    {
        UnlockMemoryBank((ushort)BankConstants.ky(6), node);
        byte[] data = new byte[BankConstants.ky(1)];
        data[BankConstants.ky(0)] = (byte)fieldTaskTuningValue;
        WriteMemoryBank((ushort)BankConstants.ky(6), (byte)BankConstants.ky(5), data, node);
        LockMemoryBank((ushort)BankConstants.ky(6), node);
    }

    protected override void ReceiveTuningResponse(CommunicationMessage message)
    {
        cp((int)message.Data[BankConstants.ky(0)]);
    }
}
