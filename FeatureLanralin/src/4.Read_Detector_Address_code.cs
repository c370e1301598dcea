using System;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using CommLayer;

internal class DeviceStatusAccessor : MemoryBankAccessor
{
    public DeviceStatusAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantSource.ol(7) };
    }
    protected override void SendReadMessageMemoryBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), 
            (byte)ConstantSource.ol(0), HandleEnabledValueCallback, node);
        base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), 
            (byte)ConstantSource.ol(3), HandleEnabledValueCallback, node);
    }

    protected override void SetLockMemoryBankCallback(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), 
            (byte)ConstantSource.ol(3), HandleValueCallback, node);
    }

    protected override void OnSettingChanged(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantSource.ol(3) : ConstantSource.ol(1));
        byte[] dataToSend = new byte[ConstantSource.ol(0)];
        dataToSend[ConstantSource.ol(1)] = value;
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), dataToSend, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void OnSettingChanged(int value, NetworkNode node)
    {
        byte[] dataToSend = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(dataToSend);
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), dataToSend, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void HandleEnabledValueCallback(CommunicationMessage message)
    {
        if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(8))
        {
            _enabledValue = message.Data[ConstantSource.ol(1)] == ConstantSource.ol(3);
            return;
        }
        if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(9))
        {
            int value = BitConverter.ToUInt16(message.Data, ConstantSource.ol(1));
            bool enabled = _enabledValue ? ConstantSource.ol(0) != 0 : value == ConstantSource.ol(2);
            InvokeEnabled(enabled);
        }
    }

    protected override void HandleValueCallback(CommunicationMessage message)
    {
        byte[] dataBytes = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(dataBytes);
        int value = BitConverter.ToUInt16(dataBytes, ConstantSource.ol(1));
        InvokeSetting(value);
    }
}
