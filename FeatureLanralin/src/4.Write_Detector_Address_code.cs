using CommLayerInterface;
using System;
using NetworkLayout;
using System.Collections.Generic;
using Utility;
using CommLayer;

internal class EnableFlagAccessor : MemoryBankAccessor
{
    public EnableFlagAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantSource.ol(7) };
    }
    protected override void SendReadMessageMemoryBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9)
            , (byte)ConstantSource.ol(3), HandleEnabledValueCallback, node);
    }

    protected override void SetLockMemoryBankCallback(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9)
            , (byte)ConstantSource.ol(3), HandleValueCallback, node);
    }

    protected override void OnSettingChanged(bool enabled, NetworkNode node)
    {
        byte[] dataToSend = new byte[ConstantSource.ol(3)];
        if (!enabled)
        {
            dataToSend[ConstantSource.ol(1)] = (byte)ConstantSource.ol(17);
            dataToSend[ConstantSource.ol(0)] = (byte)ConstantSource.ol(17);
        }
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), dataToSend, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void OnSettingChanged(int value, NetworkNode node)
    {
        byte[] dataToSend = Conversion.ToLittleEndianByteArray((ushort)value);
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), dataToSend, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void HandleEnabledValueCallback(CommunicationMessage message)
    {
        bool enabled = (BitConverter.ToUInt16(message.Data, ConstantSource.ol(1)) == ConstantSource.ol(2) ? 1 : 0) == ConstantSource.ol(1);
        InvokeEnabled(enabled);
    }

    protected override void HandleValueCallback(CommunicationMessage message)
    {
        int x = BitConverter.ToUInt16(message.Data, ConstantSource.ol(1));
        InvokeSetting(x);
    }
}
