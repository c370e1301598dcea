using System;
using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;
using Utility;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Reads and writes the energy counter memory banks of a node
/// </summary>
class EnergyCounterReader : MemoryBankReaderBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">Reference to the CommManager</param>
    public EnergyCounterReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Returns the banks this reader owns
    /// </summary>
    /// <returns>List of banks</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // Returns an empty list, so this reader reports no banks as its own.
        return new List<UInt16>();
    }

    protected override void ReadFirstMemoryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.GetValue(5), (byte)ParameterTable.GetValue(6), (byte)ParameterTable.GetValue(7), ProcessEnergyDataMessage, node);
    }

    protected override void ReadSecondMemoryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.GetValue(5), (byte)ParameterTable.GetValue(2), (byte)ParameterTable.GetValue(7), ProcessShortIdMessage, node);
    }

    protected override void WriteEnergyCounters(NetworkNode node)
    {
        byte[] writeArray = new byte[ParameterTable.GetValue(8)];
        // Only one byte of the command entry is set; every other byte is sent as zero.
        writeArray[ParameterTable.GetValue(9)] = (byte)ParameterTable.GetValue(0);

        // The last argument is true whenever ParameterTable.GetValue(1) is non-zero.
        WriteCommandEntry((ushort)ParameterTable.GetValue(10), (byte)ParameterTable.GetValue(2), writeArray, node, ParameterTable.GetValue(1) != 0);
    }

    protected override void HandleFirstMessage(CommunicationMessage message)
    {
        ProcessEnergyValue(ReorderToUInt64(GetMessagePayload(message)));
    }

    protected override void HandleSecondMessage(CommunicationMessage message)
    {
        // The second bank's reply goes through the same reordering as the first, but the result is
        // passed to ProcessEnergyDataMessage rather than ProcessEnergyValue.
        ProcessEnergyDataMessage(ReorderToUInt64(GetMessagePayload(message)));
    }

    protected ulong ReorderToUInt64(byte[] energyCounters)
    {
        // The byte array to hold all the combined energies and counters
        byte[] energyBytes = new byte[ParameterTable.GetValue(8)];

        // Six received bytes are placed into an array of ParameterTable.GetValue(8) bytes at
        // table-chosen positions; unassigned positions stay zero, so the resulting value depends
        // entirely on these index pairs.
        energyBytes[ParameterTable.GetValue(4)] = energyCounters[ParameterTable.GetValue(0)];
        energyBytes[ParameterTable.GetValue(11)] = energyCounters[ParameterTable.GetValue(1)];
        energyBytes[ParameterTable.GetValue(2)] = energyCounters[ParameterTable.GetValue(4)];
        energyBytes[ParameterTable.GetValue(12)] = energyCounters[ParameterTable.GetValue(11)];
        energyBytes[ParameterTable.GetValue(7)] = energyCounters[ParameterTable.GetValue(2)];
        energyBytes[ParameterTable.GetValue(9)] = energyCounters[ParameterTable.GetValue(12)];

        // Convert the Big-Endian received byte array into a ulong value for the energy reading
        if (BitConverter.IsLittleEndian == true)
            Array.Reverse(energyBytes);

        // BitConverter reads in the machine's byte order, which is why the array is reversed first
        // on little-endian hosts.
        return BitConverter.ToUInt64(energyBytes, ParameterTable.GetValue(0));
    }

    /// <summary>
    /// The data received after requesting it from the bank
    /// </summary>
    /// <param name="message">A single reply</param>
    protected byte[] GetMessagePayload(CommunicationMessage message)
    {
        // The data contained in the message is assumed to be exactly the bytes we are interested in
        byte[] data = new byte[message.Data.Length];

        // The loop start and step come from the table; any index the step skips stays zero in the
        // returned array.
        for (int i = ParameterTable.GetValue(0); i < message.Data.Length; i += ParameterTable.GetValue(1))
        {
            data[i] = message.Data[i];
        }

        return data;
    }
}
