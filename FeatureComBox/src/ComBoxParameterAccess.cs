/*
 * Reads and writes the ComBox parameters held in one device memory bank, using the base class's
 * memory bank read, write, unlock and lock helpers. ReadParameters resets the shared _values array
 * and then sends one read request per parameter address. ParseMessage handles each reply by
 * storing its bytes in the _values slot for that address, and it raises the all-values event on
 * the reply for the last address requested. WriteParameters encodes the values with the same
 * address-to-slot mapping and writes them between an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using FeatureGenerics;
using CommLayer;
using DeviceLayerInterface;
using FeatureComBox;

/// <summary>
/// This is the Class/Computer Feature for programming the ComBox devices. 
/// </summary>
internal class ComBoxParameterAccess : GT_FeatureMultipleValues
{
    #region Constructor
    public ComBoxParameterAccess(ICommunicationManager commManager)
        : base(commManager)
    {
        // There is one slot per name in ComBoxParameters, so every slot index used by ParseMessage
        // and WriteParameters must stay below that count.
        _values = new Int32[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }
    #endregion

    public override List<UInt16> UsedMemoryBanks()
    {
        // This reports the same bank number that ReadParameters and WriteParameters use, so all
        // three must change together.
        return new List<UInt16>() { (UInt16)MemoryAddressMap.mq(11) };
    }

    #region Messaging_Protocol

    #region Get_Messages

    /// <summary>
    /// Requests every parameter from the device, one memory bank read per address.
    /// </summary>
    /// <param name="node">the device to read from</param>
    protected override void ReadParameters(NetworkNode node)
    {
        // Clearing first means a slot whose reply has not yet been parsed holds -1 rather than a
        // value left over from an earlier read.
        clearValues();

        UInt16 bank = (UInt16)MemoryAddressMap.mq(11);
        Byte singleByte = (Byte)MemoryAddressMap.mq(1);

        // Every request targets the same bank and names one address and a length, and each reply
        // is handed to messageDelegate.
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(20), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(21), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(22), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(23), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        // This read and the last one ask for more than one byte because ParseMessage assembles a
        // multi-byte value from each of their replies.
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(24), (Byte)MemoryAddressMap.mq(4), new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(25), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(26), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(27), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(28), singleByte, new Action<CommunicationMessage>(messageDelegate), node);
        base.ReadMemoryBank(bank, (Byte)MemoryAddressMap.mq(29), (Byte)MemoryAddressMap.mq(3), new Action<CommunicationMessage>(messageDelegate), node);
    }

    /// <summary>
    /// response to requesting values.  Stores the response in values array.
    /// Format is in enum ComBoxParameters.
    /// </summary>
    /// <param name="message">return message containing the values requested</param>
    protected override void ParseMessage(CommunicationMessage message)
    {
        // The reply's address alone chooses the target slot, and the address-to-slot pairs are not
        // in order, so they must match the pairs in WriteParameters exactly.
        Byte address = message.Addr;

        if (address == MemoryAddressMap.mq(20))
        {
            _values[MemoryAddressMap.mq(1)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(21))
        {
            _values[MemoryAddressMap.mq(10)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(22))
        {
            _values[MemoryAddressMap.mq(9)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(23))
        {
            _values[MemoryAddressMap.mq(8)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(24))
        {
            // The reply bytes are merged into one Int32, with earlier bytes shifted into higher
            // positions, and WriteParameters splits the value with the same shifts and byte
            // positions.
            _values[MemoryAddressMap.mq(3)] = message.Data[MemoryAddressMap.mq(0)] << MemoryAddressMap.mq(14)
                | message.Data[MemoryAddressMap.mq(1)] << MemoryAddressMap.mq(9)
                | message.Data[MemoryAddressMap.mq(3)];
        }
        else if (address == MemoryAddressMap.mq(25))
        {
            _values[MemoryAddressMap.mq(0)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(26))
        {
            _values[MemoryAddressMap.mq(6)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(27))
        {
            _values[MemoryAddressMap.mq(7)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(28))
        {
            _values[MemoryAddressMap.mq(4)] = message.Data[MemoryAddressMap.mq(0)];
        }
        else if (address == MemoryAddressMap.mq(29))
        {
            // Two reply bytes are merged here, with the first one shifted above the second, which
            // mirrors how threeBytes is filled in WriteParameters.
            _values[MemoryAddressMap.mq(5)] = message.Data[MemoryAddressMap.mq(0)] << MemoryAddressMap.mq(9)
                | message.Data[MemoryAddressMap.mq(1)];
            // The event fires on this reply because it answers the last request ReadParameters
            // sends, and any slot not yet filled still holds -1 from clearValues.
            raiseGotAllValuesEvent(_values);
        }
    }

    #endregion Get_Messages

    #region Set_Messages
    /// <summary>
    /// Writes every parameter to the device between unlocking and locking the memory bank.
    /// </summary>
    /// <param name="values">The values to be sent to the device</param>
    /// <param name="node">the device to write to</param>
    protected override void WriteParameters(Int32[] values, NetworkNode node)
    {
        UInt16 bank = (UInt16)MemoryAddressMap.mq(11);
        Byte[] fourBytes = new Byte[MemoryAddressMap.mq(4)];
        Byte[] threeBytes = new Byte[MemoryAddressMap.mq(3)];

        // The multi-byte parameter is split into the byte positions that ParseMessage reads back,
        // and any position not assigned keeps the zero that a new Byte array starts with.
        Int32 fourByteValue = values[MemoryAddressMap.mq(3)];
        fourBytes[MemoryAddressMap.mq(0)] = (Byte)(fourByteValue >> MemoryAddressMap.mq(14));
        fourBytes[MemoryAddressMap.mq(1)] = (Byte)(fourByteValue >> MemoryAddressMap.mq(9));
        fourBytes[MemoryAddressMap.mq(3)] = (Byte)fourByteValue;

        // Each explicit Byte cast keeps only the low-order eight bits of the shifted value.
        Int32 threeByteValue = values[MemoryAddressMap.mq(5)];
        threeBytes[MemoryAddressMap.mq(0)] = (Byte)(threeByteValue >> MemoryAddressMap.mq(9));
        threeBytes[MemoryAddressMap.mq(1)] = (Byte)threeByteValue;

        // The bank is unlocked before any write, and the finally block relocks it even if a write
        // throws partway through, although writes already sent are not undone.
        base.UnlockMemoryBank(bank, node);
        try
        {
        // These writes use the same address-to-slot mapping and the same order as the reads in
        // ReadParameters.
        writeSingleByte(bank, MemoryAddressMap.mq(20), values[MemoryAddressMap.mq(1)], node);
        writeSingleByte(bank, MemoryAddressMap.mq(21), values[MemoryAddressMap.mq(10)], node);
        writeSingleByte(bank, MemoryAddressMap.mq(22), values[MemoryAddressMap.mq(9)], node);
        writeSingleByte(bank, MemoryAddressMap.mq(23), values[MemoryAddressMap.mq(8)], node);
        base.WriteMemoryBank(bank, (Byte)MemoryAddressMap.mq(24), fourBytes, node);
        writeSingleByte(bank, MemoryAddressMap.mq(25), values[MemoryAddressMap.mq(0)], node);
        writeSingleByte(bank, MemoryAddressMap.mq(26), values[MemoryAddressMap.mq(6)], node);
        writeSingleByte(bank, MemoryAddressMap.mq(27), values[MemoryAddressMap.mq(7)], node);
        writeSingleByte(bank, MemoryAddressMap.mq(28), values[MemoryAddressMap.mq(4)], node);
        base.WriteMemoryBank(bank, (Byte)MemoryAddressMap.mq(29), threeBytes, node);

        }
        finally
        {
        base.LockMemoryBank(bank, node);
        }
    }

    #endregion Set_Messages
    #endregion Messaging_Protocol

    #region Support_Methods
    /// <summary>
    /// Writes one value as a single byte to the given address of the memory bank.
    /// </summary>
    private void writeSingleByte(UInt16 bank, Int32 address, Int32 value, NetworkNode node)
    {
        Byte[] data = new Byte[MemoryAddressMap.mq(1)];
        // Convert.ToByte throws an OverflowException for a value outside 0 to 255. For example, a
        // slot still at -1 would stop WriteParameters at that write, after which the finally block
        // locks the bank.
        data[MemoryAddressMap.mq(0)] = Convert.ToByte(value);
        base.WriteMemoryBank(bank, (Byte)address, data, node);
    }

    /// <summary>
    /// Clears the _values array
    /// </summary>
    private void clearValues()
    {
        // make empty
        for (Int32 i = MemoryAddressMap.mq(0); i < _values.Length; i += MemoryAddressMap.mq(1))
        {
            // A value of -1 marks a slot that no reply has filled since the last clear.
            _values[i] = -1;
        }
    }
    #endregion Support_Methods
}
