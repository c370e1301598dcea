using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Reads the six-byte energy counters from the tag and turns them into one unsigned total.
/// UsedMemoryBanks declares no banks.
/// </summary>
internal class EnergyCounterReader : EnergyMeterFeature
{

    #region Constructors and Destructors and CreateDeviceOperationInstance()

    public EnergyCounterReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion
    #region Public Methods

    /// <summary>
    /// This method returns the used memory banks by the feature
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // The list is always empty.
        return new List<ushort> { };
    }
    #endregion

    #region Protected Methods

    protected override void ReadEnergyCounters(NetworkNode node)
    {
        ReadMemoryBank(0x001, 0x06, 0x06, OnEnergyCountersRead, node);
    }

    /// <summary>
    /// Reads the high bank of the energy counters from the tag's memory.
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadEnergyCounterHighBank(NetworkNode node)
    {
        ReadMemoryBank(0x001, 0x04, 0x06, OnEnergyCounterHighBankRead, node);
    }

    /// <summary>
    /// Creates a command to step the power meter and executes the step meter operation.
    /// </summary>
    /// <param name="node"></param>
    protected override void WriteEnergyCommand(NetworkNode node)
    {
        // A new byte array starts zeroed, so all eight payload bytes are zero.
        byte[] energyCounters = new byte[8];

        energyCounters[7] = 0x00;

        WriteCommandEntry(0x000A, 0x04, energyCounters, node, true);
    }

    /// <summary>
    /// Parses the response to a step meter command.
    /// </summary>
    /// <param name="message"></param>
    protected override void HandlePrimaryEnergyResponse(CommunicationMessage message)
    {
        // The payload must hold at least six bytes, or ConvertEnergyCounters throws
        // IndexOutOfRangeException.
        UpdatePrimaryEnergyCounter(ConvertEnergyCounters(ExtractMessagePayload(message)));
    }

    /// <summary>
    /// Parses the secondary response carrying the energy counters.
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleSecondaryEnergyResponse(CommunicationMessage message)
    {
        UpdateSecondaryEnergyCounter(ConvertEnergyCounters(ExtractMessagePayload(message)));
    }

    /// <summary>
    /// Creates a correctly sized 8 byte array for the energy counter byte array, padded with 0, to convert to ulong.
    /// </summary>
    /// <param name="energyCounters"></param>
    /// <returns></returns>
    protected ulong ConvertEnergyCounters(byte[] energyCounters)
    {
        byte[] eightByteEnergyCounters = new byte[8];

        // Filling the low six bytes leaves the top two bytes zero. For example {00,00,00,00,01,02}
        // becomes 0x0102 = 258.
        eightByteEnergyCounters[2] = energyCounters[0];
        eightByteEnergyCounters[3] = energyCounters[1];
        eightByteEnergyCounters[4] = energyCounters[2];
        eightByteEnergyCounters[5] = energyCounters[3];
        eightByteEnergyCounters[6] = energyCounters[4];
        eightByteEnergyCounters[7] = energyCounters[5];

        // BitConverter follows the host byte order, so reversing on little-endian hosts keeps the
        // big-endian reading of the buffer.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(eightByteEnergyCounters);
        }

        return BitConverter.ToUInt64(eightByteEnergyCounters, 0);
    }

    /// <summary>
    /// Copies the data of a message from the tag into a new byte array.
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    protected byte[] ExtractMessagePayload(CommunicationMessage message)
    {
        // The copy is a separate array, so changing it leaves message.Data unchanged. An empty
        // Data gives an empty array.
        byte[] payload = new byte[message.Data.Length];

        for (int index = 0; index < message.Data.Length; ++index)
        {
            payload[index] = message.Data[index];
        }

        return payload;
    }
    #endregion

}
