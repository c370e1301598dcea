using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;


class FlagBankAccessor : BankAccessBase {
    public FlagBankAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantSource.ol(7) }; // DC
    }

    protected override void PollPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleEnabledReply, node);
    }

    protected override void ReadMarkedBlocksThreshold(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleValueReply, node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = Conversion.ToLittleEndianByteArray((ushort)value);

            UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
            WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), data, node);
            LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte[] data;
        if (enabled)
        {
            data = new byte[ConstantSource.ol(3)];
        }
        else
        {
            data = new byte[ConstantSource.ol(3)];
            data[ConstantSource.ol(1)] = (byte)ConstantSource.ol(17);
            data[ConstantSource.ol(0)] = (byte)ConstantSource.ol(17);
        }

        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);

        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), data, node);

        LockMemoryBank((ushort)ConstantSource.ol(7), node);

    }

    protected override void HandleEnabledReply(CommunicationMessage message)
    {
        ReadEnabledValueCallback((BitConverter.ToUInt16(message.Data, ConstantSource.ol(1)) == ConstantSource.ol(2) ? 1 : 0) == ConstantSource.ol(1));
    }

    protected override void HandleValueReply(CommunicationMessage message)
    {
        int value = BitConverter.ToUInt16(message.Data, ConstantSource.ol(1));
        ReadMarkedBlocksThresholdCallback(value);
    }
}
