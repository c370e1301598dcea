/*
 * Replaces the inherited command-entry write with a direct write to the bank the reads use, placed
 * between unlock and lock calls on that bank.
 */
using CommLayer;
using System;

class MemoryLockWriter : MemoryBankReader
{
    public MemoryLockWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ExecuteBankCommand(bool enabled,
                                               int value,
                                               NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.GetValue(2)];

        data[ConstantTable.GetValue(1)] = Convert.ToByte(enabled);
        // The packing matches the base class, but this array is not reversed before it is written.
        data[ConstantTable.GetValue(0)] = (byte)value;

        // The calls run in this order: unlock, then write with the byte argument ReadPrimaryBank
        // uses, then lock.
        UnlockMemoryBank((ushort)(ConstantTable.GetValue(5)), node);

        WriteMemoryBank((ushort)(ConstantTable.GetValue(5)),
                        (byte)(ConstantTable.GetValue(4)),
                        data,
                        node);

        LockMemoryBank((ushort)(ConstantTable.GetValue(5)), node);
    }
}
