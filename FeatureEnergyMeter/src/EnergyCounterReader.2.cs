/*
 * Reads energy counters from a network node's memory through the NetworkMemoryAccess base. The
 * bank-read overrides request a range through ReadMemoryBank, with fk or fl as the reply callback.
 * The response overrides turn a reply's data into a ulong and pass it to fj or fk. Every address,
 * length and byte index comes from ConstantTable.pp, so the memory layout is set there.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;

class EnergyCounterReader : NetworkMemoryAccess
{
    public EnergyCounterReader(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Returns a new empty list on each call, so this reader reports no banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pp(6), (byte)ConstantTable.pp(7), (byte)ConstantTable.pp(8), new Action<CommunicationMessage>(fk), node);
    }

    protected override void ReadSecondaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pp(6), (byte)ConstantTable.pp(3), (byte)ConstantTable.pp(8), new Action<CommunicationMessage>(fl), node);
    }

    protected override void WriteEnergyCommand(NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.pp(9)];
        data[ConstantTable.pp(10)] = (byte)ConstantTable.pp(0);
        // Sends a zeroed buffer of pp(9) bytes with one byte set, to address pp(11); the final
        // flag is true only when pp(1) is nonzero.
        WriteCommandEntry((ushort)ConstantTable.pp(11), (byte)ConstantTable.pp(3), data, node, ConstantTable.pp(1) != 0);
    }

    protected override void __n5af0acca57065538ce20fc86(CommunicationMessage message)
    {
        fj(DecodeEnergyValue(ExtractPayloadBytes(message)));
    }

    protected override void HandleSecondaryResponse(CommunicationMessage message)
    {
        fk(DecodeEnergyValue(ExtractPayloadBytes(message)));
    }

    /// <summary>
    /// Places six payload bytes at table-chosen slots of a pp(9)-byte buffer, leaving the other
    /// slots zero, and reverses the buffer on little-endian hosts so it is read as big-endian. A
    /// payload too short for these indices throws.
    /// </summary>
    protected ulong DecodeEnergyValue(byte[] energyCounters)
    {
        byte[] buffer = new byte[ConstantTable.pp(9)];
        buffer[ConstantTable.pp(5)] = energyCounters[ConstantTable.pp(0)];
        buffer[ConstantTable.pp(12)] = energyCounters[ConstantTable.pp(1)];
        buffer[ConstantTable.pp(3)] = energyCounters[ConstantTable.pp(5)];
        buffer[ConstantTable.pp(13)] = energyCounters[ConstantTable.pp(12)];
        buffer[ConstantTable.pp(8)] = energyCounters[ConstantTable.pp(3)];
        buffer[ConstantTable.pp(10)] = energyCounters[ConstantTable.pp(13)];
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(buffer);
        }
        return BitConverter.ToUInt64(buffer, ConstantTable.pp(0));
    }

    /// <summary>
    /// Copies into a new array of equal length only the positions the pp(1) step lands on; any
    /// skipped positions stay zero.
    /// </summary>
    protected byte[] ExtractPayloadBytes(CommunicationMessage message)
    {
        byte[] data = new byte[message.Data.Length];
        for (int start = ConstantTable.pp(0); start < message.Data.Length; start += ConstantTable.pp(1))
        {
            data[start] = message.Data[start];
        }
        return data;
    }
}
