/*
 * Keeps a ComBox node's control points in step with one device memory bank. ReadMemoryBank is
 * called once per address; each reply goes to ProcessMessage, which decodes it into the shared
 * _values array and passes the array to Dispatch once the reply for the last address arrives.
 * WriteValues encodes the same entries back to the same addresses, in the same address order and
 * with the same byte layout as the reads. Every bank, address, length, index and shift is taken
 * from ParameterTable.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Reads and writes the ComBox control points in the device memory.
/// </summary>
internal class ComBoxMemoryHandler : CommunicationDevice
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ComBoxMemoryHandler"/> class.
    /// </summary>
    /// <param name="commManager">Instance of a class implementing the <see cref="ICommunicationManager"/> interface.
    /// </param>
    public ComBoxMemoryHandler(ICommunicationManager commManager) : base(commManager)
    {
        // The array has one entry per name in ComBoxParameters. Read and write code index it
        // through ParameterTable entries, so those indices must stay below this length.
        _values = new int[System.Enum.GetNames(
            typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    /// <summary>
    /// Get the list of memory banks that this command uses.
    /// </summary>
    /// <returns>A list of the memory banks this command uses.
    /// </returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only one bank is reported. It is the same table entry passed as the bank to every read,
        // write, unlock and lock below.
        return new List<ushort>() { (ushort)ParameterTable.Get(11) };
    }

    /// <summary>
    /// Reads the control points from the network node, one request
    /// per memory address.
    /// </summary>
    protected override void ReadValues(NetworkNode node)
    {
        // Clearing first keeps results from an earlier read out of this one. Any entry that no
        // reply fills is still -1 when the array is dispatched.
        ResetValues();

        // Most addresses are read with the one-byte length entry. The two multi-byte addresses use
        // the same length entries that WriteValues uses to size their buffers.
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(20), (byte)ParameterTable.Get(1),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(21), (byte)ParameterTable.Get(1),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(22), (byte)ParameterTable.Get(1),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(23), (byte)ParameterTable.Get(1),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(24), (byte)ParameterTable.Get(4),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(25), (byte)ParameterTable.Get(1),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(26), (byte)ParameterTable.Get(1),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(27), (byte)ParameterTable.Get(1),
            Dispatch, node);
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(28), (byte)ParameterTable.Get(1),
            Dispatch, node);
        // This is the last request, and its reply is the one ProcessMessage dispatches on.
        ReadMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(29), (byte)ParameterTable.Get(3),
            Dispatch, node);
    }

    /// <summary>
    /// Writes the control points to the network node. The memory bank
    /// is unlocked before and locked again after the writes.
    /// </summary>
    protected override void WriteValues(int[] values, NetworkNode node)
    {
        // Both buffers are filled before the bank is unlocked. An out-of-range index here throws
        // while the bank is still locked.
        byte[] prefixData = new byte[ParameterTable.Get(4)];
        byte[] wordData = new byte[ParameterTable.Get(3)];

        int prefix = values[ParameterTable.Get(3)];
        // The byte casts keep only the low eight bits of each shifted value, so bits above them
        // are dropped without an error. ProcessMessage rebuilds the value with the same shifts and
        // byte positions.
        prefixData[ParameterTable.Get(0)] = (byte)(prefix >>
            ParameterTable.Get(14));
        prefixData[ParameterTable.Get(1)] = (byte)(prefix >>
            ParameterTable.Get(9));
        prefixData[ParameterTable.Get(3)] = (byte)prefix;

        int word = values[ParameterTable.Get(5)];
        wordData[ParameterTable.Get(0)] = (byte)(word >>
            ParameterTable.Get(9));
        wordData[ParameterTable.Get(1)] = (byte)word;

        // The try starts only after the unlock, so the finally relocks the bank even if a write
        // throws.
        UnlockMemoryBank((ushort)ParameterTable.Get(11), node);
        try
        {

        // Each address is paired with the same values index that ProcessMessage fills from that
        // address, so a read followed by a write returns the same data.
        WriteSingleValue(ParameterTable.Get(20),
            values[ParameterTable.Get(1)], node);
        WriteSingleValue(ParameterTable.Get(21),
            values[ParameterTable.Get(10)], node);
        WriteSingleValue(ParameterTable.Get(22),
            values[ParameterTable.Get(9)], node);
        WriteSingleValue(ParameterTable.Get(23),
            values[ParameterTable.Get(8)], node);
        WriteMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(24), prefixData, node);
        WriteSingleValue(ParameterTable.Get(25),
            values[ParameterTable.Get(0)], node);
        WriteSingleValue(ParameterTable.Get(26),
            values[ParameterTable.Get(6)], node);
        WriteSingleValue(ParameterTable.Get(27),
            values[ParameterTable.Get(7)], node);
        WriteSingleValue(ParameterTable.Get(28),
            values[ParameterTable.Get(4)], node);
        WriteMemoryBank((ushort)ParameterTable.Get(11),
            (byte)ParameterTable.Get(29), wordData, node);

        }
        finally
        {
            // This runs even when a write fails, for example when Convert.ToByte rejects an entry
            // that is still -1 after a reset.
            LockMemoryBank((ushort)ParameterTable.Get(11), node);
        }
    }

    /// <summary>
    /// Writes a single byte value to the given address.
    /// </summary>
    private void WriteSingleValue(int address, int value, NetworkNode node)
    {
        // Every single-byte write goes to the same bank as the reads.
        int bank = ParameterTable.Get(11);
        byte[] byteData = new byte[ParameterTable.Get(1)];
        // Convert.ToByte throws OverflowException for values outside 0 to 255, so out-of-range
        // values are not truncated here.
        byteData[ParameterTable.Get(0)] = Convert.ToByte(value);
        WriteMemoryBank((ushort)bank, (byte)address, byteData, node);
    }

    #region Control point message parsing methods
    /// <summary>
    /// Parses a <see cref="CommunicationMessage"/> that was read from the
    /// network node into the local values array. The array is dispatched
    /// back once the last address has been read.
    /// </summary>
    protected override void ProcessMessage(CommunicationMessage message)
    {
        // The checks run in address order. A message whose address matches none of them changes
        // nothing, and nothing is dispatched for it.
        if (message.Addr == ParameterTable.Get(20))
        {
            _values[ParameterTable.Get(1)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(21))
        {
            _values[ParameterTable.Get(10)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(22))
        {
            _values[ParameterTable.Get(9)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(23))
        {
            _values[ParameterTable.Get(8)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(24))
        {
            // This reverses the prefix packing in WriteValues: each byte is shifted back into
            // place and the bytes are ORed together.
            _values[ParameterTable.Get(3)] =
                (message.Data[ParameterTable.Get(0)] << ParameterTable.Get(14)) |
                (message.Data[ParameterTable.Get(1)] << ParameterTable.Get(9)) |
                message.Data[ParameterTable.Get(3)];
        }
        else if (message.Addr == ParameterTable.Get(25))
        {
            _values[ParameterTable.Get(0)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(26))
        {
            _values[ParameterTable.Get(6)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(27))
        {
            _values[ParameterTable.Get(7)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(28))
        {
            _values[ParameterTable.Get(4)] =
                message.Data[ParameterTable.Get(0)];
        }
        else if (message.Addr == ParameterTable.Get(29))
        {
            // This is a two-byte value, combined from the first two bytes of the reply.
            _values[ParameterTable.Get(5)] =
                (message.Data[ParameterTable.Get(0)] << ParameterTable.Get(9)) |
                message.Data[ParameterTable.Get(1)];
            // The array goes out only when this address is processed, because it was the last one
            // requested. Earlier replies only fill their entries.
            Dispatch(_values);
        }
    }

    /// <summary>
    /// Resets the local values array.
    /// </summary>
    private void ResetValues()
    {
        // The loop writes -1 into every slot, starting at the table's first index and stepping by
        // its step entry.
        for (int i = ParameterTable.Get(0); i < _values.Length;
            i += ParameterTable.Get(1))
        {
            _values[i] = -1;
        }
    }
    #endregion // Control point message parsing methods
}
