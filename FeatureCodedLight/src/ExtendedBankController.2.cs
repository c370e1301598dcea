/*
 * Extends the basic controller so that it keeps its state in one declared memory bank instead of a
 * command entry. A read requests that bank and reports through OnStateRead. A write unlocks the
 * bank, writes the state buffer, and then locks the bank again. Replies are treated as on when one
 * data byte equals a lookup value.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ExtendedBankController : BasicBankController
{
    public ExtendedBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // This bank number is the same one that ReadState and ApplyBankState use.
        return new List<ushort> { (ushort)ValueLookup.kq(7) };
    }

    protected override void ReadState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.kq(7), (byte)ValueLookup.kq(8), (byte)ValueLookup.kq(0), OnStateRead, node);
    }

    protected override void ApplyBankState(bool enabled, NetworkNode node)
    {
        var toSet = (byte)(enabled ? ValueLookup.kq(0) : ValueLookup.kq(1));
        // The write has to sit between the unlock and the lock, so changing the order of these
        // three calls would move the write outside the unlocked bank.
        UnlockMemoryBank((ushort)ValueLookup.kq(7), node);
        byte[] toWrite = new byte[ValueLookup.kq(0)];
        toWrite[ValueLookup.kq(1)] = toSet;
        WriteMemoryBank((ushort)ValueLookup.kq(7), (byte)ValueLookup.kq(8), toWrite, node);
        LockMemoryBank((ushort)ValueLookup.kq(7), node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // Unlike the base class, which masks and compares against a threshold, this tests the byte
        // for exact equality.
        var result = message.Data[ValueLookup.kq(1)] == ValueLookup.kq(0);
        OnStateRead(result);
    }
}
