using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Handles the single memory bank used by the Lpt feature: reads it to start a run and writes the
/// run state into it to stop one.
/// </summary>
internal class LptMemoryBankHandler : MemoryBankAccessBase
{
  #region Constructor(s)
  public LptMemoryBankHandler(ICommunicationManager commManager) : base(commManager)
  { }

  #endregion

  #region Public Methods
  public override List<UInt16> UsedMemoryBanks()
  {
    return new List<UInt16>() { (UInt16)ValueLookup.ll(4) };
  }

  #endregion

  #region Protected Methods
  protected override void InitiateExecution(NetworkNode node)
  {
    ReadMemoryBank((UInt16)ValueLookup.ll(4), (Byte)ValueLookup.ll(3), (Byte)ValueLookup.ll(5), WaitForMemoryBankReadCompletion, node);
  }

  protected override void WriteTestState(Byte executionState, Byte testId, NetworkNode node)
  {
    // The bank is unlocked before the write and locked again afterwards, so the state bytes are
    // written only while it is unlocked.
    UnlockMemoryBank((UInt16)ValueLookup.ll(4), node);

    Byte[] state = new Byte[ValueLookup.ll(1)];
    state[ValueLookup.ll(0)] = executionState;
    state[ValueLookup.ll(2)] = testId;
    WriteMemoryBank((UInt16)ValueLookup.ll(4), (Byte)ValueLookup.ll(3), state, node);

    LockMemoryBank((UInt16)ValueLookup.ll(4), node);
  }

  protected override void AppendLptRow(CommunicationMessage message)
  {
    // Each reply becomes one row of the Lpt values table, with one array slot per column.
    Object[] values = new Object[ValueLookup.ll(5)];
    values[ValueLookup.ll(0)] = message.Data[ValueLookup.ll(0)];
    values[ValueLookup.ll(2)] = message.Data[ValueLookup.ll(2)];
    values[ValueLookup.ll(1)] = message.Data[ValueLookup.ll(1)];
    FeatureData[FeatureSet.Lpt.Values].Rows.Add(values);
  }
  #endregion
}
