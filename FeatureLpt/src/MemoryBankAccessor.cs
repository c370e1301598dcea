using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

internal class MemoryBankAccessor : MemoryBankDevice
{
    /// <summary>
    /// creates a new instance of LPT feature
    /// </summary>
    public MemoryBankAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Gets the list of memory banks used for feature execution
    /// </summary>
    /// <returns>List of memoryBanks used</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // Only Lpt_ctrl is read or written here.
        return new List<ushort>() { (ushort)MemoryBank.Lpt_ctrl };
    }
    /// <summary>
    /// Reads the executionState of node
    /// </summary>
    protected override void ReadExecStateHandler(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.Lpt_ctrl, (byte)MemoryBank.Lpt_use_status, (byte)ExecutionStateOffset.ExecutionState, LptExecutionStateReceived, node);
    }
    /// <summary>
    /// Starts LPT Execution with the given executionState and testId
    /// </summary>
    protected override void WriteTestState(Byte executionState, Byte testId, NetworkNode node)
    {
        // Unlock must come before the write, and the bank is locked again afterwards.
        UnlockMemoryBank((ushort)(MemoryBank.Lpt_ctrl), node);
        // Writes executionState then testId into two consecutive bytes starting at the
        // Lpt_use_status offset.
        WriteMemoryBank((ushort)MemoryBank.Lpt_ctrl, (byte)MemoryBank.Lpt_use_status, new byte[] { executionState, testId }, node);
        LockMemoryBank((ushort)(MemoryBank.Lpt_ctrl), node);
    }

    /// <summary>
    /// Adds the received execution result to the result table
    /// </summary>
    protected override void AppendLptRow(CommunicationMessage message)
    {
        var lptTable = FeatureData[FeatureSet.Lpt.Values].Rows;

        // The first three data bytes fill the row in column order. A message with fewer than three
        // bytes throws.
        lptTable.Add(new object[] { message.Data[0], message.Data[1], message.Data[2] });
    }
}
