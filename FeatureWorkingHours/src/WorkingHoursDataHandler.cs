/*
 * Moves the integer working-hours value between the view model, a file and the device.
 * GetFeatureData packs it into a one-column, one-row DataTable keyed by
 * FeatureSet.WorkingHours.Value, and SetFeatureData unpacks it into a clone of the model. Device
 * reads and writes go through ExecuteReadWriteFunction to the script. HandleFeatureDataReceived
 * copies the script's received row into TempModel.
 */
using System;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureWorkingHours;
using Utility;

internal class WorkingHoursDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
  #region Constructor

  public WorkingHoursDataHandler(WorkingHoursViewModel model)
    : base(model, FeatureSet.WorkingHours)
  {
  }

  #endregion

  private WorkingHoursViewModelData WorkingHoursViewModelModel
  {
    get { return (WorkingHoursViewModelData)Model; }
  }

  /// <summary>
  /// TempModel holds the device-side copy that HandleFeatureDataReceived fills.
  /// </summary>
  private WorkingHoursViewModelData WorkingHoursViewModelDeviceModel
  {
    get { return (WorkingHoursViewModelData)TempModel; }
  }

  #region IFileDataHandler Members

  public bool IsDataValidForSaving()
  {
    return Model.IsValid;
  }

  public FeatureData GetFeatureData(bool allowSaving)
  {
    var retValue = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
    var viewModel = (WorkingHoursViewModel)Model;

    if (!viewModel.IsValid)
    {
      var message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
      string details = null;
      InvokeErrorMessage(message, details);

      // An invalid model yields a FeatureData with no item data after the error is reported.
      return retValue;
    }

    var dataTable = new DataTable();
    dataTable.Columns.Add(FeatureSet.WorkingHours.Value, typeof(int));
    dataTable.Rows.Add(viewModel.WorkingHours.Value);

    var featureItemData = new FeatureItemData();
    featureItemData.ItemName = FeatureSet.WorkingHours.Value;
    featureItemData.FeatureData = dataTable;
    retValue.ItemData.Add(featureItemData.ItemName, featureItemData);

    return retValue;
  }

  public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
  {
    if (!data.ItemData.ContainsKey(FeatureSet.WorkingHours.Value))
    {
      var message = "File does not contain information for" + FeatureId;
      string details = null;
      InvokeErrorMessage(message, details);
      return null;
    }

    // Loading works on a clone, so Model stays unchanged and the caller gets the loaded values;
    // allowLoadingEnabled and allowLoadingConfiguration are not consulted.
    var clone = (WorkingHoursViewModelData)Model.Clone();

    var dataTable = data.ItemData[FeatureSet.WorkingHours.Value].FeatureData;
    // Only the first row is read; an empty table or a non-int cell throws here.
    clone.WorkingHours.Value = (Int32)dataTable.Rows[0][FeatureSet.WorkingHours.Value];

    clone.Validate();

    return clone;
  }

  #endregion

  #region Overrides

  public override void ReadConfiguration()
  {
    ExecuteReadWriteFunction(HandleReadConfiguration, FeatureSet.WorkingHours.Value);
  }

  public override void WriteConfiguration()
  {
    var script = (WorkingHoursScript)Script;
    // The lambda reads WorkingHours.Value when ExecuteReadWriteFunction runs it, not when the
    // closure is built; Script must be a WorkingHoursScript or the cast throws.
    ExecuteReadWriteFunction(() => script.ApplyWorkingHours(WorkingHoursViewModelModel.WorkingHours.Value, WriteNode), FeatureSet.WorkingHours.Value);
  }

  public override void HandleFeatureDataReceived(string featureName)
  {
    // Notifications for other feature names are ignored.
    if (featureName == FeatureSet.WorkingHours.Value)
    {
      var dataTable = Script.GetData(featureName);
      WorkingHoursViewModelDeviceModel.WorkingHours.Value = dataTable.Rows[0].Field<Int32>(FeatureSet.WorkingHours.Value);
    }
  }

  #endregion

  #region Private Functions

  /// <summary>
  /// RefreshWorkingHours clears the script's table before queueing the read, so old rows do not mix
  /// with new data.
  /// </summary>
  private void HandleReadConfiguration()
  {
    ((WorkingHoursScript)Script).RefreshWorkingHours(ReadNode);
  }

  #endregion
}
