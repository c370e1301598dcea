/*
 * Reads and writes one device's COMBOX parameters, which all sit in a single memory bank, and
 * keeps them in the int array _values with one slot per ComBoxParameters name. A read first resets
 * every slot to -1 and then requests each parameter address. The replies come back through
 * StoreMessageData, which maps each address to its slot and hands the array to di when the last
 * address arrives. A write turns the caller's array into the same byte layout, checks the
 * single-byte values, then unlocks the bank, writes every address and locks it again. The
 * address-to-slot mapping is repeated in the read, write and store methods, so all three must be
 * kept in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class ComBoxFeature : MemoryBankFeature
{
    public ComBoxFeature(ICommunicationManager commManager)
      : base(commManager)
    {
        // There is one slot per enum name, so every index produced by BankAddressMap.mq in this
        // class must stay below the enum's name count or the array access throws.
        _values = new int[Enum.GetNames(typeof (FeatureComBox.ComBoxParameters)).Length];
    }

    /// <returns> List of memory banks used by the feature</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This is the same bank that every read, write, unlock and lock call below targets.
        return new List<ushort>
        {
            (ushort) BankAddressMap.mq(11)
        };
    }

    /// <summary>
    /// Reads COMBOX feature parameters.
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadValuesFromBanks(NetworkNode node)
    {
        // Resetting first means a slot whose reply never arrives keeps -1 rather than a value from
        // an earlier read.
        InitializeValues();

        // Read values from the device
        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(19), (byte) BankAddressMap.mq(1), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(20), (byte) BankAddressMap.mq(1), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(21), (byte) BankAddressMap.mq(1), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(22), (byte) BankAddressMap.mq(1), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(23), (byte) BankAddressMap.mq(4), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(24), (byte) BankAddressMap.mq(1), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(25), (byte) BankAddressMap.mq(1), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(26), (byte) BankAddressMap.mq(1), di, node);

        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(27), (byte) BankAddressMap.mq(1), di, node);

        // This address is requested last, and StoreMessageData uses its reply as the cue to pass
        // on the collected values.
        ReadMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(28), (byte) BankAddressMap.mq(3), di, node);
    }

    /// <summary>
    /// Writes COMBOX feature parameters.
    /// </summary>
    /// <param name="values"></param>
    /// <param name="node"></param>
    protected override void WriteValuesToBanks(int[] values, NetworkNode node)
    {
        byte[] numOfParameters = new byte[BankAddressMap.mq(4)];
        byte[] destinationID_3Byte = new byte[BankAddressMap.mq(3)];

        // The value is split with the same shifts and byte positions that StoreMessageData uses to
        // rebuild it, so changing one side without the other corrupts the round trip.
        int numOfParametersValue = values[BankAddressMap.mq(3)];
        numOfParameters[BankAddressMap.mq(0)] = (byte)(numOfParametersValue >> BankAddressMap.mq(14));
        numOfParameters[BankAddressMap.mq(1)] = (byte)(numOfParametersValue >> BankAddressMap.mq(9));
        numOfParameters[BankAddressMap.mq(3)] = (byte)numOfParametersValue;

        // The value is split into the two bytes that StoreMessageData later recombines for this
        // address.
        int destinationIdValue = values[BankAddressMap.mq(5)];
        destinationID_3Byte[BankAddressMap.mq(0)] = (byte)(destinationIdValue >> BankAddressMap.mq(9));
        destinationID_3Byte[BankAddressMap.mq(1)] = (byte)destinationIdValue;

        // The single-byte parameters are converted once here as well, so a value outside 0 to 255
        // throws while the bank is still locked.
        foreach (int singleValue in new[] { values[BankAddressMap.mq(1)], values[BankAddressMap.mq(10)], values[BankAddressMap.mq(9)], values[BankAddressMap.mq(8)], values[BankAddressMap.mq(0)], values[BankAddressMap.mq(6)], values[BankAddressMap.mq(7)], values[BankAddressMap.mq(4)] })
            Convert.ToByte(singleValue);

        // All writes sit between this unlock and the LockMemoryBank call at the end, and their
        // order follows the read order in ReadValuesFromBanks.
        UnlockMemoryBank((ushort) BankAddressMap.mq(11), node);

        // The plain int addresses given here pass through BankAddressMap.mq inside
        // WriteSingleByte, so they key the same addresses as the mq(19) to mq(28) reads.
        WriteSingleByte(19, values[BankAddressMap.mq(1)], node);
        WriteSingleByte(20, values[BankAddressMap.mq(10)], node);
        WriteSingleByte(21, values[BankAddressMap.mq(9)], node);
        WriteSingleByte(22, values[BankAddressMap.mq(8)], node);
        WriteMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(23), numOfParameters, node);
        WriteSingleByte(24, values[BankAddressMap.mq(0)], node);
        WriteSingleByte(25, values[BankAddressMap.mq(6)], node);
        WriteSingleByte(26, values[BankAddressMap.mq(7)], node);
        WriteSingleByte(27, values[BankAddressMap.mq(4)], node);
        WriteMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(28), destinationID_3Byte, node);

        LockMemoryBank((ushort) BankAddressMap.mq(11), node);
    }

    /// <summary>
    ///     Writes a single parameter byte to the given address of the feature's memory bank.
    /// </summary>
    private void WriteSingleByte(int address, int value, NetworkNode node)
    {
        byte[] data = new byte[BankAddressMap.mq(1)];
        // Convert.ToByte throws OverflowException for a value outside 0 to 255, including a -1
        // left by InitializeValues.
        data[BankAddressMap.mq(0)] = Convert.ToByte(value);
        WriteMemoryBank((ushort) BankAddressMap.mq(11), (byte) BankAddressMap.mq(address), data, node);
    }

    /// <summary>
    ///     Handles incoming reading messages. Writes the message value to the correct parameter array index, depending on
    ///     message address.
    /// </summary>
    /// <param name="message"></param>
    protected override void StoreMessageData(CommunicationMessage message)
    {
        // Each branch mirrors one write in WriteValuesToBanks, and a message whose address matches
        // none of them is ignored.
        if (message.Addr == BankAddressMap.mq(19))
        {
            _values[BankAddressMap.mq(1)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(20))
        {
            _values[BankAddressMap.mq(10)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(21))
        {
            _values[BankAddressMap.mq(9)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(22))
        {
            _values[BankAddressMap.mq(8)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(23))
        {
            // Rebuilds the multi-byte value from the bytes written by WriteValuesToBanks, using
            // the same shifts and positions.
            _values[BankAddressMap.mq(3)] = (message.Data[BankAddressMap.mq(0)] << BankAddressMap.mq(14)) | (message.Data[BankAddressMap.mq(1)] << BankAddressMap.mq(9)) | message.Data[BankAddressMap.mq(3)];
        }
        else if (message.Addr == BankAddressMap.mq(24))
        {
            _values[BankAddressMap.mq(0)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(25))
        {
            _values[BankAddressMap.mq(6)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(26))
        {
            _values[BankAddressMap.mq(7)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(27))
        {
            _values[BankAddressMap.mq(4)] = message.Data[BankAddressMap.mq(0)];
        }
        else if (message.Addr == BankAddressMap.mq(28))
        {
            _values[BankAddressMap.mq(5)] = (message.Data[BankAddressMap.mq(0)] << BankAddressMap.mq(9)) | message.Data[BankAddressMap.mq(1)];
            // Only this branch passes _values to di, so the array is handed on only when the reply
            // for this final address is stored.
            di(_values);
        }
    }

    /// <summary>
    ///     Initializes all array indeces to default value (-1).
    /// </summary>
    private void InitializeValues()
    {
        // -1 marks a slot that no reply has filled since the current read started.
        for (int index = BankAddressMap.mq(0); index < _values.Length; index += BankAddressMap.mq(1))
            _values[index] = -1;
    }
}
