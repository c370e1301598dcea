using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class CommandDevice : MemoryBankDeviceBase
{
    public CommandDevice(ICommunicationManager commManager)
        : base(commManager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return [
            (ushort)ObfuscationConstants.Get(10)
        ];
    }

    protected override void ReadBoolBank(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ObfuscationConstants.Get(11),
            (byte)ObfuscationConstants.Get(12),
            (byte)ObfuscationConstants.Get(0),
            OnValueReceived,
            node);
    }

    protected override void ReadScaledBank(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ObfuscationConstants.Get(10),
            (byte)ObfuscationConstants.Get(4),
            (byte)ObfuscationConstants.Get(0),
            HandleScaledMessage,
            node);
    }

    protected override void WriteBoolValue(bool enabled, NetworkNode node)
    {
        byte[]? rawData = null;
        byte arrayDataToSet = (byte)(enabled ? ObfuscationConstants.Get(0) : ObfuscationConstants.Get(1));
        rawData = new byte[ObfuscationConstants.Get(2)];
        rawData[ObfuscationConstants.Get(1)] = arrayDataToSet;
        rawData[ObfuscationConstants.Get(0)] = (byte)ObfuscationConstants.Get(13);
        WriteCommandEntry((ushort)ObfuscationConstants.Get(14), (byte)ObfuscationConstants.Get(0), rawData, node, ObfuscationConstants.Get(0) != 0);
    }

    protected override void WriteScaledValue(int value, NetworkNode node)
    {
        byte[] rawData = new byte[ObfuscationConstants.Get(2)];
        rawData[ObfuscationConstants.Get(1)] = (byte)(value / ValueScale);
        WriteCommandEntry((ushort)ObfuscationConstants.Get(14), (byte)ObfuscationConstants.Get(15), rawData, node, ObfuscationConstants.Get(0) != 0);
    }

    protected override void HandleBoolMessage(CommunicationMessage message)
    {
        bool enabled = (message.Data[ObfuscationConstants.Get(1)] & ObfuscationConstants.Get(0))
                        == ObfuscationConstants.Get(0);
        OnValueReceived(enabled);
    }

    protected override void HandleScaledMessage(CommunicationMessage message)
    {
        int value = message.Data[ObfuscationConstants.Get(1)] * ValueScale;
        OnValueReceived(value);
    }
}
