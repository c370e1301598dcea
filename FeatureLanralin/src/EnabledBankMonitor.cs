using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class EnabledBankMonitor : CustomerSub
{
    public EnabledBankMonitor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.Get(7) };
    }

    protected override void StartReadingAll(NetworkNode node)
    {
        ReadMemoryBank(bank: (ushort)Constants.Get(7),
                       addr: (byte)Constants.Get(8),
                       dataLength: (byte)Constants.Get(0),
                       callback: DispatchMessage,
                       node: node);

        ReadMemoryBank(bank: (ushort)Constants.Get(7),
                       addr: (byte)Constants.Get(9),
                       dataLength: (byte)Constants.Get(3),
                       callback: DispatchMessage,
                       node: node);
    }
    protected override void StartReadingValue(NetworkNode node)
    {
        ReadMemoryBank(bank: (ushort)Constants.Get(7),
                       addr: (byte)Constants.Get(9),
                       dataLength: (byte)Constants.Get(3),
                       callback: HandleValueMessage,
                       node: node);
    }
    protected override void SetEnabledState(bool enabled, NetworkNode node)
    {
        byte data = enabled
            ? (byte)Constants.Get(3)
            : (byte)Constants.Get(1);

        UnlockMemoryBank((ushort)Constants.Get(7), node);
        byte[] buffer = new byte[Constants.Get(0)];
        buffer[Constants.Get(1)] = data;
        WriteMemoryBank((ushort)Constants.Get(7), (byte)Constants.Get(8), buffer, node);
        LockMemoryBank((ushort)Constants.Get(7), node);
    }
    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        UnlockMemoryBank((ushort)Constants.Get(7), node);
        WriteMemoryBank((ushort)Constants.Get(7), (byte)Constants.Get(9), data, node);
        LockMemoryBank((ushort)Constants.Get(7), node);
    }

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == Constants.Get(7))
        {
            if (message.Addr == Constants.Get(8))
            {
                _enabledValue = message.Data[Constants.Get(1)] == Constants.Get(3);
                return;
            }
        }

        if (message.DC != Constants.Get(7))
        {
            return;
        }

        if (message.Addr != Constants.Get(9))
        {
            return;
        }

        var value = BitConverter.ToUInt16(message.Data, Constants.Get(1));

        var currentValue = _enabledValue
                           || value == Constants.Get(2);

        this.SetCurrentValue(currentValue);
    }
    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        int commandedValue = BitConverter.ToUInt16(data, Constants.Get(1));
        this.SetCommandedValue(commandedValue);
    }
}
