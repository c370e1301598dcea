using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;


class WordBankAccessor : BankAccessBase {
    public WordBankAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantSource.ol(18) };
    }

    protected override void PollPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(19), (byte)ConstantSource.ol(0), HandleEnabledReply, node);
    }

    protected override void ReadMarkedBlocksThreshold(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(3), HandleValueReply, node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var data = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        UnlockMemoryBank((ushort)ConstantSource.ol(18), node);
        WriteMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(8), data, node);
        LockMemoryBank((ushort)ConstantSource.ol(18), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantSource.ol(0) : ConstantSource.ol(1));

        UnlockMemoryBank((ushort)ConstantSource.ol(18), node);
        var data = new byte[ConstantSource.ol(0)];
        data[ConstantSource.ol(1)] = value;
        WriteMemoryBank((ushort)ConstantSource.ol(18), (byte)ConstantSource.ol(19), data, node);
        LockMemoryBank((ushort)ConstantSource.ol(18), node);
    }

    protected override void HandleEnabledReply(CommunicationMessage message)
    {
        var value = message.Data[ConstantSource.ol(1)];
        ReadEnabledValueCallback(value == ConstantSource.ol(0));
    }

    protected override void HandleValueReply(CommunicationMessage message)
    {
        var data = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);
        var value = BitConverter.ToUInt16(data, ConstantSource.ol(1));
        ReadMarkedBlocksThresholdCallback(value);
    }
}
