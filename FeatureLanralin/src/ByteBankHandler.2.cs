using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using Utility;
using NetworkLayout;

class ByteBankHandler : MemoryBankHandler
{
    public ByteBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.ol(18) };
    }

    protected override void ReadStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(19), (byte)ConstantLookup.ol(0), fn, node);
    }

    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(8), (byte)ConstantLookup.ol(3), OnValueReceived, node);
    }

    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        var flag = (byte)(enabled ? ConstantLookup.ol(0) : ConstantLookup.ol(1));

        var data = new byte[ConstantLookup.ol(0)];
        data[ConstantLookup.ol(1)] = flag;

        UnlockMemoryBank((ushort)ConstantLookup.ol(18), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(19), data, node);
        LockMemoryBank((ushort)ConstantLookup.ol(18), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var data = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        UnlockMemoryBank((ushort)ConstantLookup.ol(18), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(8), data, node);
        LockMemoryBank((ushort)ConstantLookup.ol(18), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        var flag = message.Data[ConstantLookup.ol(1)];
        fn(flag == ConstantLookup.ol(0));
    }

    protected override void OnValueReceived(CommunicationMessage message)
    {
        var data = message.Data;

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        int value = BitConverter.ToUInt16(data, ConstantLookup.ol(1));
        fn(value);
    }
}
