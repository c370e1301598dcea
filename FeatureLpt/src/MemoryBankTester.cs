/*
 * Runs a test against the HealthReport memory bank: it unlocks the bank, writes the execution
 * state and test id at L3, then locks it. When a lock message is handled, it reads the
 * HealthStatus location and stores the reply as a row in the Lpt values table.
 */
using System.Collections.Generic;

internal class MemoryBankTester : MemoryBankCommand
{
    #region 
    public MemoryBankTester(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    #endregion public methods

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)eMemoryBank.HealthReport };
    }

    protected override void HandleLockMemoryBankMessage(NetworkLayout.NetworkNode node)
    {
        // StoreLptRow is passed as the callback that receives the read result.
        ReadMemoryBank((ushort)eMemoryBank.HealthReport, (byte)eMemoryBankLocation.L3, (byte)eMainHealthReportLocations.HealthStatus, StoreLptRow, node);
    }

    protected override void RunTestSequence(byte executionState, byte testId, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)eMemoryBank.HealthReport, node);
        // Byte order is execution state first, then test id.
        WriteMemoryBank((ushort)eMemoryBank.HealthReport, (byte)eMemoryBankLocation.L3, new byte[] { executionState, testId }, node);
        LockMemoryBank((ushort)eMemoryBank.HealthReport, node);
    }

    protected override void StoreLptRow(CommLayerInterface.CommunicationMessage message)
    {
        // Each message needs at least three data bytes, which become one three-column row.
        FeatureData[Utility.FeatureSet.Lpt.Values].Rows.Add(message.Data[0], message.Data[1], message.Data[2]);
    }
}
