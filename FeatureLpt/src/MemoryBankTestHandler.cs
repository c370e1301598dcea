using System.Collections.Generic;
using System.Linq;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using System.Data;
using CommLayerInterface;

internal class MemoryBankTestHandler : Test
{
    /// <summary>
    /// Reads and writes the memory bank used by the feature test.
    /// </summary>
    /// <param name="commManager">comm manager object for transmitting and receiving messages.</param>
    public MemoryBankTestHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #region Public Methods
    /// <summary>
    /// Used memorybanks for reading the feature data
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // This bank number must match the one passed in Phase01 and RunMemoryBankTest, or the bank
        // is not reported as used by this test.
        return new List<ushort> { (ushort)ConstantProvider.ll(4) };
    }

    /// <summary>
    /// Reads the memory bank to get the data stored by the ECU.
    /// </summary>
    /// <param name="node">Node under test</param>
    protected override void Phase01(NetworkNode node)
    {
        // SaveLptResult runs as the receive callback, so the result row is added only when a reply
        // arrives.
        ReadMemoryBank((ushort)ConstantProvider.ll(4), (byte)ConstantProvider.ll(3), (byte)ConstantProvider.ll(5), SaveLptResult, node);
    }

    /// <summary>
    /// Writes the execution state and test ID into the memory bank.
    /// </summary>
    /// <param name="executionState">Execution status.</param>
    /// <param name="testId">Current test ID.</param>
    /// <param name="node">Node under test</param>
    protected override void RunMemoryBankTest(byte executionState, byte testId, NetworkNode node)
    {
        //UnlockMemoryBank
        UnlockMemoryBank((ushort)ConstantProvider.ll(4), node);

        //WriteMemoryBank
        byte[] data = new byte[ConstantProvider.ll(1)];
        // Both index constants must be below the length ConstantProvider.ll(1), or this throws
        // IndexOutOfRangeException.
        data[ConstantProvider.ll(0)] = executionState;
        data[ConstantProvider.ll(2)] = testId;
        WriteMemoryBank((ushort)ConstantProvider.ll(4), (byte)ConstantProvider.ll(3), data, node);

        //Lock the memorybank again
        LockMemoryBank((ushort)ConstantProvider.ll(4), node);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Callback function from Receive Event
    /// </summary>
    protected override void SaveLptResult(CommunicationMessage message)
    {
        // The reply must hold at least three indexed bytes, or reading message.Data throws. Row
        // slots that are not assigned stay null in the added row.
        DataRowCollection dataRowCollection = FeatureData[FeatureSet.Lpt.Values].Rows;
        object[] row = new object[ConstantProvider.ll(5)];
        row[ConstantProvider.ll(0)] = message.Data[ConstantProvider.ll(0)];
        row[ConstantProvider.ll(2)] = message.Data[ConstantProvider.ll(2)];
        row[ConstantProvider.ll(1)] = message.Data[ConstantProvider.ll(1)];
        dataRowCollection.Add(row);
    }

    #endregion
}
