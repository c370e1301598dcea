/*
 * Converts burn-in settings between a view model, a FeatureData bundle of single-row DataTables,
 * and a device script. SetFeatureData checks that all five items are present and copies their
 * values into a clone of the current model, which it then validates. GetFeatureData reverses that
 * by building one table per value. Writes pass through ExecuteReadWriteFunction, with the enabled
 * flag sent on its own. Reads start with the enabled flag alone, and HandleFeatureDataReceived
 * then requests the other four values only when that flag comes back true.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using System.Linq;
using Utility;

namespace FeatureBurnIn
{
  class BurnInDataHandler : FeatureDataHandlerBase, IFileDataHandler
  {
    #region Constructor


    public BurnInDataHandler(BurnInViewModel viewModel)
      : base(viewModel, FeatureSet.BurnIn)
    {

    }
    #endregion

    #region Private properties

    private BurnInViewModelData CurrentModel => (BurnInViewModelData)Model;
    /// <summary>
    /// HandleFeatureDataReceived puts every value read from the device into this model, not into
    /// CurrentModel.
    /// </summary>
    private BurnInViewModelData TemporaryModel => (BurnInViewModelData)TempModel;

    #endregion


    #region Public methods

    public bool IsDataValidForSaving() => Model.IsValid;

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {

      // If any one of the five items is missing, an error message is raised and null is returned,
      // so callers must handle null.
      if (!IsExpectedFormat(data))
      {
        string errorString = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
        InvokeErrorMessage(errorString);
        return null;
      }

      // The values are filled into a clone, so the live Model stays unchanged if a cast below
      // throws or the returned model is discarded.
      BurnInViewModelData model = (BurnInViewModelData)Model.Clone();

      FeatureItemData enabledItem = data.ItemData[FeatureSet.BurnIn.BurnInEnabled];
      FeatureItemData levelItem = data.ItemData[FeatureSet.BurnIn.BurnInLevel];
      FeatureItemData timeItem = data.ItemData[FeatureSet.BurnIn.BurnInTime];
      FeatureItemData defaultTimeItem = data.ItemData[FeatureSet.BurnIn.DefaultBurnInTime];
      FeatureItemData defaultLevelItem = data.ItemData[FeatureSet.BurnIn.DefaultBurnInLevel];
      //set the value to ViewModel
      model.FeatureEnabled = (bool)enabledItem.FeatureData.Rows[0][FeatureSet.BurnIn.BurnInEnabled];
      // Each value is taken from row 0 of the column named after its item. An empty table throws,
      // and so does a stored value whose type is not exactly int or bool, such as a long.
      model.BurnInLevel.Value = (int)levelItem.FeatureData.Rows[0][FeatureSet.BurnIn.BurnInLevel];
      model.BurnInTime.Value = (int)timeItem.FeatureData.Rows[0][FeatureSet.BurnIn.BurnInTime];

      model.DefaultLevel.Value = (bool)defaultLevelItem.FeatureData.Rows[0][FeatureSet.BurnIn.DefaultBurnInLevel];
      model.DefaultTime.Value = (bool)defaultTimeItem.FeatureData.Rows[0][FeatureSet.BurnIn.DefaultBurnInTime];
      // Validation runs only after all five fields are set, so validity reflects the complete
      // loaded state.
      model.Validate();

      return model;
    }


    public FeatureData GetFeatureData(bool allowSaving)
    {
      FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
      // An invalid model still yields a FeatureData carrying its id, extension and version but no
      // items, rather than null.
      if (!CurrentModel.IsValid)
      {
        string errorString = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
        InvokeErrorMessage(errorString);
        return data;
      }
      // Each table is named after its item, with one column of that same name and one row, which
      // is the shape SetFeatureData reads back.
      DataTable dataTable = new DataTable(FeatureSet.BurnIn.BurnInLevel);
      dataTable.Columns.Add(FeatureSet.BurnIn.BurnInLevel, typeof(int));
      dataTable.Rows.Add(CurrentModel.BurnInLevel.Value);
      DataTable dataTable2 = new DataTable(FeatureSet.BurnIn.BurnInTime);
      dataTable2.Columns.Add(FeatureSet.BurnIn.BurnInTime, typeof(int));
      dataTable2.Rows.Add(CurrentModel.BurnInTime.Value);
      DataTable dataTable3 = new DataTable(FeatureSet.BurnIn.BurnInEnabled);
      dataTable3.Columns.Add(FeatureSet.BurnIn.BurnInEnabled, typeof(bool));
      dataTable3.Rows.Add(CurrentModel.FeatureEnabled);
      DataTable dataTable4 = new DataTable(FeatureSet.BurnIn.DefaultBurnInTime);
      dataTable4.Columns.Add(FeatureSet.BurnIn.DefaultBurnInTime, typeof(bool));
      dataTable4.Rows.Add(CurrentModel.DefaultTime.Value);
      DataTable dataTable5 = new DataTable(FeatureSet.BurnIn.DefaultBurnInLevel);
      dataTable5.Columns.Add(FeatureSet.BurnIn.DefaultBurnInLevel, typeof(bool));
      dataTable5.Rows.Add(CurrentModel.DefaultLevel.Value);

      FeatureItemData value = new FeatureItemData()
      {
        ItemName = FeatureSet.BurnIn.BurnInLevel,
        FeatureData = dataTable
      };
      data.ItemData.Add(value.ItemName, value);

      value = new FeatureItemData()
      {
        ItemName = FeatureSet.BurnIn.BurnInTime,
        FeatureData = dataTable2
      };
      data.ItemData.Add(value.ItemName, value);

      value = new FeatureItemData()
      {
        ItemName = FeatureSet.BurnIn.BurnInEnabled,
        FeatureData = dataTable3
      };
      data.ItemData.Add(value.ItemName, value);


      // dataTable5 holds the default-level flag and dataTable4 the default-time flag. Pairing
      // therefore follows item names, not table numbers.
      value = new FeatureItemData()
      {
        ItemName = FeatureSet.BurnIn.DefaultBurnInLevel,
        FeatureData = dataTable5
      };
      data.ItemData.Add(value.ItemName, value);

      value = new FeatureItemData()
      {
        ItemName = FeatureSet.BurnIn.DefaultBurnInTime,
        FeatureData = dataTable4
      };
      data.ItemData.Add(value.ItemName, value);
      return data;
    }

    #region ExecuteScript

    public override void ReadConfiguration()
    {
      // Only the enabled flag is requested here. The remaining values are requested from
      // HandleFeatureDataReceived once this read arrives.
      ExecuteReadWriteFunction(() =>
      {
        ((BurnInScriptBase)Script).ResetBurnInEnabled(ReadNode);
      }, FeatureSet.BurnIn.BurnInEnabled);
    }

    public override void WriteEnabled()
    {
      ExecuteReadWriteFunction(() =>
      {
        ((BurnInScriptBase)Script).SetBurnInEnabled(CurrentModel.FeatureEnabled, WriteNode);
      }, FeatureSet.BurnIn.BurnInEnabled);
    }

    public override void WriteConfiguration()
    {
      // The default flag and the explicit level are mutually exclusive on write. For example, with
      // DefaultLevel true and BurnInLevel 5, only SetDefaultBurnInLevel(true) is sent and the 5 is
      // not written.
      if (CurrentModel.DefaultLevel.Value)
      {
        ExecuteReadWriteFunction(() =>
        {
          ((BurnInScriptBase)Script).SetDefaultBurnInLevel(CurrentModel.DefaultLevel.Value, WriteNode);
        }, FeatureSet.BurnIn.DefaultBurnInLevel);
      }
      else
      {
        ExecuteReadWriteFunction(() =>
        {
          ((BurnInScriptBase)Script).SetBurnInLevel(CurrentModel.BurnInLevel.Value, WriteNode);
        }, FeatureSet.BurnIn.BurnInLevel);
      }

      // Time follows the same rule: either the default flag or the explicit time is written, never
      // both.
      if (CurrentModel.DefaultTime.Value)
      {
        ExecuteReadWriteFunction(() =>
        {
          ((BurnInScriptBase)Script).SetDefaultBurnInTime(CurrentModel.DefaultTime.Value, WriteNode);
        }, FeatureSet.BurnIn.DefaultBurnInTime);
      }
      else
      {
        ExecuteReadWriteFunction(() =>
        {
          ((BurnInScriptBase)Script).SetBurnInTime(CurrentModel.BurnInTime.Value, WriteNode);
        }, FeatureSet.BurnIn.BurnInTime);
      }
    }

    #endregion

    public override void HandleFeatureDataReceived(string featureName)
    {
      // The returned table is read at row 0 under the column named after the feature. A name that
      // matches none of the five branches is ignored.
      DataTable data = Script.GetData(featureName);
      if (featureName == FeatureSet.BurnIn.BurnInEnabled)
      {
        TemporaryModel.FeatureEnabled = (bool)data.Rows[0][FeatureSet.BurnIn.BurnInEnabled];
        // Level, time and both default flags are only requested when the feature is enabled. When
        // it is disabled, the temporary model keeps whatever values it held before.
        if (TemporaryModel.FeatureEnabled)
        {
          RefreshViewModel();
        }
      }
      else if (featureName == FeatureSet.BurnIn.BurnInLevel)
      {
        TemporaryModel.BurnInLevel.Value = (int)data.Rows[0][FeatureSet.BurnIn.BurnInLevel];
      }
      else if (featureName == FeatureSet.BurnIn.BurnInTime)
      {
        TemporaryModel.BurnInTime.Value = (int)data.Rows[0][FeatureSet.BurnIn.BurnInTime];
      }
      else if (featureName == FeatureSet.BurnIn.DefaultBurnInLevel)
      {
        TemporaryModel.DefaultLevel.Value = (bool)data.Rows[0][FeatureSet.BurnIn.DefaultBurnInLevel];
      }
      else if (featureName == FeatureSet.BurnIn.DefaultBurnInTime)
      {
        TemporaryModel.DefaultTime.Value = (bool)data.Rows[0][FeatureSet.BurnIn.DefaultBurnInTime];
      }
    }

    #endregion
    #region Private methods

    /// <summary>
    /// All five keys must be present for the data to pass, and any extra keys are ignored.
    /// </summary>
    static bool IsExpectedFormat(FeatureData data) =>
        new string[] {
         FeatureSet.BurnIn.BurnInEnabled,
         FeatureSet.BurnIn.BurnInTime,
         FeatureSet.BurnIn.DefaultBurnInLevel,
         FeatureSet.BurnIn.DefaultBurnInTime,
         FeatureSet.BurnIn.BurnInLevel}.All(data.ItemData.ContainsKey);

    /// <summary>
    /// Issues four separate reads, each tagged with the item name that HandleFeatureDataReceived
    /// branches on to store the result.
    /// </summary>
    void RefreshViewModel()
    {
      var script = (BurnInScriptBase)Script;

      ExecuteReadWriteFunction(() =>
      {
        script.ResetBurnInLevel(ReadNode);
      }, FeatureSet.BurnIn.BurnInLevel);


      ExecuteReadWriteFunction(() =>
      {
        script.ResetBurnInTime(ReadNode);
      }, FeatureSet.BurnIn.BurnInTime);


      ExecuteReadWriteFunction(() =>
      {
        script.ResetDefaultBurnInLevel(ReadNode);
      }, FeatureSet.BurnIn.DefaultBurnInLevel);


      ExecuteReadWriteFunction(() =>
      {
        script.ResetDefaultBurnInTime(ReadNode);
      }, FeatureSet.BurnIn.DefaultBurnInTime);
    }


    #endregion

  }
}
