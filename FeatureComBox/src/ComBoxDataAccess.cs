/*
 * Reads and writes a fixed set of device parameters held in one memory bank of a network node,
 * keeping them in an integer array with one slot per ComBoxParameters name. A read clears the
 * array, then requests each address in turn. ProcessReceivedMessage routes each reply by its
 * address into a fixed slot, joins multi-byte replies from their bytes, and passes the array to
 * DisplayValues when the reply for the final address arrives. A write uses the same pairing of
 * address and slot in reverse, packing the slots into byte arrays and sending them between an
 * unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureComBox;
using Generic;
using NetworkLayout;

internal class ComBoxDataAccess : MemoryBankDeviceBase
{
    public ComBoxDataAccess(ICommunicationManager commManager) : base(commManager)
    {
        // Sizing by the enum's name count gives one slot per parameter name, but a slot is filled
        // or written only where an address is paired with it below.
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Every read, write, unlock and lock in this class passes this same bank number.
        return new List<ushort>() { (ushort)BankIndexTable.Get(11) };
    }
    protected override void ReadAllBanks(NetworkNode node)
    {
        // Clearing first means a slot whose reply never comes stays at -1 instead of keeping a
        // value from an earlier read.
        ClearValues();

        // Each request names the bank, an address and a byte count; the two addresses read with
        // larger counts are the ones whose replies ProcessReceivedMessage rebuilds from several
        // bytes.
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(20), (byte)BankIndexTable.Get(1), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(21), (byte)BankIndexTable.Get(1), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(22), (byte)BankIndexTable.Get(1), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(23), (byte)BankIndexTable.Get(1), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(24), (byte)BankIndexTable.Get(4), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(25), (byte)BankIndexTable.Get(1), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(26), (byte)BankIndexTable.Get(1), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(27), (byte)BankIndexTable.Get(1), ReceiveData, node);
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(28), (byte)BankIndexTable.Get(1), ReceiveData, node);
        // This address is requested last, and its reply is the one that triggers DisplayValues.
        ReadMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(29), (byte)BankIndexTable.Get(3), ReceiveData, node);
    }
    protected override void WriteAllBanks(int[] values, NetworkNode node)
    {
        byte[] tripleByteValue = new byte[BankIndexTable.Get(4)];
        byte[] doubleByteValue = new byte[BankIndexTable.Get(3)];

        // The multi-byte values are split before the bank is unlocked, using the same byte indexes
        // and shift amounts that ProcessReceivedMessage uses to join them, so the split is the
        // exact reverse of the join.
        int longValue = values[BankIndexTable.Get(3)];
        tripleByteValue[BankIndexTable.Get(0)] = (byte)(longValue >> BankIndexTable.Get(14));
        tripleByteValue[BankIndexTable.Get(1)] = (byte)(longValue >> BankIndexTable.Get(9));
        tripleByteValue[BankIndexTable.Get(3)] = (byte)longValue;

        int shortValue = values[BankIndexTable.Get(5)];
        doubleByteValue[BankIndexTable.Get(0)] = (byte)(shortValue >> BankIndexTable.Get(9));
        doubleByteValue[BankIndexTable.Get(1)] = (byte)shortValue;

        // Writes happen only between this unlock and the lock in finally, so the bank is locked
        // again even when a write or ToSingleByte throws partway through.
        UnlockMemoryBank((ushort)BankIndexTable.Get(11), node);
        try
        {
        // Each address is written from the same slot that ProcessReceivedMessage fills from that
        // address, so values read can be written back as read.
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(20), ToSingleByte(values[BankIndexTable.Get(1)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(21), ToSingleByte(values[BankIndexTable.Get(10)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(22), ToSingleByte(values[BankIndexTable.Get(9)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(23), ToSingleByte(values[BankIndexTable.Get(8)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(24), tripleByteValue, node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(25), ToSingleByte(values[BankIndexTable.Get(0)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(26), ToSingleByte(values[BankIndexTable.Get(6)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(27), ToSingleByte(values[BankIndexTable.Get(7)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(28), ToSingleByte(values[BankIndexTable.Get(4)]), node);
        WriteMemoryBank((ushort)BankIndexTable.Get(11), (byte)BankIndexTable.Get(29), doubleByteValue, node);
        }
        finally
        {
            LockMemoryBank((ushort)BankIndexTable.Get(11), node);
        }
    }
    protected override void ProcessReceivedMessage(CommunicationMessage message)
    {
            // Replies are matched by address alone; an address matching none of these changes
            // nothing, and a repeated reply just overwrites its slot.
            if (message.Addr == BankIndexTable.Get(20))
            {
                _values[BankIndexTable.Get(1)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(21))
            {
                _values[BankIndexTable.Get(10)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(22))
            {
                _values[BankIndexTable.Get(9)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(23))
            {
                _values[BankIndexTable.Get(8)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(24))
            {
                // The used reply bytes are shifted by different amounts and OR-ed into one int.
                _values[BankIndexTable.Get(3)] = (message.Data[BankIndexTable.Get(0)] << BankIndexTable.Get(14) | message.Data[BankIndexTable.Get(1)] << BankIndexTable.Get(9) | message.Data[BankIndexTable.Get(3)]);
            }
            else if (message.Addr == BankIndexTable.Get(25))
            {
                _values[BankIndexTable.Get(0)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(26))
            {
                _values[BankIndexTable.Get(6)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(27))
            {
                _values[BankIndexTable.Get(7)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(28))
            {
                _values[BankIndexTable.Get(4)] = message.Data[BankIndexTable.Get(0)];
            }
            else if (message.Addr == BankIndexTable.Get(29))
            {
                _values[BankIndexTable.Get(5)] = (message.Data[BankIndexTable.Get(0)] << BankIndexTable.Get(9) | message.Data[BankIndexTable.Get(1)]);
                // DisplayValues runs only here, so it shows whatever the other slots hold when
                // this reply arrives, with -1 in any slot not yet filled.
                DisplayValues(_values);
            }
    }
    private void ClearValues()
    {
        for (int index = BankIndexTable.Get(0); index < _values.Length; index += BankIndexTable.Get(1))
        {
            // A single-byte reply is always 0 to 255, so -1 marks a slot that has not been read.
            _values[index] = -1;
        }
    }
    private static byte[] ToSingleByte(int value)
    {
        byte[] data = new byte[BankIndexTable.Get(1)];
        // Convert.ToByte throws OverflowException outside 0 to 255: 200 gives one byte of 200,
        // while 256, or a -1 left by ClearValues, throws.
        data[BankIndexTable.Get(0)] = Convert.ToByte(value);
        return data;
    }
}
