using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Implementation of GetResetModulesValuesAll command.
/// </summary>
internal class MemoryBankAccess : MemoryBankBase
{
    /// <summary>
    /// Constructor of the class.
    /// </summary>
    /// <param name="commManager">Communication manager instance.</param>
    public MemoryBankAccess(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Gets the list of memory banks used by the command.
    /// </summary>
    /// <returns>The list of memory banks used by the command.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // The bank id must match the one used in InitiateTransfer and ApplyWrite, or the base
        // class tracks a different bank than the one accessed.
        return new List<ushort>() { (ushort)ConstantTable.kw(12) };
    }

    /// <summary>
    /// Initiate transfer of data from client.
    /// </summary>
    /// <param name="node">Node to be communicated with.</param>
    protected override void InitiateTransfer(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.kw(12), (byte)ConstantTable.kw(10),
                       (byte)ConstantTable.kw(2), TransferFirstMessageHandler, node);
    }

    /// <summary>
    /// Handle a received message of the transfer.
    /// </summary>
    /// <param name="message">Received message.</param>
    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Four bytes of the message are combined into one unsigned module address; the byte
        // positions and shift widths come from ConstantTable.
        var id = (uint)message.Data[ConstantTable.kw(3)] << ConstantTable.kw(4)
               | (uint)message.Data[ConstantTable.kw(6)] << ConstantTable.kw(7)
               | (uint)message.Data[ConstantTable.kw(8)] << ConstantTable.kw(9)
               | message.Data[ConstantTable.kw(10)];

        // Any nonzero byte at this position reads as true.
        var previousSent = Convert.ToBoolean(message.Data[ConstantTable.kw(11)]);

        // Only the address and previous-sent columns are filled; the other cells stay null, so the
        // row length must match the table's column count.
        var row = new object[ConstantTable.kw(6)];
        row[ConstantTable.kw(0)] = id;
        row[ConstantTable.kw(3)] = previousSent;
        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(row);
    }

    /// <summary>
    /// Initiate transfer of data into client.
    /// </summary>
    /// <param name="values">Data to be transfered.</param>
    /// <param name="node">Node to be communicated with.</param>
    protected override void ApplyWrite(byte[] values, NetworkNode node)
    {
        // The bank is unlocked before writing and locked again afterwards, so the order of these
        // three calls must be kept.
        UnlockMemoryBank((ushort)ConstantTable.kw(12), node);
        WriteMemoryBank((ushort)ConstantTable.kw(12), (byte)ConstantTable.kw(10), values, node);
        LockMemoryBank((ushort)ConstantTable.kw(12), node);
    }
}
