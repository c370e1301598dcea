/*
 * Stores the same enabled and value bytes directly in the memory bank that the reads use,
 * unreversed, instead of sending a command entry.
 */
using CommLayer;
using NetworkLayout;

internal class BankWriter : BankAccessor
{
    public BankWriter(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteCommandPayload(bool enabled, int value, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.lh(2)];

        data[ProtocolConstants.lh(1)] = System.Convert.ToByte(enabled);
        data[ProtocolConstants.lh(0)] = (byte)value;

        // Unlocks, writes and relocks the same bank in this order.
        UnlockMemoryBank((ushort)ProtocolConstants.lh(5), node);
        WriteMemoryBank((ushort)ProtocolConstants.lh(5), (byte)ProtocolConstants.lh(4), data, node);
        LockMemoryBank((ushort)ProtocolConstants.lh(5), node);
    }
}
