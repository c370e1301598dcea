using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;


class ToggleBankAccessor : BankAccessBase {
    public ToggleBankAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantSource.ol(7) }; // DC
    }

    protected override void PollPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(0), HandleEnabledReply, node);
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleEnabledReply, node);
    }

    protected override void ReadMarkedBlocksThreshold(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleValueReply, node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var data = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), data, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantSource.ol(3) : ConstantSource.ol(1));
        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        var data = new byte[ConstantSource.ol(0)];
        data[ConstantSource.ol(1)] = value;
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), data, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void HandleEnabledReply(CommunicationMessage message)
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
            ReadEnabledValueCallback(enabled);
        }
    }

    protected override void HandleValueReply(CommunicationMessage message)
    {
        var data = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        int value = BitConverter.ToUInt16(data, ConstantSource.ol(1));
        ReadMarkedBlocksThresholdCallback(value);
    }
}
