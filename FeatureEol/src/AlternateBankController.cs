using CommLayer;
using NetworkLayout;

class AlternateBankController : BankController
{
    public AlternateBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.Get(10), (byte)Constants.Get(16), (byte)Constants.Get(0), RaiseDataEvent, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte[] buffer = new byte[Constants.Get(0)];
        buffer[Constants.Get(1)] = (byte)(enabled ? Constants.Get(0) : Constants.Get(1));
        UnlockMemoryBank((ushort)Constants.Get(10), node);
        WriteMemoryBank((ushort)Constants.Get(10), (byte)Constants.Get(16), buffer, node);
        LockMemoryBank((ushort)Constants.Get(10), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] buffer = new byte[Constants.Get(0)];
        buffer[Constants.Get(1)] = (byte)(value / TxPowerAccuracy);
        UnlockMemoryBank((ushort)Constants.Get(10), node);
        WriteMemoryBank((ushort)Constants.Get(10), (byte)Constants.Get(4), buffer, node);
        LockMemoryBank((ushort)Constants.Get(10), node);
    }
}
