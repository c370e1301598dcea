/*
 * Reads and writes a node's on/off state through the base memory bank accessor. A read requests
 * one memory bank and passes the result to OnStateRead. A write sends the state as a command entry
 * rather than a memory bank write. Incoming messages are decoded by masking one data byte.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;

internal class BasicBankController : MemoryBankAccessor
{
    public BasicBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns a new empty list on each call, so this controller declares no memory banks of its
    /// own.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void ReadState(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.kq(4), (byte)ValueLookup.kq(5), (byte)ValueLookup.kq(0), OnStateRead, node);
    }

    protected override void ApplyBankState(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte toSet = (byte)(enabled ? ValueLookup.kq(0) : ValueLookup.kq(1));
        // The buffer's length comes from a lookup value, and two of its slots are then filled by
        // index.
        byte[] toWrite = new byte[ValueLookup.kq(2)];
        toWrite[ValueLookup.kq(1)] = toSet;
        // This slot holds the same lookup value that sized the buffer.
        toWrite[ValueLookup.kq(0)] = (byte)ValueLookup.kq(2);
        WriteCommandEntry((ushort)ValueLookup.kq(6), (byte)ValueLookup.kq(0), toWrite, node, ValueLookup.kq(0) != 0);
    }


    protected override void HandleMessage(CommunicationMessage message)
    {
        var r = message.Data[ValueLookup.kq(1)];
        // The state counts as on only when the masked byte is greater than the lookup threshold.
        var rg = (r & ValueLookup.kq(3)) > ValueLookup.kq(1);
        OnStateRead(rg);
    }
}
