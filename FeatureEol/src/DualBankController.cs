using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

class DualBankController : MemoryBankDeviceBase
{
    public DualBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)Constants.Get(6), (ushort)Constants.Get(7) };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.Get(6), (byte)Constants.Get(8), (byte)Constants.Get(0), RaiseDataEvent, node);
    }

    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.Get(7), (byte)Constants.Get(9), (byte)Constants.Get(0), ParseValue, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? Constants.Get(0) : Constants.Get(1));
        byte[] buffer = new byte[Constants.Get(0)];
        buffer[Constants.Get(1)] = value;
        UnlockMemoryBank((ushort)Constants.Get(6), node);
        WriteMemoryBank((ushort)Constants.Get(6), (byte)Constants.Get(8), buffer, node);
        LockMemoryBank((ushort)Constants.Get(6), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] buffer = new byte[Constants.Get(0)];
        buffer[Constants.Get(1)] = (byte)(value / TxPowerAccuracy);
        UnlockMemoryBank((ushort)Constants.Get(7), node);
        WriteMemoryBank((ushort)Constants.Get(7), (byte)Constants.Get(9), buffer, node);
        LockMemoryBank((ushort)Constants.Get(7), node);
    }

    protected override void ParseEnabledFlag(CommunicationMessage message)
    {
        bool enabled = message.Data[Constants.Get(1)] == Constants.Get(0);
        RaiseDataEvent(enabled);
    }

    protected override void ParseValue(CommunicationMessage message)
    {
        int value = message.Data[Constants.Get(1)] * TxPowerAccuracy;
        RaiseDataEvent(value);
    }
}
