/*
 * Moves ActiLume wireless mode settings between the view model and three other forms: file feature
 * data made of a general table and a group table, script objects written to the device, and tables
 * read back from the device. Saving builds both tables from the current model. Loading converts
 * the incoming data to the model's feature version, fills a clone of the model and validates it.
 * Device reads queue general requests and then group requests, and each table that arrives is
 * copied into the temporary model. Writes send general settings and then group settings from the
 * current model. A prolong timer of 255 marks the infinite flag in every stored or sent form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;

class ActiLumeWirelessModeDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Written in place of the prolong timer whenever the infinite flag is set. On reading, a
    /// stored 255 sets the flag and resets the timer to 0, so a timer value of 255 comes back as
    /// infinite with timer 0.
    /// </summary>
    private const int PROLONG_TIME_INFINITE_VALUE = 255;
    /// <summary>
    /// The general values occupy a single row, and every read of them uses row 0.
    /// </summary>
    private const int FIRST_INDEX_IN_ARRAY = 0;

    public ActiLumeWirelessModeDataHandler(ActiLumeWirelessModeViewModel viewModel) : base(viewModel, Utility.FeatureSet.ActiLumeWirelessMode)
    { }

    private ActiLumeWirelessModeViewModelData CurrentViewModel => (ActiLumeWirelessModeViewModelData)Model;

    private ActiLumeWirelessModeViewModelData TempViewModel => (ActiLumeWirelessModeViewModelData)TempModel;

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Returns a FeatureData with a general item and a group item. When the model is invalid, it
    /// reports an error and returns the header-only object with no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!Model.IsValid)
        {
            string message = FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid;
            string param = null;
            InvokeErrorMessage(message, param);
            return data;
        }

        FeatureItemData generalItemData = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues,
            FeatureData = new DataTable(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues)
        };
        // The column order here must match the order of the values passed to Rows.Add below,
        // because rows are filled by position.
        generalItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.HoldTimer, typeof(int));
        generalItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimer, typeof(int));
        generalItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(int));
        generalItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(int));
        generalItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint, typeof(int));
        // The retention column exists only when the model supports it, so the table has five or
        // six columns. The loader checks the model's HasRetentionTime, not the table's columns.
        if (CurrentViewModel.HasRetentionTime)
        {
            generalItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.RetentionTime, typeof(int));
            // For example, with ProlongTimeInfinite true and ProlongTimer 30, the ProlongTimer
            // column holds 255, not 30.
            generalItemData.FeatureData.Rows.Add(
                CurrentViewModel.HoldTimer.Value,
                CurrentViewModel.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : CurrentViewModel.ProlongTimer.Value,
                CurrentViewModel.ProlongTimeBackgroundLevel.Value,
                CurrentViewModel.LightStatus.Value,
                CurrentViewModel.CalibratedSetpoint.Value,
                CurrentViewModel.RetentionTime.Value
            );
        }
        else
        {
            generalItemData.FeatureData.Rows.Add(
                CurrentViewModel.HoldTimer.Value,
                CurrentViewModel.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : CurrentViewModel.ProlongTimer.Value,
                CurrentViewModel.ProlongTimeBackgroundLevel.Value,
                CurrentViewModel.LightStatus.Value,
                CurrentViewModel.CalibratedSetpoint.Value
            );
        }
        data.ItemData.Add(generalItemData.ItemName, generalItemData);

        // The group table has one column and one row per group, in Parameters order. The loader
        // maps row i back to Parameters[i], so this order must be kept.
        FeatureItemData groupItemData = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.ActiLumeWirelessMode.GroupValues,
            FeatureData = new DataTable()
        };
        groupItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.GroupOccupancyMode, typeof(int));
        foreach (FeatureActiLume.ViewModel.ActiLumeWirelessModeGroupData group in CurrentViewModel.GroupData.Parameters)
        {
            groupItemData.FeatureData.Rows.Add(group.OccupancyMode.Value);
        }
        data.ItemData.Add(groupItemData.ItemName, groupItemData);
        return data;
    }

    /// <summary>
    /// Returns null after reporting an error if the data cannot be converted, conversion throws, or
    /// either table is missing. Otherwise it returns a new validated model.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        int featureVersion = Model.FeatureVersion;
        IFeatureConversion conversion = new FeatureConverter();
        // The loader reads data after this block, so it relies on ConvertData leaving the
        // converted values in that same object.
        if (conversion.ConversionPossible(data, featureVersion))
        {
            List<string> notification = new List<string>();
            try
            {
                conversion.ConvertData(data, featureVersion, notification);
            }
            catch (Exception)
            {
                InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return null;
            }
        }
        else
        {
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return null;
        }

        // Both named tables are required before the clone is filled. Without this check, the
        // dictionary lookups below would throw.
        if (!data.ItemData.ContainsKey(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues) ||
            !data.ItemData.ContainsKey(Utility.FeatureSet.ActiLumeWirelessMode.GroupValues))
        {
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return null;
        }

        // Filling a clone leaves the current Model unchanged. The caller receives the filled copy.
        ActiLumeWirelessModeViewModelData model = (ActiLumeWirelessModeViewModelData)Model.Clone();
        DataTable data1 = data.ItemData[Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues].FeatureData;
        DataTable data2 = data.ItemData[Utility.FeatureSet.ActiLumeWirelessMode.GroupValues].FeatureData;
        SetActiLumeWirelessModeGeneralDataToModel(data1, model);
        SetActiLumeWirelessModeGroupDataToModel(data2, model);
        model.Validate();
        return model;
    }

    /// <summary>
    /// The two names passed here are the ones HandleFeatureDataReceived compares against when
    /// deciding which table arrived.
    /// </summary>
    public override void ReadConfiguration()
    {
        ActiLumeWirelessModeScript modeScript;
        // Get General
        modeScript = (ActiLumeWirelessModeScript)Script;
        ExecuteReadWriteFunction(() => modeScript.QueueModeRequests(CurrentViewModel.Mode, ReadNode), Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);
        // Get Group
        ExecuteReadWriteFunction(() => modeScript.QueueGroupRequests(CurrentViewModel.Mode, ReadNode), Utility.FeatureSet.ActiLumeWirelessMode.GroupValues);
    }

    /// <summary>
    /// Values come from the current model, converted by the two builder methods below, for the
    /// model's current Mode.
    /// </summary>
    public override void WriteConfiguration()
    {
        ActiLumeWirelessModeScript modeScript;
        // Send General
        modeScript = (ActiLumeWirelessModeScript)Script;
        ExecuteReadWriteFunction(() => modeScript.SetGeneralSettings(GetActiLumeWirelessModeGeneralData(), CurrentViewModel.Mode, WriteNode), Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);
        // Send Group
        ExecuteReadWriteFunction(() => modeScript.SetGroupSettings(GetActiLumeWirelessModeGroupData(), CurrentViewModel.Mode, WriteNode), Utility.FeatureSet.ActiLumeWirelessMode.GroupValues);
    }

    /// <summary>
    /// Received tables go into the temporary model, not the current one. A feature name that
    /// matches neither table is ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = Script.GetData(featureName);
        if (featureName == Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues)
        {
            SetActiLumeWirelessModeGeneralDataToModel(data, TempViewModel);
        }
        else if (featureName == Utility.FeatureSet.ActiLumeWirelessMode.GroupValues)
        {
            SetActiLumeWirelessModeGroupDataToModel(data, TempViewModel);
        }
    }

    /// <summary>
    /// Reads only row 0 of the table. A table with no rows makes the row indexer throw. For
    /// example, a stored 255 gives ProlongTimeInfinite true and timer 0, while a stored 30 gives
    /// timer 30 with the flag false.
    /// </summary>
    private void SetActiLumeWirelessModeGeneralDataToModel(DataTable data, ActiLumeWirelessModeViewModelData model)
    {
        model.HoldTimer.Value = data.Rows[FIRST_INDEX_IN_ARRAY].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.HoldTimer);
        int prolongTimer = data.Rows[FIRST_INDEX_IN_ARRAY].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimer);
        if (prolongTimer == PROLONG_TIME_INFINITE_VALUE)
        {
            model.ProlongTimer.Value = 0;
            model.ProlongTimeInfinite.Value = true;
        }
        else
        {
            model.ProlongTimer.Value = prolongTimer;
            model.ProlongTimeInfinite.Value = false;
        }
        model.ProlongTimeBackgroundLevel.Value = data.Rows[FIRST_INDEX_IN_ARRAY].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel);
        model.LightStatus.Value = data.Rows[FIRST_INDEX_IN_ARRAY].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp);
        model.CalibratedSetpoint.Value = data.Rows[FIRST_INDEX_IN_ARRAY].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint);
        // The retention column is read only when the model has retention time, because tables
        // built without it lack that column.
        if (model.HasRetentionTime)
        {
            model.RetentionTime.Value = data.Rows[FIRST_INDEX_IN_ARRAY].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.RetentionTime);
        }
    }

    /// <summary>
    /// Builds the script's general settings object with the same 255 encoding for an infinite
    /// prolong time as the file format.
    /// </summary>
    private ActiLumeWirelessModeGeneralData GetActiLumeWirelessModeGeneralData()
    {
        ActiLumeWirelessModeGeneralData actiLumeWirelessModeGeneralData = new ActiLumeWirelessModeGeneralData()
        {
            HoldTime = CurrentViewModel.HoldTimer.Value,
            ProlongTimeTimer = CurrentViewModel.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : CurrentViewModel.ProlongTimer.Value,
            ProlongTimeBackgroundLevel = CurrentViewModel.ProlongTimeBackgroundLevel.Value,
            LightStatusOnPowerUp = CurrentViewModel.LightStatus.Value,
            CalibratedSetpoint = CurrentViewModel.CalibratedSetpoint.Value
        };

        // When the model has no retention time, RetentionTime keeps the object's default value.
        if (CurrentViewModel.HasRetentionTime)
        {
            actiLumeWirelessModeGeneralData.RetentionTime = CurrentViewModel.RetentionTime.Value;
        }

        return actiLumeWirelessModeGeneralData;
    }

    /// <summary>
    /// Produces one script entry per model group, in the same order as Parameters.
    /// </summary>
    private List<FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData> GetActiLumeWirelessModeGroupData()
    {
        List<FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData> actiLumeWirelessModeGroupDataList = new List<FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData>();
        foreach (FeatureActiLume.ViewModel.ActiLumeWirelessModeGroupData group in CurrentViewModel.GroupData.Parameters)
        {
            FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData actiLumeWirelessModeGroupData = new FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData()
            {
                GroupOccupancyMode = group.OccupancyMode.Value
            };
            actiLumeWirelessModeGroupDataList.Add(actiLumeWirelessModeGroupData);
        }
        return actiLumeWirelessModeGroupDataList;
    }

    /// <summary>
    /// The loop runs over the table's rows, not over the model's groups. The row count must not
    /// exceed the number of groups in the model. If there are fewer rows, the groups past them keep
    /// their current values.
    /// </summary>
    private void SetActiLumeWirelessModeGroupDataToModel(DataTable groupData, ActiLumeWirelessModeViewModelData model)
    {
        for (int i = 0; i < groupData.Rows.Count; i++)
        {
            model.GroupData.Parameters[i].OccupancyMode.Value = groupData.Rows[i].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.GroupOccupancyMode);
        }
    }
}
