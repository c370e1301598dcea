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
