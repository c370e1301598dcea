/*
 * Reads two counter memory banks and writes one command entry on a network node through base-class
 * helpers, and decodes received messages into 64-bit energy counters. ExtractPayloadBytes copies
 * each received message, ToEnergyCounter rebuilds the counter byte by byte, and the result goes to
 * one of two base notifications. Offsets, lengths and bank addresses all come from ConstantTable
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using CommLayerInterface;
using NetworkLayout;

class EnergyCounterBankReader : FeatureEnergyMeter_SerDarLowDataRate30_51_0_Base
{

    public EnergyCounterBankReader(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// A new empty list is built on every call, so callers see no used banks and can change the
    /// result freely.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void ReadPrimaryCounterBank(NetworkNode node)
    {
        // The primary and secondary reads differ only in their second argument and their
        // completion callback.
        ReadMemoryBank((ushort)ConstantTable.Lookup(6), (byte)ConstantTable.Lookup(7),
            (byte)ConstantTable.Lookup(8), PrimaryCounterBankReceived, node);
    }

    protected override void ReadSecondaryCounterBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Lookup(6), (byte)ConstantTable.Lookup(3),
            (byte)ConstantTable.Lookup(8), SecondaryCounterBankReceived, node);
    }

    protected override void BuildAndWriteCommand(NetworkNode node)
    {
        // The buffer is zero-filled when allocated, and only one byte is set before the write.
        byte[] newValues = new byte[ConstantTable.Lookup(9)];

        newValues[ConstantTable.Lookup(10)] = (byte)ConstantTable.Lookup(0);

        WriteCommandEntry((ushort)ConstantTable.Lookup(11), (byte)ConstantTable.Lookup(3),
            newValues, node, ConstantTable.Lookup(1) != 0);
    }

    protected override void EnergyAndFlashCountersReceived(CommunicationMessage message)
    {
        FeatureEnergyMeterNextPageCounterReceived(ToEnergyCounter(ExtractPayloadBytes(message)));
    }
    protected override void ProcessPrimaryMessage(CommunicationMessage message)
    {
        FeatureEnergyMeterCounterReceived(ToEnergyCounter(ExtractPayloadBytes(message)));
    }

    /// API to convert byte array to unsigned 64 bit number
    protected ulong ToEnergyCounter(byte[] energyCounters)
    {
        // Any position of lReOrdered that the copies below do not set stays zero, and
        // energyCounters must be long enough for every index read, or an IndexOutOfRangeException
        // is thrown.
        byte[] lReOrdered = new byte[ConstantTable.Lookup(9)];

        lReOrdered[ConstantTable.Lookup(5)] = energyCounters[ConstantTable.Lookup(0)];
        lReOrdered[ConstantTable.Lookup(12)] = energyCounters[ConstantTable.Lookup(1)];
        lReOrdered[ConstantTable.Lookup(3)] = energyCounters[ConstantTable.Lookup(5)];
        lReOrdered[ConstantTable.Lookup(13)] = energyCounters[ConstantTable.Lookup(12)];
        lReOrdered[ConstantTable.Lookup(8)] = energyCounters[ConstantTable.Lookup(3)];
        lReOrdered[ConstantTable.Lookup(10)] = energyCounters[ConstantTable.Lookup(13)];

        // BitConverter reads in host byte order, so the buffer is reversed on little-endian hosts to
        // keep one result across platforms.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(lReOrdered);
        }
        return BitConverter.ToUInt64(lReOrdered, ConstantTable.Lookup(0));
    }

    protected byte[] ExtractPayloadBytes(CommunicationMessage message)
    {
        byte[] lTempBytes = new byte[message.Data.Length];

        // Any position that the loop step skips stays zero in the copy.
        for (int i = ConstantTable.Lookup(0); i < message.Data.Length; i += ConstantTable.Lookup(1))
        {
            lTempBytes[i] = message.Data[i];
        }
        return lTempBytes;
    }
}
