/*
 * Reads two single-byte values from one memory bank of a node and writes a value-and-flag pair
 * through a command entry. Each read starts in the node overload, which passes the message
 * overload as the reply callback. That overload takes one byte from the reply data and hands it on
 * to the bool or int overload.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class BankAccessor : MemoryBankCommand
{

    public BankAccessor(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {(ushort) ProtocolValues.bn(5)};
    }

    protected override void Epc(CommunicationMessage message)
    {
        var status = message.Data[ProtocolValues.bn(1)];
        // The byte becomes true only when it equals ProtocolValues.bn(0).
        Epc(status == ProtocolValues.bn(0));
    }

    protected override void Epc(NetworkNode node)
    {
        ReadMemoryBank((ushort) ProtocolValues.bn(5), (byte) ProtocolValues.bn(4), (byte) ProtocolValues.bn(0), Epc, node);
    }

    protected override void Powerbank(CommunicationMessage message)
    {
        var status = message.Data[ProtocolValues.bn(1)];
        Powerbank((int) status);
    }

    protected override void Powerbank(NetworkNode node)
    {
        ReadMemoryBank((ushort) ProtocolValues.bn(5), (byte) ProtocolValues.bn(6), (byte) ProtocolValues.bn(0), Powerbank, node);
    }

    protected override void WriteBankWithLock(bool enabled, int value, NetworkNode node)
    {
        var payload = new byte[ProtocolValues.bn(2)];

        // The cast keeps only the low 8 bits, so a value of 300 is stored as 44.
        payload[ProtocolValues.bn(0)] = (byte) value;
        payload[ProtocolValues.bn(1)] = Convert.ToByte(enabled);
        // Reversing puts the flag byte first and the value byte second.
        Array.Reverse(payload);

        WriteCommandEntry((ushort) ProtocolValues.bn(7), (byte) ProtocolValues.bn(8), payload, node, ProtocolValues.bn(0) != 0);
    }
}
