/*
 * Moves TouchAndDim settings between a view model, saved feature files and a device script.
 * GetFeatureData turns Model into one-row DataTables keyed by item name, adding more items as
 * FeatureVersion rises. SetFeatureData checks and converts loaded data, then fills a clone of
 * Model. The Read and Write methods queue per-item device operations through
 * ExecuteReadWriteFunction, based on the runtime type of Script, and HandleFeatureDataReceived
 * copies each device answer into TempModel. In files and on the device, a brown-out level of 6 and
 * a power-on CCT of 7 encode UseLastKnownLevel being true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureTouchAndDim;
using Utility;

/// <summary>
/// TouchAndDim feature specific Data Handler
/// </summary>
internal class TouchAndDimDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    /// <summary>
    /// Hands the view model and FeatureSet.TouchAndDim to the base, which supplies the Model,
    /// TempModel and Script used below.
    /// </summary>
    public TouchAndDimDataHandler(TouchAndDimViewModel viewModel) : base(
        viewModel, FeatureSet.TouchAndDim)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// The cast throws InvalidCastException if the base holds a different view model data type;
    /// TempModel receives device reads, while Model is what gets saved and written.
    /// </summary>
    private TouchAndDimViewModelData Model => (TouchAndDimViewModelData) base.Model;
    private TouchAndDimViewModelData TempModel => (TouchAndDimViewModelData) base.TempModel;

    #endregion

    #region Methods

    #region IFileDataHandler Members

    public bool IsDataValidForSaving()
    {
        // This is the same check GetFeatureData makes before it adds any items.
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The FeatureData is built before validation, so an invalid model still gets an object
        // back, but one holding no items.
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string details = null;
            InvokeErrorMessage(message, details);
            return data;
        }

        // When allowSaving is false, the result carries only the id, extension and version.
        if (allowSaving)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(FeatureSet.TouchAndDim.BrownOutLevel, typeof(int));
            // Writes 6 in place of the level when UseLastKnownLevel is true. For example, level 3
            // with the flag false writes 3, and with the flag true writes 6 whatever the level.
            // Loading turns 6 back into the flag.
            dataTable.Rows.Add(!Model.UseLastKnownLevel.Value ? Model.BrownOutLevel.Value : 6);

            var itemData = new FeatureItemData
            {
                ItemName = FeatureSet.TouchAndDim.BrownOutLevel,
                FeatureData = dataTable
            };
            data.ItemData.Add(itemData.ItemName, itemData);

            // Version gates: version 1 writes BrownOutLevel only, 2 adds IgnoreToggleLimits, 3
            // adds Enabled, and 4 or higher adds PowerOnCCT and TWEnabled, so a version 4 model
            // yields five items.
            if (Model.FeatureVersion > 1)
            {
                dataTable = new DataTable();
                dataTable.Columns.Add(FeatureSet.TouchAndDim.IgnoreToggleLimits, typeof(bool));
                dataTable.Rows.Add(Model.IgnoreToggleLimits.Value);

                var itemData3 = new FeatureItemData
                {
                    ItemName = FeatureSet.TouchAndDim.IgnoreToggleLimits,
                    FeatureData = dataTable
                };
                data.ItemData.Add(itemData3.ItemName, itemData3);
            }

            if (Model.FeatureVersion > 2)
            {
                dataTable = new DataTable();
                dataTable.Columns.Add(FeatureSet.TouchAndDim.Enabled, typeof(bool));
                // FeatureEnabled is a plain bool here, unlike the other settings, which are read
                // through .Value.
                dataTable.Rows.Add(Model.FeatureEnabled);

                FeatureItemData itemData4 = new FeatureItemData
                {
                    ItemName = FeatureSet.TouchAndDim.Enabled,
                    FeatureData = dataTable
                };
                data.ItemData.Add(itemData4.ItemName, itemData4);
            }

            if (Model.FeatureVersion > 3)
            {
                dataTable = new DataTable();
                dataTable.Columns.Add(FeatureSet.TouchAndDim.PowerOnCCT, typeof(int));
                // PowerOnCCT follows the same UseLastKnownLevel flag as the brown-out level, but
                // uses 7 as its marker value.
                dataTable.Rows.Add(!Model.UseLastKnownLevel.Value ? Model.PowerOnCCT.Value : 7);

                var itemData2 = new FeatureItemData
                {
                    ItemName = FeatureSet.TouchAndDim.PowerOnCCT,
                    FeatureData = dataTable
                };
                data.ItemData.Add(itemData2.ItemName, itemData2);

                dataTable = new DataTable();
                dataTable.Columns.Add(FeatureSet.TouchAndDim.TWEnabled, typeof(bool));
                dataTable.Rows.Add(Model.TouchAndDimTWEnabled.Value);
                var twItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.TouchAndDim.TWEnabled,
                    FeatureData = dataTable
                };
                data.ItemData.Add(twItemData.ItemName, twItemData);
            }
        }

        return data;
    }

    /// <summary>
    /// Returns null after reporting an error on any failure. Model itself is never changed: the
    /// result is a validated clone that the caller decides what to do with.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        // BrownOutLevel is the one item every version carries, so its absence rejects the data
        // outright.
        if (!data.ItemData.ContainsKey(FeatureSet.TouchAndDim.BrownOutLevel))
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                FeatureId);
            string details = null;
            InvokeErrorMessage(message, details);
            return null;
        }

        // Data from a newer version is refused only when it has a TWEnabled item set to true. If
        // that item is false or absent, loading goes on to conversion.
        if (data.FeatureVersion > Model.FeatureVersion)
        {
            if (data.ItemData.ContainsKey(FeatureSet.TouchAndDim.TWEnabled))
            {
                DataTable dataTable = data.ItemData[FeatureSet.TouchAndDim.TWEnabled].FeatureData;
                bool twEnabled = (bool) dataTable.Rows[0][FeatureSet.TouchAndDim.TWEnabled];

                if (twEnabled)
                {
                    string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                        FeatureId);
                    string details = null;
                    InvokeErrorMessage(message, details);
                    return null;
                }
            }
        }

        // Asks the converter to bring the data to Model.FeatureVersion. The key lookups below
        // assume the items of that version are present.
        if (!ConvertIfNecessary(data, Model.FeatureVersion))
        {
            return null;
        }

        // Working on a clone leaves Model untouched if any later step fails.
        var tempModelData = (TouchAndDimViewModelData) Model.Clone();
        // This overload checks only that the keys required by the clone's version exist; it does
        // not convert anything.
        if (!ConvertIfNecessary(data, tempModelData))
        {
            return null;
        }

        if (allowLoadingEnabled)
        {
            // The Enabled item exists only from version 3, so older data leaves the clone's
            // FeatureEnabled as it was.
            if (tempModelData.FeatureVersion > 2)
            {
                DataTable dataTable = data.ItemData[FeatureSet.TouchAndDim.Enabled].FeatureData;
                tempModelData.FeatureEnabled = (bool) dataTable.Rows[0][FeatureSet.TouchAndDim.Enabled];
            }
        }

        if (allowLoadingConfiguration)
        {
            DataTable dataTable2 = data.ItemData[FeatureSet.TouchAndDim.BrownOutLevel].FeatureData;
            int brownOutLevel = (int) dataTable2.Rows[0][FeatureSet.TouchAndDim.BrownOutLevel];
            // A stored 6 keeps the clone's previous level and sets the flag. For example, 4 gives
            // level 4 with the flag false, while 6 leaves the level unchanged with the flag true.
            if (brownOutLevel != 6)
            {
                tempModelData.BrownOutLevel.Value = brownOutLevel;
            }

            tempModelData.UseLastKnownLevel.Value = (brownOutLevel == 6);

            if (tempModelData.FeatureVersion > 1)
            {
                dataTable2 = data.ItemData[FeatureSet.TouchAndDim.IgnoreToggleLimits].FeatureData;
                bool value = (bool) dataTable2.Rows[0][FeatureSet.TouchAndDim.IgnoreToggleLimits];
                tempModelData.IgnoreToggleLimits.Value = value;
            }

            if (tempModelData.FeatureVersion > 3)
            {
                DataTable dataTable3 = data.ItemData[FeatureSet.TouchAndDim.TWEnabled].FeatureData;
                tempModelData.TouchAndDimTWEnabled.Value = (bool) dataTable3.Rows[0][FeatureSet.TouchAndDim.TWEnabled];

                DataTable dataTable4 = data.ItemData[FeatureSet.TouchAndDim.PowerOnCCT].FeatureData;
                int powerOnCct = (int)dataTable4.Rows[0][FeatureSet.TouchAndDim.PowerOnCCT];
                // A stored 7 keeps the earlier CCT. UseLastKnownLevel is derived only from the
                // brown-out level, so it is not touched here.
                if (powerOnCct != 7)
                {
                    tempModelData.PowerOnCCT.Value = powerOnCct;
                }
            }
        }

        // Validating before returning lets the caller see IsValid for the loaded values.
        tempModelData.Validate();
        return tempModelData;
    }

    public override void ReadEnabled()
    {
        // If Script is not a TouchAndDimSetting, no read is queued and nothing happens.
        var script = base.Script as TouchAndDimSetting;
        if (script != null)
        {
            base.ExecuteReadWriteFunction(
                delegate
                {
                    script.QueueEnabledRead(ReadNode);
                }
                , FeatureSet.TouchAndDim.Enabled);
        }
    }

    public override void ReadConfiguration()
    {
        // The direct cast throws if Script is not a BrownOutLevelFeatureBase, so the brown-out
        // read is attempted for every script.
        base.ExecuteReadWriteFunction(
            delegate
            {
                ((BrownOutLevelFeatureBase) Script).QueueBrownOutRead(ReadNode);
            }
            , FeatureSet.TouchAndDim.BrownOutLevel);

        // Both checks use `as` and are independent, so a script of both types gets all four reads.
        // Each read is tagged with the item name that HandleFeatureDataReceived later matches.
        var touchAndDimScriptV2 = Script as IgnoreToggleLimitsFeature;
        var touchAndDimScriptV4 = Script as TouchAndDimFeature;
        if (touchAndDimScriptV2 != null)
        {
            base.ExecuteReadWriteFunction(
                delegate
                {
                    touchAndDimScriptV2.QueueIgnoreToggleLimitsRead(ReadNode);
                }
                , FeatureSet.TouchAndDim.IgnoreToggleLimits);
        }

        if (touchAndDimScriptV4 != null)
        {
            base.ExecuteReadWriteFunction(
                delegate
                {
                    touchAndDimScriptV4.RefreshTouchEnabled(ReadNode);
                }
                , FeatureSet.TouchAndDim.TWEnabled);
            base.ExecuteReadWriteFunction(
                delegate
                {
                    touchAndDimScriptV4.RefreshPowerOnCct(ReadNode);
                }
                , FeatureSet.TouchAndDim.PowerOnCCT);
        }
    }


    public override void WriteEnabled()
    {
        // As in ReadEnabled, a script of any other type leaves the enabled state unwritten.
        var script = base.Script as TouchAndDimSetting;
        if (script != null)
        {
            base.ExecuteReadWriteFunction(
                delegate
                {
                    script.QueueEnabledWrite(Model.FeatureEnabled, WriteNode);
                }
                , FeatureSet.TouchAndDim.Enabled);
        }
    }

    public override void WriteConfiguration()
    {
        // The delegate captures this script and reads Model when it runs, so any Model changes
        // made before execution are the ones that get written.
        var script = (BrownOutLevelFeatureBase)base.Script;
        base.ExecuteReadWriteFunction(delegate
            {
                // This uses the same 6 encoding as GetFeatureData, so the device and saved files
                // agree.
                script.QueueBrownOutWrite(
                    !Model.UseLastKnownLevel.Value ? Model.BrownOutLevel.Value : 6, WriteNode);
            }, 
            FeatureSet.TouchAndDim.BrownOutLevel
            );

        var touchAndDimScriptV2 = Script as IgnoreToggleLimitsFeature;
        var touchAndDimScriptV4 = Script as TouchAndDimFeature;

        if (touchAndDimScriptV2 != null)
        {
            base.ExecuteReadWriteFunction(
                delegate
                {
                    touchAndDimScriptV2.QueueIgnoreToggleLimitsWrite(Model.IgnoreToggleLimits.Value, WriteNode);
                }
                , FeatureSet.TouchAndDim.IgnoreToggleLimits);
        }

        if (touchAndDimScriptV4 != null)
        {
            base.ExecuteReadWriteFunction(
                delegate
                {
                    touchAndDimScriptV4.ApplyTouchEnabled(Model.TouchAndDimTWEnabled.Value, WriteNode);
                }
                , FeatureSet.TouchAndDim.TWEnabled);
            base.ExecuteReadWriteFunction(
                delegate
                {
                    // When UseLastKnownLevel is true, 7 is sent instead of the stored CCT, so one
                    // flag governs both written values.
                    touchAndDimScriptV4.ApplyPowerOnCct(!Model.UseLastKnownLevel.Value ? Model.PowerOnCCT.Value : 7,
                        WriteNode);
                }
                , FeatureSet.TouchAndDim.PowerOnCCT);
        }
    }

    /// <summary>
    /// Matches featureName against the five item names, reads row 0 of the script's data for it,
    /// and updates TempModel. Any other name is ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.TouchAndDim.BrownOutLevel)
        {
            DataTable dataTable = base.Script.GetData(featureName);
            int brownOutLevel = dataTable.Rows[0].Field<int>(FeatureSet.TouchAndDim.BrownOutLevel);
            // This mirrors file loading: 6 keeps the earlier level and sets UseLastKnownLevel.
            if (brownOutLevel != 6)
            {
                TempModel.BrownOutLevel.Value = brownOutLevel;
            }

            TempModel.UseLastKnownLevel.Value = (brownOutLevel == 6);
        }
        else if (featureName == FeatureSet.TouchAndDim.IgnoreToggleLimits)
        {
            DataTable dataTable = base.Script.GetData(featureName);
            bool value = dataTable.Rows[0].Field<bool>(FeatureSet.TouchAndDim.IgnoreToggleLimits);
            TempModel.IgnoreToggleLimits.Value = value;
        }
        else if (featureName == FeatureSet.TouchAndDim.Enabled)
        {
            DataTable dataTable = base.Script.GetData(featureName);
            TempModel.FeatureEnabled = dataTable.Rows[0].Field<bool>(FeatureSet.TouchAndDim.Enabled);
        }
        else if (featureName == FeatureSet.TouchAndDim.PowerOnCCT)
        {
            DataTable dataTable = base.Script.GetData(featureName);
            // As in file loading, a device PowerOnCCT of 7 keeps the earlier value, and
            // UseLastKnownLevel is not changed here.
            int cct = dataTable.Rows[0].Field<int>(FeatureSet.TouchAndDim.PowerOnCCT);
            if (cct != 7)
            {
                TempModel.PowerOnCCT.Value = cct;
            }
        }
        else if (featureName == FeatureSet.TouchAndDim.TWEnabled)
        {
            DataTable dataTable = base.Script.GetData(featureName);
            // TWEnabled answers arrive separately from PowerOnCCT, so the two values can be
            // updated in either order.
            TempModel.TouchAndDimTWEnabled.Value = dataTable.Rows[0].Field<bool>(FeatureSet.TouchAndDim.TWEnabled);
        }
    }

    #endregion

    /// <summary>
    /// Creates a new converter on each call. It returns false after reporting an error either when
    /// conversion is not possible or when ConvertData throws; the not-possible message also
    /// receives the data's version. The changedFeatures list is filled by the converter but not
    /// read afterwards.
    /// </summary>
    bool ConvertIfNecessary(FeatureData data, int targetVersion)
    {
        IFeatureConversion converter = new FeatureVersionConverter();

        if (converter.ConversionPossible(data, targetVersion))
        {
            var changedFeatures = new List<string>();
            try
            {
                converter.ConvertData(data, targetVersion, changedFeatures);
            }
            catch (Exception)
            {
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return false;
            }
        }
        else
        {
            base.InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId,
                    data.FeatureVersion), null);
            return false;
        }

        return true;
    }

    bool ConvertIfNecessary(FeatureData data, TouchAndDimViewModelData tempModelData)
    {
        int featureVersion = tempModelData.FeatureVersion;
        // A version 1 model needs only BrownOutLevel, which SetFeatureData has already checked.
        if (featureVersion <= 1)
        {
            return true;
        }

        // From version 2 onward, IgnoreToggleLimits must be present.
        if (!data.ItemData.ContainsKey(FeatureSet.TouchAndDim.IgnoreToggleLimits))
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                FeatureId);
            string details = null;
            InvokeErrorMessage(message, details);
            return false;
        }

        // Versions above 2 also require Enabled. No extra keys are checked here for version 4 or
        // higher.
        if (tempModelData.FeatureVersion > 2)
        {
            bool containsKey = data.ItemData.ContainsKey(FeatureSet.TouchAndDim.Enabled);
            if (!containsKey)
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    FeatureId);
                string details = null;
                InvokeErrorMessage(message, details);
                return false;
            }
        }

        return true;
    }

    #endregion
}
