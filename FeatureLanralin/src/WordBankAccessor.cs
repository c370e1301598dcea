using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class WordBankAccessor : CustomerSub
{
    public WordBankAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.Get(18) };
    }

    protected override void StartReadingAll(NetworkNode node)
    {
        ReadMemoryBank(bank: (ushort)Constants.Get(18),
                       addr: (byte)Constants.Get(19),
                       dataLength: (byte)Constants.Get(0),
                       callback: DispatchMessage,
                       node: node);
    }
    protected override void StartReadingValue(NetworkNode node)
    {
        ReadMemoryBank(bank: (ushort)Constants.Get(18),
                       addr: (byte)Constants.Get(8),
                       dataLength: (byte)Constants.Get(3),
                       callback: HandleValueMessage,
                       node: node);
    }
    protected override void SetEnabledState(bool enabled, NetworkNode node)
    {
        byte data = enabled
            ? (byte)Constants.Get(0)
            : (byte)Constants.Get(1);

        UnlockMemoryBank((ushort)Constants.Get(18), node);
        byte[] buffer = new byte[Constants.Get(0)];
        buffer[Constants.Get(1)] = data;
        WriteMemoryBank((ushort)Constants.Get(18), (byte)Constants.Get(19), buffer, node);
        LockMemoryBank((ushort)Constants.Get(18), node);
    }
    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        UnlockMemoryBank((ushort)Constants.Get(18), node);
        WriteMemoryBank((ushort)Constants.Get(18), (byte)Constants.Get(8), data, node);
        LockMemoryBank((ushort)Constants.Get(18), node);
    }

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        bool enabledValue = message.Data[Constants.Get(1)] == Constants.Get(0);
        this.SetCurrentValue(enabledValue);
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
