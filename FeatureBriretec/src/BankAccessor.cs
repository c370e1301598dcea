/*
 * Reads a status flag and a counter value from one memory bank of a network node, and writes a
 * command built from an enabled flag and a value. Both reads target the same bank with different
 * second arguments. Each received handler takes one byte from the reply data and passes it to cu.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class BankAccessor : BankAccessBase
{
    public BankAccessor(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Lists the single bank that both reads in this class use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)ProtocolConstants.lh(5) };

    protected override void ReadStatusFlag(NetworkNode node) => ReadMemoryBank((ushort)ProtocolConstants.lh(5), (byte)ProtocolConstants.lh(4), (byte)ProtocolConstants.lh(0), new Action<CommunicationMessage>(cu), node);

    protected override void OnStatusFlagReceived(CommunicationMessage message)
    {
        byte data = message.Data[ProtocolConstants.lh(1)];

        // The flag counts as set only when the byte equals the compared constant.
        cu(data == ProtocolConstants.lh(0));
    }

    protected override void ReadCounterValue(NetworkNode node) => ReadMemoryBank((ushort)ProtocolConstants.lh(5), (byte)ProtocolConstants.lh(6), (byte)ProtocolConstants.lh(0), new Action<CommunicationMessage>(cv), node);

    protected override void OnCounterValueReceived(CommunicationMessage message)
    {
        // Only one byte of the reply is used, so the counter is passed on as a value from 0 to
        // 255.
        int data = message.Data[ProtocolConstants.lh(1)];

        cu(data);
    }

    protected override void WriteCommandPayload(bool enabled, int value, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.lh(2)];
        data[ProtocolConstants.lh(1)] = Convert.ToByte(enabled);
        // The cast keeps only the low byte of value.
        data[ProtocolConstants.lh(0)] = (byte)value;

        // Reverses the buffer before sending; the override in BankWriter does not do this.
        Array.Reverse(data);

        WriteCommandEntry((ushort)ProtocolConstants.lh(7), (byte)ProtocolConstants.lh(8), data, node, ProtocolConstants.lh(0) != 0);
    }
}
