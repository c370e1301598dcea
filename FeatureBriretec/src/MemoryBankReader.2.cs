/*
 * Reads and writes one memory bank, whose id comes from ConstantTable entry 5, by overriding hooks
 * of MemoryBankCommandBase, which decides when each hook runs. The primary and secondary reads
 * differ only in a byte argument (entries 4 and 6). Each response handler takes one response byte
 * and passes it on as a flag or as an integer. Writing packs a flag and a value into a byte array,
 * reverses it and sends it with WriteCommandEntry rather than writing the bank directly.
 */
using CommLayer;
using CommLayerInterface;
using System;
using System.Collections.Generic;

class MemoryBankReader : MemoryBankCommandBase
{
    public MemoryBankReader(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the one bank id that both read methods pass to ReadMemoryBank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)(ConstantTable.GetValue(5)),
        };
    }

    protected override void ReadPrimaryBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)(ConstantTable.GetValue(5)),
                       (byte)(ConstantTable.GetValue(4)),
                       (byte)(ConstantTable.GetValue(0)),
                       EnableRequestComplete,
                       node);
    }

    protected override void HandlePrimaryResponse(CommunicationMessage message)
    {
        // enabled is true only when this byte equals the value of entry 0.
        byte enabled = message.Data[ConstantTable.GetValue(1)];

        EnableRequestComplete(enabled == ConstantTable.GetValue(0));
    }

    protected override void ReadSecondaryBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)(ConstantTable.GetValue(5)),
                       (byte)(ConstantTable.GetValue(6)),
                       (byte)(ConstantTable.GetValue(0)),
                       EnableRequestComplete2,
                       node);
    }

    protected override void HandleSecondaryResponse(CommunicationMessage message)
    {
        byte value = message.Data[ConstantTable.GetValue(1)];

        EnableRequestComplete((int)value);
    }

    protected override void ExecuteBankCommand(bool enabled,
                                               int value,
                                               NetworkLayout.NetworkNode node)
    {
        // The array length comes from entry 2, so indices 1 and 0 must fit inside it or an
        // IndexOutOfRangeException is thrown.
        byte[] data = new byte[ConstantTable.GetValue(2)];

        data[ConstantTable.GetValue(1)] = Convert.ToByte(enabled);
        // The cast keeps only the low byte, so a value of 300 is stored as 44.
        data[ConstantTable.GetValue(0)] = (byte)value;

        // The reversal changes where the flag and value bytes sit in the sent array.
        Array.Reverse(data);

        WriteCommandEntry((ushort)(ConstantTable.GetValue(7)),
                          (byte)(ConstantTable.GetValue(8)),
                          data,
                          node,
                          ConstantTable.GetValue(0) != 0);
    }
}
