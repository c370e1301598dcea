/*
 * Writes configuration straight into the same bank the base reads, not as a command entry, and
 * keeps the buffer's byte order.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;

class BankWriter : BankReader
{
    public BankWriter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteConfiguration(bool enabled, int value, NetworkNode node)
    {
        var data = new byte[ConstantTable.Get(2)];

        data[ConstantTable.Get(1)] = Convert.ToByte(enabled);
        data[ConstantTable.Get(0)] = (byte)value;
        
        // The write is bracketed by unlock and then lock on that bank.
        UnlockMemoryBank((ushort)ConstantTable.Get(5), node);
        WriteMemoryBank((ushort)ConstantTable.Get(5), (byte)ConstantTable.Get(4), data, node);
        LockMemoryBank((ushort)ConstantTable.Get(5), node);
    }
}
