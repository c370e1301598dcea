/*
 * Reads and writes a set of ComBox settings held in one memory bank, keeping them in the shared
 * `_values` array with one slot per `ComBoxParameters` name. `PollDeviceState` clears that array
 * to -1 and then requests each address in turn. `ParseMessage` handles the replies, writing each
 * address's byte or bytes into a fixed slot. `ApplyValues` goes the other way: it packs the same
 * slots into buffers, checks every single-byte value, unlocks the bank, writes each address and
 * locks the bank again. The address-to-slot pairs and the shift amounts must match across these
 * three methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;
using CommLayerInterface;

using Utility;
using DeviceLayerInterface;

using FeatureComBox;

/// <summary>
/// Reads and writes the ComBox device configuration through its memory bank.
/// </summary>
internal class ComBoxMemoryAccess : MemoryBankDeviceBase
{
    /// <summary>
    /// Sizes the cache from the enum's name count, so every slot index used by the parsing and
    /// apply code must stay below that count.
    /// </summary>
    public ComBoxMemoryAccess(ICommunicationManager commManager)
        : base(commManager)
    {
        _values = new int[System.Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    /// <summary>
    /// Return used memory banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this one bank is reported, and it is the bank that every read, write, unlock and
        // lock in this class uses.
        return new List<ushort>() { (ushort)MemoryMapLookup.mq(11) };
    }

    /// <summary>
    /// Query the device configuration.
    /// </summary>
    /// <param name="node">The destination device.</param>
    protected override void PollDeviceState(NetworkLayout.NetworkNode node)
    {
        // Clearing first means an address that never answers leaves its slot at -1 instead of a
        // value from an earlier poll.
        ResetValues();

        // Each request names the bank, a start address and a length; most ask for a single byte,
        // and the two longer requests cover the fields that ParseMessage rebuilds from several
        // bytes.
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(20), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(21), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(22), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(23), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(24), (byte)MemoryMapLookup.mq(4), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(25), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(26), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(27), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(28), (byte)MemoryMapLookup.mq(1), di, node);
        ReadMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(29), (byte)MemoryMapLookup.mq(3), di, node);
    }

    /// <summary>
    /// Configure the device.
    /// </summary>
    /// <param name="values">Array containing the configuration values.</param>
    /// <param name="node">The destination device.</param>
    protected override void ApplyValues(int[] values, NetworkLayout.NetworkNode node)
    {
        byte[] powerSaveBuffer;
        int powerSavePeriod;
        int outOfRange;
        // Built with the same length expression as the read at the matching address in
        // PollDeviceState, so a write covers the same span that was read.
        byte[] memDataBuffer = new byte[MemoryMapLookup.mq(4)];

        powerSaveBuffer = new byte[MemoryMapLookup.mq(3)];

        // Splits one setting across the buffer with the higher-order bits in the earlier elements;
        // ParseMessage undoes this with the same shift amounts, so a change to one side must be
        // made on the other.
        outOfRange = values[MemoryMapLookup.mq(3)];
        memDataBuffer[MemoryMapLookup.mq(0)] = (byte)(outOfRange >> MemoryMapLookup.mq(14));
        memDataBuffer[MemoryMapLookup.mq(1)] = (byte)(outOfRange >> MemoryMapLookup.mq(9));
        memDataBuffer[MemoryMapLookup.mq(3)] = (byte)(outOfRange);

        // Split into two bytes with the shifted part first and the low byte second, which mirrors
        // how ParseMessage rebuilds this slot; casting to byte keeps only the lowest eight bits of
        // each part.
        powerSavePeriod = values[MemoryMapLookup.mq(5)];
        powerSaveBuffer[MemoryMapLookup.mq(0)] = (byte)(powerSavePeriod >> MemoryMapLookup.mq(9));
        powerSaveBuffer[MemoryMapLookup.mq(1)] = (byte)(powerSavePeriod);

        // Writes are placed between unlock and lock because the bank is expected to accept them
        // only while unlocked. Any new write must also go before LockMemoryBank.
        // Every single-byte setting is converted once before unlocking, so a value that cannot be
        // converted throws before anything is sent.
        foreach (int index in new[] { MemoryMapLookup.mq(1), MemoryMapLookup.mq(10), MemoryMapLookup.mq(9), MemoryMapLookup.mq(8), MemoryMapLookup.mq(0), MemoryMapLookup.mq(6), MemoryMapLookup.mq(7), MemoryMapLookup.mq(4) })
        {
            Convert.ToByte(values[index]);
        }

        // Reached only if every check above passed, so a bad value leaves the bank untouched
        // rather than unlocked with some writes done.
        UnlockMemoryBank((ushort)MemoryMapLookup.mq(11), node);

        byte[] data20 = new byte[MemoryMapLookup.mq(1)];
        // Convert.ToByte throws OverflowException for values outside 0 to 255, including the -1
        // placeholder from ResetValues. Those values are converted before unlocking, so it throws
        // there before any write is sent.
        data20[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(1)]);
        // Each address here is paired with the same cache slot that ParseMessage fills from that
        // address, so a value read and written back lands where it came from.
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(20), data20, node);

        byte[] data21 = new byte[MemoryMapLookup.mq(1)];
        data21[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(10)]);
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(21), data21, node);

        byte[] data22 = new byte[MemoryMapLookup.mq(1)];
        data22[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(9)]);
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(22), data22, node);

        byte[] data23 = new byte[MemoryMapLookup.mq(1)];
        data23[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(8)]);
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(23), data23, node);

        // Sends the multi-byte buffer packed above instead of a single converted value.
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(24), memDataBuffer, node);

        byte[] data25 = new byte[MemoryMapLookup.mq(1)];
        data25[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(0)]);
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(25), data25, node);

        byte[] data26 = new byte[MemoryMapLookup.mq(1)];
        data26[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(6)]);
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(26), data26, node);

        byte[] data27 = new byte[MemoryMapLookup.mq(1)];
        data27[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(7)]);
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(27), data27, node);

        byte[] data28 = new byte[MemoryMapLookup.mq(1)];
        data28[MemoryMapLookup.mq(0)] = Convert.ToByte(values[MemoryMapLookup.mq(4)]);
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(28), data28, node);

        // The last write before locking; the buffer's length comes from the same expression as the
        // read length in PollDeviceState.
        WriteMemoryBank((ushort)MemoryMapLookup.mq(11), (byte)MemoryMapLookup.mq(29), powerSaveBuffer, node);

        // Locking follows every write; an exception thrown by a write would skip this call.
        LockMemoryBank((ushort)MemoryMapLookup.mq(11), node);
    }

    /// <summary>
    /// Update the feature configuration cache after reading a value from device.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void ParseMessage(CommunicationMessage message)
    {
        // Matches the reply's address against each known address in turn; a reply whose address
        // matches none of them changes nothing.
        if (message.Addr == MemoryMapLookup.mq(20))
        {
            // A single data byte widened to int, so these slots hold 0 to 255 after a read.
            _values[MemoryMapLookup.mq(1)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(21))
        {
            _values[MemoryMapLookup.mq(10)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(22))
        {
            _values[MemoryMapLookup.mq(9)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(23))
        {
            _values[MemoryMapLookup.mq(8)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(24))
        {
            // Rebuilds the value from the reply bytes with the same shifts that ApplyValues uses
            // to split it.
            _values[MemoryMapLookup.mq(3)] = (message.Data[MemoryMapLookup.mq(0)] << MemoryMapLookup.mq(14))
                | (message.Data[MemoryMapLookup.mq(1)] << MemoryMapLookup.mq(9))
                | message.Data[MemoryMapLookup.mq(3)];
        }
        else if (message.Addr == MemoryMapLookup.mq(25))
        {
            _values[MemoryMapLookup.mq(0)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(26))
        {
            _values[MemoryMapLookup.mq(6)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(27))
        {
            _values[MemoryMapLookup.mq(7)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(28))
        {
            _values[MemoryMapLookup.mq(4)] = message.Data[MemoryMapLookup.mq(0)];
        }
        else if (message.Addr == MemoryMapLookup.mq(29))
        {
            // Joins two bytes, with the shifted byte first, which is the order ApplyValues writes
            // them in.
            _values[MemoryMapLookup.mq(5)] = (message.Data[MemoryMapLookup.mq(0)] << MemoryMapLookup.mq(9))
                | message.Data[MemoryMapLookup.mq(1)];

            // The last value read completes the set.
            di(_values);
        }
    }

    /// <summary>
    /// Reset the feature configuration cache
    /// </summary>
    private void ResetValues()
    {
        for (int index = MemoryMapLookup.mq(0); index < _values.Length; index += MemoryMapLookup.mq(1))
        {
            // -1 cannot come from a single-byte read, so it marks a slot that has not been filled
            // since the last reset.
            _values[index] = -1;
        }
    }
}
