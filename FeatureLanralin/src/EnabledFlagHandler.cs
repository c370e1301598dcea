using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using Utility;
using NetworkLayout;

class EnabledFlagHandler : MemoryBankHandler
{
    public EnabledFlagHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.ol(7) };
    }

    protected override void ReadStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(8), (byte)ConstantLookup.ol(0), fn, node);
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), fn, node);
    }

    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), OnValueReceived, node);
    }

    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        var flag = (byte)(enabled ? ConstantLookup.ol(3) : ConstantLookup.ol(1));

        var data = new byte[ConstantLookup.ol(0)];
        data[ConstantLookup.ol(1)] = flag;

        UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(8), data, node);
        LockMemoryBank((ushort)ConstantLookup.ol(7), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var data = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
        WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), data, node);
        LockMemoryBank((ushort)ConstantLookup.ol(7), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        if (message.DC == ConstantLookup.ol(7))
        {
            if (message.Addr == ConstantLookup.ol(8))
            {
                _enabledValue = message.Data[ConstantLookup.ol(1)] == ConstantLookup.ol(3);
            }
            else if (message.Addr == ConstantLookup.ol(9))
            {
                int value = BitConverter.ToUInt16(message.Data, ConstantLookup.ol(1));

                var result = _enabledValue ? ConstantLookup.ol(0) != 0 : value == ConstantLookup.ol(2);
                fn(result);
            }
        }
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
