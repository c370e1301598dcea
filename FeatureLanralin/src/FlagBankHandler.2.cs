using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using Utility;
using NetworkLayout;

class FlagBankHandler : MemoryBankHandler
{
    public FlagBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.ol(7) };
    }

    protected override void ReadStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), fn, node);
    }

    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), OnValueReceived, node);
    }

    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        var data = new byte[ConstantLookup.ol(3)];

        if (!enabled)
        {
            data[ConstantLookup.ol(1)] = (byte)ConstantLookup.ol(17);
            data[ConstantLookup.ol(0)] = (byte)ConstantLookup.ol(17);
        }

        UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), data, node);
        LockMemoryBank((ushort)ConstantLookup.ol(7), node);
    }

    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        var data = Utility.Conversion.ToLittleEndianByteArray((ushort)value);
        UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), data, node);
        LockMemoryBank((ushort)ConstantLookup.ol(7), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        fn((BitConverter.ToUInt16(message.Data, ConstantLookup.ol(1)) == ConstantLookup.ol(2) ? 1 : 0) == ConstantLookup.ol(1));
    }

    protected override void OnValueReceived(CommunicationMessage message)
    {
        int value = BitConverter.ToUInt16(message.Data, ConstantLookup.ol(1));
        fn(value);
    }
}
