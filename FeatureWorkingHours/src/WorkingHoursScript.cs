using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Base for the versioned writers. It keeps one table, keyed by the feature value name, holding at
/// most the last value read.
/// </summary>
internal abstract class WorkingHoursScript : FeatureScript
{
  #region Protected Fields

  // Banks, addresses, length and command of the writers. No file gives them here; the other versions
  // of these scripts (FeatureWorkingHours.2.cs) take them from the undecoded ConstantPool table, the
  // hours bank and its address and length as entries 5, 6 and 4, the minutes bank as 9 and the
  // command as 11 and 12.
  protected static readonly ushort User = (ushort)ConstantPool.lb(5);
  protected static readonly ushort Reserved = (ushort)ConstantPool.lb(9);
  protected static readonly byte MemoryWorkingHoursStart = (byte)ConstantPool.lb(6);
  protected static readonly byte DataLenWorkingHours = (byte)ConstantPool.lb(4);
  protected static readonly ushort CmdIdChangeWorkingHours = (ushort)ConstantPool.lb(11);
  protected static readonly byte CmdOptParamIdChangeWorkingHours = (byte)ConstantPool.lb(12);

  #endregion

  #region Constructor

  protected WorkingHoursScript(ICommunicationManager commManager)
    : base(commManager)
  {
    // The table and its single int column share the feature value name, and the handler later
    // reads the row by that column name.
    var featureDataTableWorkingHours = new DataTable(FeatureSet.WorkingHours.Value);
    featureDataTableWorkingHours.Columns.Add(FeatureSet.WorkingHours.Value, typeof(int));
    FeatureData.Add(FeatureSet.WorkingHours.Value, featureDataTableWorkingHours);
  }

  #endregion

  #region Public Functions

  /// <summary>
  /// The table is cleared before the read is queued, so a consumer never sees the previous value
  /// mixed with the new one.
  /// </summary>
  public void RefreshWorkingHours(NetworkNode node)
  {
    FeatureData[FeatureSet.WorkingHours.Value].Clear();
    QueueAction(() => HandleGetWorkingHours(node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Read, node);
  }

  #endregion

  #region Public Abstract Functions

  public abstract void ApplyWorkingHours(int workingHours, NetworkNode node);

  #endregion

  #region Protected Functions

  protected void AddWorkingHoursRow(int workingHours)
  {
    FeatureData[FeatureSet.WorkingHours.Value].Rows.Add(workingHours);
  }

  #endregion

  #region Protected Abstract Functions

  protected abstract void HandleGetWorkingHours(NetworkNode node);

  protected abstract void WriteNodeValue(int workingHours, NetworkNode node);

  protected abstract void HandleMessage(CommunicationMessage message);

  #endregion
}
