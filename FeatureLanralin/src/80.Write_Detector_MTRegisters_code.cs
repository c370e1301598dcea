using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using CommLayer;

internal class WordValueAccessor : MemoryBankAccessor
{
    public WordValueAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantSource.ol(18) };
    }

    protected override void SendReadMessageMemoryBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(19), (byte)ConstantSource.ol(0), HandleEnabledValueCallback, node);
    }
    protected override void SetLockMemoryBankCallback(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(3), HandleValueCallback, node);
    }
    protected override void OnSettingChanged(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantSource.ol(0) : ConstantSource.ol(1));
        byte[] dataToSend = new byte[ConstantSource.ol(0)];
        dataToSend[ConstantSource.ol(1)] = value;

        UnlockMemoryBank((ushort)ConstantSource.ol(18), node);
        WriteMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(19), dataToSend, node);
        LockMemoryBank((ushort)ConstantSource.ol(18), node);
    }
    protected override void OnSettingChanged(int value, NetworkNode node)
    {
        byte[] dataToSend = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dataToSend);
        }
        UnlockMemoryBank((ushort)ConstantSource.ol(18), node);
        WriteMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(8), dataToSend, node);
        LockMemoryBank((ushort)ConstantSource.ol(18), node);
    }

    protected override void HandleEnabledValueCallback(CommunicationMessage message)
    {
        bool enabled = message.Data[ConstantSource.ol(1)] == ConstantSource.ol(0);
        InvokeEnabled(enabled);
    }

    protected override void HandleValueCallback(CommunicationMessage message)
    {
        byte[] dataBytes = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dataBytes);
        }
        int value = BitConverter.ToUInt16(dataBytes, ConstantSource.ol(1));
        InvokeSetting(value);
    }
}
