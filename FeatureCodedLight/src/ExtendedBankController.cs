/*
 * Keeps a node's enabled flag in one memory bank, which it reports as used. ReadEnabledState
 * requests a read of that bank, and ProcessReply turns the reply byte into a boolean for
 * ReadEnabledStateCompletedCB.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ExtendedBankController : LegacyBankController
{
    public ExtendedBankController(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { (ushort)ValueTable.kq(7) };

    protected override void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.kq(7), (byte)ValueTable.kq(8), (byte)ValueTable.kq(0), ReadEnabledStateCompletedCB, node);
    }
    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ValueTable.kq(0) : ValueTable.kq(1));

        // Unlocks the bank before writing and locks it again afterwards, at the same bank and
        // offset that ReadEnabledState reads.
        UnlockMemoryBank((ushort)ValueTable.kq(7), node);
        byte[] data = new byte[ValueTable.kq(0)];
        data[ValueTable.kq(1)] = value;
        WriteMemoryBank((ushort)ValueTable.kq(7), (byte)ValueTable.kq(8), data, node);
        LockMemoryBank((ushort)ValueTable.kq(7), node);
    }

    protected override void ProcessReply(CommunicationMessage message)
    {
        // True only when the byte equals the value written for enabled in ApplyEnabledState.
        bool state = message.Data[ValueTable.kq(1)] == ValueTable.kq(0);
        ReadEnabledStateCompletedCB(state);
    }
}
