/*
 * Abstract base that owns the brown-out level DataTable and queues reads and writes against it;
 * subclasses supply the device exchange, and their reply handlers fill the table through
 * AddBrownOutRow. Each queue call first empties the table so that only the new result remains.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;

internal abstract class BrownOutLevelFeatureBase : FeatureScript
{
  internal BrownOutLevelFeatureBase(ICommunicationManager commManager) :
    base(commManager)
  {
    // Created in the constructor because the queue methods and AddBrownOutRow index FeatureData by
    // this same key.
    DataTable dataTable = new DataTable(FeatureSet.TouchAndDim.
      BrownOutLevel);
    dataTable.Columns.Add(FeatureSet.TouchAndDim.BrownOutLevel, typeof
      (int));
    FeatureData.Add(FeatureSet.TouchAndDim.BrownOutLevel, dataTable);
  }

  internal void QueueBrownOutRead(NetworkNode node)
  {
    FeatureData[FeatureSet.TouchAndDim.BrownOutLevel].Clear();
    QueueAction(() => ReadBrownOutLevel(node), FeatureSet.TouchAndDim.
      BrownOutLevel, ReadWriteStatus.Read, node);
  }

  protected abstract void ReadBrownOutLevel(NetworkNode node);

  internal void QueueBrownOutWrite(int brownOutLevel, NetworkNode node)
  {
    // The inclusive range check runs before anything is cleared or queued, so 7 or -1 throws and
    // leaves the table's previous rows in place.
    if (brownOutLevel < 0 || brownOutLevel > 6)
    {
      throw new ArgumentException(string.Format(FeatureGenericStrings.
        Script_FeatureValueNotWithinRange, FeatureSet.TouchAndDim.
        BrownOutLevel, "0-6"));  // the checked range; no file holds the NetworkNode.BrownOutLevel names of its ends
    }

    FeatureData[FeatureSet.TouchAndDim.BrownOutLevel].Clear();
    QueueAction(() =>
      WriteBrownOutLevel(brownOutLevel, node), FeatureSet.TouchAndDim.
      BrownOutLevel, ReadWriteStatus.Write, node);
  }

  protected abstract void WriteBrownOutLevel(int brownOutLevel, NetworkNode
    node);

  protected void AddBrownOutRow(int brownOutLevel)
  {
    FeatureData[FeatureSet.TouchAndDim.BrownOutLevel].Rows.Add(brownOutLevel);
  }

}
