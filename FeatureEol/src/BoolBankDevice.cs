using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class BoolBankDevice : MemoryBankDeviceBase
{
    public BoolBankDevice(ICommunicationManager commManager)
        : base(commManager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return [
            (ushort)ObfuscationConstants.Get(6),
            (ushort)ObfuscationConstants.Get(7)
        ];
    }

    protected override void ReadBoolBank(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ObfuscationConstants.Get(6),
            (byte)ObfuscationConstants.Get(8),
            (byte)ObfuscationConstants.Get(0),
            OnValueReceived,
            node);
    }

    protected override void ReadScaledBank(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ObfuscationConstants.Get(7),
            (byte)ObfuscationConstants.Get(9),
            (byte)ObfuscationConstants.Get(0),
            HandleScaledMessage,
            node);
    }

    protected override void WriteBoolValue(bool enabled, NetworkNode node)
    {
        byte[]? rawData = null;
        byte arrayDataToSet = (byte)(enabled ? ObfuscationConstants.Get(0) : ObfuscationConstants.Get(1));
        rawData = new byte[ObfuscationConstants.Get(0)];
        rawData[ObfuscationConstants.Get(1)] = arrayDataToSet;
        UnlockMemoryBank((ushort)ObfuscationConstants.Get(6), node);
        WriteMemoryBank((ushort)ObfuscationConstants.Get(6), (byte)ObfuscationConstants.Get(8), rawData, node);
        LockMemoryBank((ushort)ObfuscationConstants.Get(6), node);
    }

    protected override void WriteScaledValue(int value, NetworkNode node)
    {
        byte[] rawData = new byte[ObfuscationConstants.Get(0)];
        rawData[ObfuscationConstants.Get(1)] = (byte)(value / ValueScale);
        UnlockMemoryBank((ushort)ObfuscationConstants.Get(7), node);
        WriteMemoryBank((ushort)ObfuscationConstants.Get(7), (byte)ObfuscationConstants.Get(9), rawData, node);
        LockMemoryBank((ushort)ObfuscationConstants.Get(7), node);
    }

    protected override void HandleBoolMessage(CommunicationMessage message)
    {
        bool enabled = message.Data[ObfuscationConstants.Get(1)] == ObfuscationConstants.Get(0);
        OnValueReceived(enabled);
    }

    protected override void HandleScaledMessage(CommunicationMessage message)
    {
        int value = message.Data[ObfuscationConstants.Get(1)] * ValueScale;
        OnValueReceived(value);
    }
}
