using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class SingleBankAccessor : CustomerSub
{
    public SingleBankAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.Get(7) };
    }

    protected override void StartReadingAll(NetworkNode node)
    {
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
        byte[] data;
        if (!enabled)
        {
            data = new byte[Constants.Get(3)];
            data[Constants.Get(1)] = (byte)Constants.Get(17);
            data[Constants.Get(0)] = (byte)Constants.Get(17);
        }
        else
        {
            data = new byte[Constants.Get(3)];
        }

        UnlockMemoryBank((ushort)Constants.Get(7), node);
        WriteMemoryBank((ushort)Constants.Get(7), (byte)Constants.Get(9), data, node);
        LockMemoryBank((ushort)Constants.Get(7), node);
    }
    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = Conversion.ToLittleEndianByteArray((ushort)value);

        UnlockMemoryBank((ushort)Constants.Get(7), node);
        WriteMemoryBank((ushort)Constants.Get(7), (byte)Constants.Get(9), data, node);
        LockMemoryBank((ushort)Constants.Get(7), node);
    }

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        bool currentValue = (BitConverter.ToUInt16(message.Data, Constants.Get(1)) == Constants.Get(2) ? 1 : 0) == Constants.Get(1);
        this.SetCurrentValue(currentValue);
    }
    protected override void HandleValueMessage(CommunicationMessage message)
    {
        int commandedValue = BitConverter.ToUInt16(message.Data, Constants.Get(1));
        this.SetCommandedValue(commandedValue);
    }
}
