/*
 * Reads and writes a device's parameters as registers of one memory bank, keeping them in an int
 * array with one slot per ComBoxParameters name. A read clears the array, then issues one
 * ReadMemoryBank request per register with OnReadResponse as callback. HandleReadResponse stores
 * each reply in its slot and, on the reply for the last-requested register, passes the whole array
 * to Feedback. A write packs the multi-byte parameters, unlocks the bank, writes every register in
 * the same address order and relocks the bank in a finally block. The register-to-slot mapping
 * must stay identical between the write path and the read-response path.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Device that keeps all of its parameters in a single memory bank.
/// </summary>
internal class ComBoxDevice : MemoryBankDevice
{
    #region PUBLIC SCOPE
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager"></param>
    public ComBoxDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        // One slot per name of the ComBoxParameters enum, so adding an enum member grows the
        // array; slots are then addressed by ConstantTable indices, not by enum value.
        this._values = new int[Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    #region Comm routines
    /// <summary>
    /// Validate that all communication is leaving/taking place via the right memory banks
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // ReadValuesFromBanks and WriteValuesToBanks use the same bank expression, so a change
        // here must be made there too.
        return new List<ushort> { (ushort)ConstantTable.Get(11) };
    }
    #endregion
    #endregion

    #region PROTECTED SCOPE
    /// <summary>
    /// Reads every register of the bank; the order determines when the feedback is given.
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadValuesFromBanks(NetworkNode node)
    {
        // Clearing to -1 first means any slot still holding -1 has not yet received its register
        // reply.
        ResetValues();
        ushort bank = (ushort)ConstantTable.Get(11);
        // Requests go out in address order. The register at ConstantTable.Get(29) is requested
        // last, and only its reply triggers Feedback, so reading it last relies on its reply being
        // handled after the others.
        ReadMemoryBank(bank, (byte)ConstantTable.Get(20), (byte)ConstantTable.Get(1), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(21), (byte)ConstantTable.Get(1), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(22), (byte)ConstantTable.Get(1), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(23), (byte)ConstantTable.Get(1), OnReadResponse, node);
        // This register and the final one are read with longer lengths, and HandleReadResponse
        // combines their replies from several bytes.
        ReadMemoryBank(bank, (byte)ConstantTable.Get(24), (byte)ConstantTable.Get(4), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(25), (byte)ConstantTable.Get(1), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(26), (byte)ConstantTable.Get(1), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(27), (byte)ConstantTable.Get(1), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(28), (byte)ConstantTable.Get(1), OnReadResponse, node);
        ReadMemoryBank(bank, (byte)ConstantTable.Get(29), (byte)ConstantTable.Get(3), OnReadResponse, node);
    }

    /// <summary>
    /// This method will write the parameters to the device. The bank is unlocked before and locked after writing.
    /// </summary>
    /// <param name="values"></param>
    /// <param name="node"></param>
    protected override void WriteValuesToBanks(int[] values, NetworkNode node)
    {
        // Buffers for the two multi-byte registers, with lengths equal to those requested for the
        // same addresses in ReadValuesFromBanks.
        byte[] threeByteData = new byte[ConstantTable.Get(4)];
        byte[] twoByteData = new byte[ConstantTable.Get(3)];

        // The value is split with the most-shifted part in the first byte and the unshifted low
        // byte last, which is the inverse of how HandleReadResponse combines it.
        int threeByteValue = values[ConstantTable.Get(3)];
        threeByteData[ConstantTable.Get(0)] = (byte)(threeByteValue >> ConstantTable.Get(14));
        threeByteData[ConstantTable.Get(1)] = (byte)(threeByteValue >> ConstantTable.Get(9));
        threeByteData[ConstantTable.Get(3)] = (byte)threeByteValue;

        // The last register is split the same way: the shifted high part first, then the low byte.
        int twoByteValue = values[ConstantTable.Get(5)];
        twoByteData[ConstantTable.Get(0)] = (byte)(twoByteValue >> ConstantTable.Get(9));
        twoByteData[ConstantTable.Get(1)] = (byte)twoByteValue;

        ushort bank = (ushort)ConstantTable.Get(11);
        // The bank is unlocked before any write, and the try/finally relocks it even if a write
        // throws.
        UnlockMemoryBank(bank, node);
        try
        {
        // Writes follow the read address order, and each address takes the values slot that
        // HandleReadResponse fills from that address.
        WriteSingleByte(bank, (byte)ConstantTable.Get(20), values[ConstantTable.Get(1)], node);
        WriteSingleByte(bank, (byte)ConstantTable.Get(21), values[ConstantTable.Get(10)], node);
        WriteSingleByte(bank, (byte)ConstantTable.Get(22), values[ConstantTable.Get(9)], node);
        WriteSingleByte(bank, (byte)ConstantTable.Get(23), values[ConstantTable.Get(8)], node);
        WriteMemoryBank(bank, (byte)ConstantTable.Get(24), threeByteData, node);
        WriteSingleByte(bank, (byte)ConstantTable.Get(25), values[ConstantTable.Get(0)], node);
        WriteSingleByte(bank, (byte)ConstantTable.Get(26), values[ConstantTable.Get(6)], node);
        WriteSingleByte(bank, (byte)ConstantTable.Get(27), values[ConstantTable.Get(7)], node);
        WriteSingleByte(bank, (byte)ConstantTable.Get(28), values[ConstantTable.Get(4)], node);
        WriteMemoryBank(bank, (byte)ConstantTable.Get(29), twoByteData, node);
        }
        finally
        {
            // Runs whether or not the writes succeeded, so an exception does not leave the bank
            // unlocked.
            LockMemoryBank(bank, node);
        }
    }

    /// <summary>
    /// Stores a read response in the values; the last register of the bank triggers the feedback.
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // Dispatches on the reply's register address. An address matching no branch is ignored and
        // leaves the values unchanged.
        byte address = message.Addr;
        if (address == ConstantTable.Get(20))
        {
            this._values[ConstantTable.Get(1)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(21))
        {
            this._values[ConstantTable.Get(10)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(22))
        {
            this._values[ConstantTable.Get(9)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(23))
        {
            this._values[ConstantTable.Get(8)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(24))
        {
            // Rebuilds the value by shifting the first data byte highest and OR-ing in the lower
            // bytes, mirroring the split in WriteValuesToBanks.
            this._values[ConstantTable.Get(3)] = (message.Data[ConstantTable.Get(0)] << ConstantTable.Get(14))
                | (message.Data[ConstantTable.Get(1)] << ConstantTable.Get(9))
                | message.Data[ConstantTable.Get(3)];
        }
        else if (address == ConstantTable.Get(25))
        {
            this._values[ConstantTable.Get(0)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(26))
        {
            this._values[ConstantTable.Get(6)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(27))
        {
            this._values[ConstantTable.Get(7)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(28))
        {
            this._values[ConstantTable.Get(4)] = message.Data[ConstantTable.Get(0)];
        }
        else if (address == ConstantTable.Get(29))
        {
            // The reply for the last-requested register both fills its slot and ends the read
            // cycle.
            this._values[ConstantTable.Get(5)] = (message.Data[ConstantTable.Get(0)] << ConstantTable.Get(9))
                | message.Data[ConstantTable.Get(1)];
            // Feedback receives the shared array itself, so slots whose replies never arrived
            // still hold -1.
            this.Feedback(this._values);
        }
    }
    #endregion

    #region PRIVATE SCOPE
    #region Feedback helper methods
    private void ResetValues()
    {
        // Marks every slot as not yet received.
        for (int i = ConstantTable.Get(0); i < this._values.Length; i += ConstantTable.Get(1))
        {
            this._values[i] = -1;
        }
    }
    #endregion Feedback helper methods

    /// <summary>
    /// Wraps a single parameter value in its own byte array and writes it at the given address.
    /// </summary>
    private void WriteSingleByte(ushort bank, byte address, int value, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.Get(1)];
        // Convert.ToByte throws OverflowException outside 0 to 255, so a slot still at -1 or an
        // out-of-range value aborts the write sequence; the finally in WriteValuesToBanks still
        // relocks the bank.
        data[ConstantTable.Get(0)] = Convert.ToByte(value);
        WriteMemoryBank(bank, address, data, node);
    }
    #endregion
}
