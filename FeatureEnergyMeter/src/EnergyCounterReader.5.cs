/*
 * Reads energy counter values from a network node's memory banks and decodes them. Each read
 * override calls ReadMemoryBank with bank selectors, a byte count and a callback. The Handle
 * methods pass a message's payload through ExtractPayload and then DecodeUInt64, and forward the
 * resulting unsigned 64-bit value. WriteEnergyCommand sends an eight-byte entry through
 * WriteCommandEntry.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Energy Meter Feature Interface Implementation Layer
/// </summary>
internal class EnergyCounterReader : MeterReaderBase
{
    #region Constructor

    public EnergyCounterReader(ICommunicationManager commManager)
        : base(commManager) { }

    #endregion

    #region Public Methods

    /// <summary>
    ///  Method to return the Used Memory Banks
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Returns a fresh empty list on every call, so this class reports no used banks and the
        // caller owns the returned list.
        return new List<ushort>();
    }

    #endregion

    #region Generic Poll Parameter

    protected override void ReadEnergyCounterBank(NetworkNode node)
    {
        // Six bytes are requested, matching the six bytes DecodeUInt64 consumes.
        ReadMemoryBank((ushort)ConstantResolver.pp(6), (byte)ConstantResolver.pp(7), 6, (m) => fk(m), node);
    }

    protected override void ReadSecondaryEnergyBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantResolver.pp(6), 4, 6, (m) => fl(m), node);
    }

    protected override void WriteEnergyCommand(NetworkNode node)
    {
        // A new byte array is zero-filled by the runtime, so all eight bytes sent are zero.
        byte[] data2Write = new byte[8];
        data2Write[7] = 0;
        WriteCommandEntry((ushort)ConstantResolver.pp(11), 4, data2Write, node, true);
    }

    protected override void HandleEnergyCounterMessage(CommunicationMessage message)
    {
        fj(DecodeUInt64(ExtractPayload(message)));
    }

    protected override void HandleSecondaryEnergyMessage(CommunicationMessage message)
    {
        fk(DecodeUInt64(ExtractPayload(message)));
    }

    #endregion

    #region Decoding Methods

    /// <summary>
    /// Precondition: at least six bytes, or indexing throws IndexOutOfRangeException; bytes past
    /// the sixth are ignored.
    /// </summary>
    protected ulong DecodeUInt64(byte[] energyCounters)
    {
        byte[] counterDataValue = new byte[8];
        //Since the Energy Meter counters are ULONG format, so we must store the stuffing zeros .
        counterDataValue[2] = energyCounters[0];
        counterDataValue[3] = energyCounters[1];
        counterDataValue[4] = energyCounters[2];
        counterDataValue[5] = energyCounters[3];
        counterDataValue[6] = energyCounters[4];
        counterDataValue[7] = energyCounters[5];
        // The buffer is built big-endian with two leading zero bytes, so results range from 0 to
        // 2^48 - 1; little-endian hosts reverse it so BitConverter reads it correctly. Example:
        // input 00 00 00 00 01 02 yields 0x0102 = 258.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(counterDataValue);
        }
        //Return Data
        return BitConverter.ToUInt64(counterDataValue, 0);
    }

    /// <summary>
    /// Returns a copy of the message data, so changes to the returned array leave the message
    /// untouched.
    /// </summary>
    protected byte[] ExtractPayload(CommunicationMessage message)
    {
        byte[] messageData = new byte[message.Data.Length];
        Array.Copy(message.Data, 0, messageData, 0, message.Data.Length);
        return messageData;
    }
    #endregion
}
