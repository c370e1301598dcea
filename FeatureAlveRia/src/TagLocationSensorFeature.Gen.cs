using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CommLayer;

using CommLayerInterface;

using DeviceLayerInterface;

using FeatureGenerics;

using NetworkLayout;

internal class BankWordAccessor : BankAccessBase
{
    public BankWordAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort) ConstantTable.le(4)
        };
    }

    /// <summary>
    /// Reads the value
    /// </summary>
    /// <param name="node">A NetworkNode that contains the Tag to be read</param>
    protected override    void Get(
        NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)(ConstantTable.le(4)),
            (byte)(ConstantTable.le(3)),
            (byte)(ConstantTable.le(2)),
            new Action<CommunicationMessage>(_HandleGet_callback),
            node);
    }

    /// <summary>
    /// Sets the value
    /// </summary>
    /// <param name="value">The value to be written</param>
    /// <param name="node">A NetworkNode that contains the Tag to which the value is to be written</param>
    protected override    void WriteWordToBank(
        Int32 value,
        NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below zero or above 65535, so
        // nothing is unlocked or written for such input.
        byte[] writeData = BitConverter.GetBytes(Convert.ToUInt16(value));
        // The tag takes the word high byte first, so little-endian hosts swap the two bytes.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(writeData);

        UnlockMemoryBank((ushort)(ConstantTable.le(4)), node);
        WriteMemoryBank((ushort)(ConstantTable.le(4)), (byte)ConstantTable.le(3), writeData, node);
        // The bank is locked again right after the write, so it does not stay open.
        LockMemoryBank((ushort)(ConstantTable.le(4)), node);
    }

    /// <summary>
    /// Callback for the Get action
    /// </summary>
    /// <param name="message">The answer of the Tag that contains the value</param>
    protected override    void HandleReadResponse(
        CommunicationMessage message)
    {
        // The response payload is reversed in place, so message.Data itself ends up reversed and
        // any later reader of the message sees the swapped order.
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        // The reversal moves the tag's big-endian word toward the end of the array, so the start
        // index must point at those two bytes, not at the front.
        int val = BitConverter.ToUInt16(data, ConstantTable.le(1));

        _HandleGet_callback(val);
    }
}
