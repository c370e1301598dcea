/*
 * Runs a production test on the LPT memory bank of a network node. It reports that bank as the
 * only one used, reads its execute-command setting, and starts a test by unlocking, locking and
 * then writing an execution state and test id. It stores the returned command, test id and
 * measurement bytes as a row of the LPT feature table.
 */
using System;
using System.Collections.Generic;

using CommLayer;

using Utility;
using Utility.FeatureProcessing.ProductionTest;

using CommLayerInterface;
using NetworkLayout;
using System.Data;

class LptMemoryBankTest : MemoryBankTestBase
{
    #region Constructor(s)
    public LptMemoryBankTest(CommLayer.ICommunicationManager commManager)
    : base(commManager)
    {
    }
    #endregion

    #region Public methods
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {
            (ushort) eMemoryBanks._MB_LPT
        };
    }

    #endregion

    #region Protected methods
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)eMemoryBanks._MB_LPT, (byte)eFeatureSettings._LPT_EXECUTE_COMMAND, (byte)eExecutionState.idle, new Action<CommunicationMessage>(cq), node);
    }

    protected override void ExecuteTestSequence(byte executionState, byte testId, NetworkNode node)
    {
        UnlockMemoryBank((ushort)eMemoryBanks._MB_LPT, node);
        LockMemoryBank((ushort)eMemoryBanks._MB_LPT, node);
        // The array is sized by _LPT_EXECUTE_COMMAND_LEN but filled with two bytes, and C#
        // requires these to match, so that length must stay 2.
        WriteMemoryBank((ushort)eMemoryBanks._MB_LPT, (byte)eFeatureSettings._LPT_EXECUTE_COMMAND, new byte[(int)eFeatureSettings._LPT_EXECUTE_COMMAND_LEN] { executionState, testId }, node);
    }

    protected override void StoreLptFeatureRow(CommunicationMessage message)
    {
        DataRowCollection table = FeatureData[FeatureSet.Lpt.Values].Rows;
        // Values go in the order command, test id, measurement, which must match the column order
        // of the LPT table.
        table.Add( new object[] { message.Data[(int)eFeatureSettings._LPT_READ_COMMAND_RET],
                                        message.Data[(int)eFeatureSettings._LPT_READ_TEST_ID_RET], message.Data[(int)eFeatureSettings._LPT_READ_MEASUREMENT_RET]} );
    }
    #endregion 
}
