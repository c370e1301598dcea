/*
 * Reads a node's enabled flag from a memory bank but writes it through a command entry. Because no
 * bank is written, it reports no used banks.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class LegacyBankController : BankControllerBase
{
    public LegacyBankController(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort>();

    protected override void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.kq(4), (byte)ValueTable.kq(5), (byte)ValueTable.kq(0), ReadEnabledStateCompletedCB, node);
    }
    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ValueTable.kq(0) : ValueTable.kq(1));
        // The buffer holds the flag byte plus a second table-derived byte at another index.
        byte[] data = new byte[ValueTable.kq(2)];
        data[ValueTable.kq(1)] = value;
        data[ValueTable.kq(0)] = (byte)ValueTable.kq(2);

        WriteCommandEntry((ushort)ValueTable.kq(6), (byte)ValueTable.kq(0), data, node, ValueTable.kq(0) != 0);
    }

    protected override void ProcessReply(CommunicationMessage message)
    {
        // The flag is decoded by masking the reply byte and comparing the result against a
        // threshold, not by testing equality.
        ReadEnabledStateCompletedCB((message.Data[ValueTable.kq(1)] & ValueTable.kq(3)) > ValueTable.kq(1));
    }
}
