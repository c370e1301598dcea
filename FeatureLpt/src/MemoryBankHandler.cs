/*
 * Serves the Lpt feature's single memory bank through the base protocol. It reports that bank as
 * the only one used and reads it for a node. It also writes a test's execution state and id into
 * the bank between an unlock and a lock, and copies each received message into a row of the Lpt
 * values table.
 */
using System ;
using System.Data ;
using System.Collections.Generic ;
using NetworkLayout ;
using CommLayer ;
using CommLayerInterface ;
using Utility ;
using FeatureGenerics ;

internal class MemoryBankHandler : MemoryBankProtocol
{
    public MemoryBankHandler(ICommunicationManager commManager) : base (commManager)
    {
    }

    #region Used Memory Banks
    /// <summary>
    /// The bank listed here is the same one read and written below, so all of them must stay in
    /// step.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() {
                                   (UInt16) Codes.ll(4)
                                  };
    }
    #endregion

    #region Read Data
    protected override void OnReadData(NetworkNode node)
    {
        ReadMemoryBank((UInt16) Codes.ll(4), (byte) Codes.ll(3), (byte) Codes.ll(5), cq, node);
    }
    #endregion

    #region Update Test Status
    protected override void ExecuteTest(byte executionState, byte testId, NetworkNode node)
    {
        // Unlocking first and locking after the write leaves the bank locked except while the data
        // goes in.
        UnlockMemoryBank((UInt16) Codes.ll(4), node);

        // Only the state and test id are set in this buffer; any other bytes stay zero.
        byte[] data = new byte[Codes.ll(1)];
        data[Codes.ll(0)] = executionState;
        data[Codes.ll(2)] = testId;
        WriteMemoryBank((UInt16) Codes.ll(4), (byte) Codes.ll(3), data, node);

        LockMemoryBank((UInt16) Codes.ll(4), node);
    }
    #endregion

    #region Append Feature Row
    protected override void AppendFeatureRow(CommunicationMessage message)
    {
        DataRowCollection dataRows = FeatureData[FeatureSet.Lpt.Values].Rows;

        // Three cells are copied from the message; any others in the array stay null when the row
        // is added.
        object[] row = new object[Codes.ll(5)];
        row[Codes.ll(0)] = message.Data[Codes.ll(0)];
        row[Codes.ll(2)] = message.Data[Codes.ll(2)];
        row[Codes.ll(1)] = message.Data[Codes.ll(1)];

        dataRows.Add(row);
    }
    #endregion
}
