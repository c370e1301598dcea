/*
 * Runs a test on a network node through a single memory bank. It writes an execution state and
 * test id into that bank between an unlock and a lock, and copies three bytes of a reply message
 * into a new Lpt feature row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class MemoryBankTester : MemoryBankAccessBase
{
    public MemoryBankTester(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.ll(4) };
    }
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.ll(4), (byte)ConstantTable.ll(3), (byte)ConstantTable.ll(5), cq, node);
    }
    protected override void RunTestOnNode(byte executionState, byte testId, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.ll(4), node);
        // The buffer size and both indices come from ConstantTable, so an index at or past the
        // size throws.
        byte[] data = new byte[ConstantTable.ll(1)];
        data[ConstantTable.ll(0)] = executionState;
        data[ConstantTable.ll(2)] = testId;
        base.WriteMemoryBank((ushort)ConstantTable.ll(4), (byte)ConstantTable.ll(3), data, node);
        base.LockMemoryBank((ushort)ConstantTable.ll(4), node);
    }
    protected override void AddLptRow(CommunicationMessage message)
    {
        var rows = FeatureData[FeatureSet.Lpt.Values].Rows;
        // Any slot not copied from the message stays null.
        object[] row = new object[ConstantTable.ll(5)];
        row[ConstantTable.ll(0)] = message.Data[ConstantTable.ll(0)];
        row[ConstantTable.ll(2)] = message.Data[ConstantTable.ll(2)];
        row[ConstantTable.ll(1)] = message.Data[ConstantTable.ll(1)];
        rows.Add(row);
    }
}
