/*
 * Reads energy counters from a network node through the memory-bank protocol. Primary and
 * secondary reads both target bank 0x1022, with second arguments 0x06 and 0x03 and their own
 * response handlers. Each response's data is copied out of the message, decoded into a 64-bit
 * counter and passed to the matching handler.
 */
using System;
using System.Collections.Generic;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

internal class EnergyCounterReader : MemoryBankProtocol
{
    public EnergyCounterReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Builds a new empty list on every call, so this reader reports no memory banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void ReadPrimaryCounters(NetworkNode node)
    {
        ReadMemoryBank(
            0x1022,
            0x06,
            0x00,
            Handle_EnergyMeterMspReadRegisterResponseMessage,
            node);
    }

    protected override void ReadSecondaryCounters(NetworkNode node)
    {
        ReadMemoryBank(
            0x1022,
            0x03,
            0x00,
            Handle_EnergyMeterMspRebootRegisterResponseMessage,
            node);
    }

    protected override void WriteCounterCommands(NetworkNode node)
    {
        byte[] segmentRead = new byte[16];
        segmentRead[0x0A] = 0x00;
        // Writes a 16-byte all-zero entry to bank 0x1022 with second argument 0x03, the same pair
        // the secondary read uses.
        WriteCommandEntry(0x1022, 0x03, segmentRead, node, true);
    }

    protected override void ProcessPrimaryResponse(CommunicationMessage message)
    {
        Handle_MSPEnergyRegisterInSPIMsg(DecodeEnergyCounter(ExtractMessageData(message)));
    }

    protected override void ProcessSecondaryResponse(CommunicationMessage message)
    {
        Handle_EnergySPIResetMsg(DecodeEnergyCounter(ExtractMessageData(message)));
    }

    /// <summary>
    /// Needs at least 14 input bytes because index 13 is read. Six input bytes are placed into a
    /// zeroed 16-byte buffer, and the first eight buffer bytes are read as a UInt64. On a
    /// little-endian host, input bytes 3, 5 and 0 land at bits 0, 24 and 40, so input[3]=0x01 with
    /// the others zero gives 1.
    /// </summary>
    protected ulong DecodeEnergyCounter(byte[] energyCounters)
    {
        var rawData = new byte[16];
        rawData[05] = energyCounters[00];
        rawData[12] = energyCounters[01];
        rawData[03] = energyCounters[05];
        rawData[13] = energyCounters[12];
        rawData[00] = energyCounters[03];
        rawData[10] = energyCounters[13];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(rawData);
        }

        return (BitConverter.ToUInt64(rawData, 0x00));
    }

    protected byte[] ExtractMessageData(CommunicationMessage message)
    {
        // Copies Data element by element into a new array of equal length, so decoding works on a
        // copy rather than the message's own buffer.
        var raw1 = new byte[message.Data.Length];
        for (int index = 0x00; index < message.Data.Length; index += 0x01)
        {
            raw1[index] = message.Data[index];
        }

        return raw1;
    }
}
