/*
 * Adapts the shared memory bank access to the Lpt feature. Execution starts by reading the single
 * bank this handler reports as used and waits for the read to complete. A test state is written
 * into that bank between an unlock and a lock. Three bytes of a received message become a new row
 * of the Lpt values table.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class LptMemoryBankHandler : MemoryBankAccessBase
{
  #region Constructor(s)
  public LptMemoryBankHandler(ICommunicationManager commManager) : base(commManager)
  { }

  #endregion

  #region Public Methods
  public override List<UInt16> UsedMemoryBanks()
  {
    return new List<UInt16>() { (UInt16)ValueTable.ll(4) };
  }

  #endregion

  #region Protected Methods
  protected override void InitiateExecution(NetworkNode node)
  {
    ReadMemoryBank((UInt16)ValueTable.ll(4), (Byte)ValueTable.ll(3), (Byte)ValueTable.ll(5), WaitForMemoryBankReadCompletion, node);
  }

  protected override void WriteTestState(Byte executionState, Byte testId, NetworkNode node)
  {
    // Unlocking comes before the write and locking after it, so the bank ends up locked again.
    UnlockMemoryBank((UInt16)ValueTable.ll(4), node);

    Byte[] state = new Byte[ValueTable.ll(1)];
    state[ValueTable.ll(0)] = executionState;
    state[ValueTable.ll(2)] = testId;
    WriteMemoryBank((UInt16)ValueTable.ll(4), (Byte)ValueTable.ll(3), state, node);

    LockMemoryBank((UInt16)ValueTable.ll(4), node);
  }

  protected override void AppendLptRow(CommunicationMessage message)
  {
    // Only three slots are filled from the message, so any other slots in the row stay null.
    Object[] values = new Object[ValueTable.ll(5)];
    values[ValueTable.ll(0)] = message.Data[ValueTable.ll(0)];
    values[ValueTable.ll(2)] = message.Data[ValueTable.ll(2)];
    values[ValueTable.ll(1)] = message.Data[ValueTable.ll(1)];
    FeatureData[FeatureSet.Lpt.Values].Rows.Add(values);
  }
  #endregion
}
