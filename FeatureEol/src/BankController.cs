using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

class BankController : MemoryBankDeviceBase
{
    public BankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)Constants.Get(10) };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.Get(11), (byte)Constants.Get(12), (byte)Constants.Get(0), RaiseDataEvent, node);
    }

    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.Get(10), (byte)Constants.Get(4), (byte)Constants.Get(0), ParseValue, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? Constants.Get(0) : Constants.Get(1));
        byte[] buffer = new byte[Constants.Get(2)];
        buffer[Constants.Get(1)] = value;
        buffer[Constants.Get(0)] = (byte)Constants.Get(13);
        WriteCommandEntry((ushort)Constants.Get(14), (byte)Constants.Get(0), buffer, node, Constants.Get(0) != 0);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] buffer = new byte[Constants.Get(2)];
        buffer[Constants.Get(1)] = (byte)(value / TxPowerAccuracy);
        WriteCommandEntry((ushort)Constants.Get(14), (byte)Constants.Get(15), buffer, node, Constants.Get(0) != 0);
    }

    protected override void ParseEnabledFlag(CommunicationMessage message)
    {
        bool enabled = (message.Data[Constants.Get(1)] & Constants.Get(0)) == Constants.Get(0);
        RaiseDataEvent(enabled);
    }

    protected override void ParseValue(CommunicationMessage message)
    {
        int value = message.Data[Constants.Get(1)] * TxPowerAccuracy;
        RaiseDataEvent(value);
    }
}
