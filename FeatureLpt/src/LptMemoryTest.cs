/*
 * Runs a memory-bank test on a network node through the base class, always using the bank number
 * given by Literals.ll(4). A test state is written by unlocking that bank, writing a small byte
 * buffer, then locking it again, and the reply data is copied into the Lpt feature table.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class LptMemoryTest : MemoryBankTestBase
{
    #region Fields

    #endregion
    #region Constuctors
    public LptMemoryTest(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<UInt16>()
        {
            (UInt16)Literals.ll(4)
        };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Reads the same bank that UsedMemoryBanks reports, passing cq and the node on to the base
        // read helper.
        this.ReadMemoryBank((UInt16)Literals.ll(4), (Byte)Literals.ll(3), (Byte)Literals.ll(5), this.cq, node);
    }

    protected override void ExecuteWriteTest(Byte executionState, Byte testId, NetworkNode node)
    {
        // Unlock, write, then lock, so the bank is left locked once the state is stored.
        this.UnlockMemoryBank((UInt16)Literals.ll(4), node);
        // Buffer slots not set below stay zero.
        Byte[] state = new Byte[Literals.ll(1)];
        state[Literals.ll(0)] = executionState;
        state[Literals.ll(2)] = testId;
        this.WriteMemoryBank((UInt16)Literals.ll(4), (Byte)Literals.ll(3), state, node);
        this.LockMemoryBank((UInt16)Literals.ll(4), node);
    }

    protected override void AppendLptRow(CommunicationMessage message)
    {
        DataRowCollection rows = this.FeatureData[FeatureSet.Lpt.Values].Rows;
        // Row entries not copied from the message stay null.
        object[] row = new object[Literals.ll(5)];
        row[Literals.ll(0)] = message.Data[Literals.ll(0)];
        row[Literals.ll(2)] = message.Data[Literals.ll(2)];
        row[Literals.ll(1)] = message.Data[Literals.ll(1)];
        rows.Add(row);
    }
}
