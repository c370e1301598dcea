/*
 * Reads energy counters from network nodes by issuing memory bank reads and a command write
 * through MemoryBankReaderBase, then decodes the replies. A received message is copied into a byte
 * array, selected bytes are moved into a fixed-size buffer, and the buffer is turned into an
 * unsigned 64-bit value that goes to fj or fk. Sizes and positions come from Lookup.pp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;
using Utility;

internal class EnergyCounterReader : MemoryBankReaderBase
{
    public EnergyCounterReader(ICommunicationManager commManager)
        : base(commManager)
    {

    }

    /// <summary>
    /// Returns a new empty list on every call, so this reader names no memory banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { };
    }

    protected override void ReadPrimaryEnergyBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)Lookup.pp(6), (byte)Lookup.pp(7),
                       (byte)Lookup.pp(8),
                       fk, node);
    }

    /// <summary>
    /// Differs from the primary read only in the second argument and in passing fl rather than fk.
    /// </summary>
    protected override void ReadSecondaryEnergyBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)Lookup.pp(6), (byte)Lookup.pp(3),
                       (byte)Lookup.pp(8),
                       fl, node);
    }

    protected override void SendEnergyCommand(NetworkNode node)
    {
        // Positions not set below stay zero.
        byte[] command = new byte[Lookup.pp(9)];

        command[Lookup.pp(10)] = (byte)Lookup.pp(0);

        WriteCommandEntry((ushort)Lookup.pp(11), (byte)Lookup.pp(3), command, node, Lookup.pp(1) != 0);
    }

    protected override void HandleEnergyMessage(CommunicationMessage message)
    {
        // Both handlers decode identically and differ only in which member receives the value.
        fj(DecodeEnergyCounter(ExtractPayload(message)));
    }

    protected override void HandleEnergyMessageAlternate(CommunicationMessage message)
    {
        fk(DecodeEnergyCounter(ExtractPayload(message)));
    }

    // Reorder the received bytes into a big-endian 64 bit counter
    protected ulong DecodeEnergyCounter(byte[] energyCounters)
    {
        // Positions left unassigned stay zero in the decoded counter.
        byte[] dataBank = new byte[Lookup.pp(9)];

        // A source index beyond the payload length throws IndexOutOfRangeException.
        dataBank[Lookup.pp(5)] = energyCounters[Lookup.pp(0)];
        dataBank[Lookup.pp(12)] = energyCounters[Lookup.pp(1)];
        dataBank[Lookup.pp(3)] = energyCounters[Lookup.pp(5)];
        dataBank[Lookup.pp(13)] = energyCounters[Lookup.pp(12)];
        dataBank[Lookup.pp(8)] = energyCounters[Lookup.pp(3)];
        dataBank[Lookup.pp(10)] = energyCounters[Lookup.pp(13)];

        byte[] counter = dataBank;

        // Reversing makes BitConverter read the buffer as big-endian on any host.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(counter);

        return BitConverter.ToUInt64(counter, Lookup.pp(0));
    }

    // Copy message to byte array
    protected byte[] ExtractPayload(CommunicationMessage message)
    {
        // Returns a separate array, so changes to it do not reach message.Data.
        byte[] data = new byte[message.Data.Length];

        for (int i = Lookup.pp(0); i < message.Data.Length; i += Lookup.pp(1))
            data[i] = message.Data[i];

        return data;
    }
}
