/*
 * Replaces the command-entry write with a direct write of the same two-byte payload, not reversed,
 * into the bank that the inherited reads use.
 */
using System;
using CommLayer;
using NetworkLayout;

internal class BankLockWriter : BankAccessor
{

    public BankLockWriter(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteBankWithLock(bool enabled, int value, NetworkNode node)
    {
        var payload = new byte[ProtocolValues.bn(2)];

        payload[ProtocolValues.bn(0)] = (byte) value;
        payload[ProtocolValues.bn(1)] = Convert.ToByte(enabled);

        // The bank is unlocked before the write and locked again after it.
        UnlockMemoryBank((ushort) ProtocolValues.bn(5), node);
        WriteMemoryBank((ushort) ProtocolValues.bn(5), (byte) ProtocolValues.bn(4), payload, node);
        LockMemoryBank((ushort) ProtocolValues.bn(5), node);
    }
}
