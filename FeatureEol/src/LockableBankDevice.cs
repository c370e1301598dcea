using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class LockableBankDevice : CommandDevice
{
    public LockableBankDevice(ICommunicationManager commManager)
        : base(commManager)
    { }

    protected override void ReadBoolBank(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ObfuscationConstants.Get(10),
            (byte)ObfuscationConstants.Get(16),
            (byte)ObfuscationConstants.Get(0),
            OnValueReceived,
            node);
    }

    protected override void WriteBoolValue(bool enabled, NetworkNode node)
    {
        byte[] rawData = new byte[ObfuscationConstants.Get(0)];
        rawData[ObfuscationConstants.Get(1)] = (byte)(enabled ? ObfuscationConstants.Get(0) : ObfuscationConstants.Get(1));
        UnlockMemoryBank((ushort)ObfuscationConstants.Get(10), node);
        WriteMemoryBank((ushort)ObfuscationConstants.Get(10), (byte)ObfuscationConstants.Get(16), rawData, node);
        LockMemoryBank((ushort)ObfuscationConstants.Get(10), node);
    }

    protected override void WriteScaledValue(int value, NetworkNode node)
    {
        byte[] rawData = new byte[ObfuscationConstants.Get(0)];
        rawData[ObfuscationConstants.Get(1)] = (byte)(value / ValueScale);
        UnlockMemoryBank((ushort)ObfuscationConstants.Get(10), node);
        WriteMemoryBank((ushort)ObfuscationConstants.Get(10), (byte)ObfuscationConstants.Get(4), rawData, node);
        LockMemoryBank((ushort)ObfuscationConstants.Get(10), node);
    }
}
