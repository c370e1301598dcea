/*
 * Extends the brown-out feature with an ignore-toggle-limits flag, reusing its feature and
 * controls banks and adding a second boolean table alongside the inherited one. Reads pull one
 * byte from the feature bank and convert it to a row; writes send the flag as a one-byte command
 * entry.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;

internal class IgnoreToggleLimitsFeature : BrownOutLevelFeature
{
  protected const byte TOUCH_AND_DIM_IGNORE_TOGGLE_LIMITS_CMD = 120;
  protected const byte IGNORE_TOGGLE_LIMITS_LEVEL_ADDR = 5;

  public IgnoreToggleLimitsFeature(ICommunicationManager commManager) :
    base(commManager)
  {
    // The base constructor has already added the brown-out table, so this instance ends up holding
    // both keys.
    DataTable dataTable = new DataTable(FeatureSet.TouchAndDim.
      IgnoreToggleLimits);
    dataTable.Columns.Add(FeatureSet.TouchAndDim.IgnoreToggleLimits, typeof
      (bool));
    FeatureData.Add(FeatureSet.TouchAndDim.IgnoreToggleLimits, dataTable);
  }

  internal void RequestIgnoreToggleLimits(NetworkNode node)
  {
    // Reads immediately without clearing the table; QueueIgnoreToggleLimitsRead adds the clear and
    // the queueing.
    base.ReadMemoryBank(FEATURE_MB, IGNORE_TOGGLE_LIMITS_LEVEL_ADDR, 1,
      OnIgnoreToggleLimitsMessage, node);
  }

  internal void QueueIgnoreToggleLimitsRead(NetworkNode node)
  {
    FeatureData[FeatureSet.TouchAndDim.IgnoreToggleLimits].Clear();
    QueueAction(() =>
      RequestIgnoreToggleLimits(node), FeatureSet.TouchAndDim.
      IgnoreToggleLimits, ReadWriteStatus.Read, node);
  }

  internal void QueueIgnoreToggleLimitsWrite(bool ignoreToggleLimits, NetworkNode
    node)
  {
    FeatureData[FeatureSet.TouchAndDim.IgnoreToggleLimits].Clear();
    QueueAction(() =>
      WriteIgnoreToggleLimits(ignoreToggleLimits, node), FeatureSet.
      TouchAndDim.IgnoreToggleLimits, ReadWriteStatus.Write,
      node);
  }

  protected virtual void WriteIgnoreToggleLimits(bool ignoreToggleLimits,
    NetworkNode node)
  {
    byte[] data = new byte[1];
    // Convert.ToByte maps true to 1 and false to 0; a bool needs no range check.
    data[0] = Convert.ToByte(ignoreToggleLimits);
    base.WriteCommandEntry(CONTROLS_CMD_MB, TOUCH_AND_DIM_IGNORE_TOGGLE_LIMITS_CMD,
      data, node, true);
  }

  protected void OnIgnoreToggleLimitsMessage(CommunicationMessage message)
  {
    // Convert.ToBoolean treats any nonzero byte as true, so a stored 2 reads back as true.
    AddIgnoreToggleLimitsRow(Convert.ToBoolean(message.Data[0]));
  }

  protected void AddIgnoreToggleLimitsRow(bool ignoreToggleLimits)
  {
    FeatureData[FeatureSet.TouchAndDim.IgnoreToggleLimits].Rows.Add(ignoreToggleLimits);
  }
}
