/*
 * Reads, writes and records one memory bank on a network node through base-class helpers, with the
 * bank number and every size and offset taken from ValueProvider.ll. UsedMemoryBanks reports the
 * same bank that Start reads and ExecuteTestSequence writes. AppendFeatureRow copies three message
 * bytes into the Lpt feature table.
 */
using System.Collections.Generic;

using ComLayer = CommLayer;
using CommLayerInterface;
using NetLayout = NetworkLayout;
using Utility;

internal class MemoryBankController : NetworkMemoryBase
{
    public MemoryBankController(ComLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() 
        { 
            (ushort)ValueProvider.ll(4)
        };
    }

    protected override void Start(NetLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueProvider.ll(4),
            (byte)ValueProvider.ll(3), (byte)ValueProvider.ll(5), cq, node);
    }

    protected override void ExecuteTestSequence(byte executionState, byte testId, NetLayout.NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank is left locked afterwards.
        base.UnlockMemoryBank((ushort)ValueProvider.ll(4), node);
        // Buffer slots that are not assigned stay zero.
        byte[] prLm = new byte[ValueProvider.ll(1)];
        prLm[ValueProvider.ll(0)] = executionState;
        prLm[ValueProvider.ll(2)] = testId;
        base.WriteMemoryBank((ushort)ValueProvider.ll(4),
            (byte)ValueProvider.ll(3), prLm, node);
        base.LockMemoryBank((ushort)ValueProvider.ll(4), node);
    }

    protected override void AppendFeatureRow(CommunicationMessage message)
    {
        // Row slots that are not filled stay null.
        object[] row = new object[ValueProvider.ll(5)];
        row[ValueProvider.ll(0)] = message.Data[ValueProvider.ll(0)];
        row[ValueProvider.ll(2)] = message.Data[ValueProvider.ll(2)];
        row[ValueProvider.ll(1)] = message.Data[ValueProvider.ll(1)];
        this.FeatureData[Utility.FeatureSet.Lpt.Values].Rows.Add(row);
    }
}
