using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureLineSwitch;
using Utility;

/// <summary>
/// This data handler class is specifically written for the line switch feature,  
/// and handles the saving and loading of line switch feature data, as well as communication with the device.
/// </summary>
internal class LineSwitchDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// The base receives FeatureSet.LineSwitch as the feature id used in the error messages below.
    /// </summary>
    public LineSwitchDataHandler(LineSwitchViewModel model)
        : base(model, FeatureSet.LineSwitch)
    {
    }

    /// <summary>
    /// Directly accessing the view model data instance
    /// </summary>
    private LineSwitchViewModelData _data => (LineSwitchViewModelData)Model;

    /// <summary>
    /// Directly accessing the temporary view model data instance used to temporarily store loaded values
    /// </summary>
    private LineSwitchViewModelData _tempData => (LineSwitchViewModelData)TempModel;

    /// <summary>
    /// Checks whether the current settings of the view model represent valid data to be saved.
    /// </summary>
    /// <returns><b>True</b> if the current settings are valid, otherwise <b>false</b>. </returns>
    public new bool IsDataValidForSaving()
    {
        // Declared with new, this hides the base member. Calls made through a base-class reference
        // reach the base version, not this one.
        return Model.IsValid;
    }

    /// <summary>
    /// Saves the (configuration) data by collecting the current setting of the view model and corresponding data tables. 
    /// </summary>
    /// <param name="allowSaving">If set to <b>true</b> the validation and the setting of persistent data are performed.</param>
    /// <returns>A data structure instance containing the configuration data.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Create a new data structure instance used to store the configuration
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // Check if feature data is valid for saving
        if (!_data.IsValid)
        {
            // Invalid data still yields a non-null FeatureData, but it carries only the id,
            // extension and version and no items. The error is reported through InvokeErrorMessage
            // rather than thrown.
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

            InvokeErrorMessage(message, null);

            // Return the configuration data collected so far
            return data;
        }

        // Check if this shall be a valid save attempt, where the configuration and feature settings should be stored
        if (allowSaving)
        {
            // Check whether the feature can be turned on/off
            if (Model.HasEnabled)
            {
                // Create the table for the on/off value
                DataTable table = new DataTable(FeatureSet.LineSwitch.Enabled);

                // Store the data format
                table.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));

                // Store the values
                table.Rows.Add(_data.FeatureEnabled);

                // Create a new data structure instance
                FeatureItemData nextData = new FeatureItemData { ItemName = FeatureSet.LineSwitch.Enabled, FeatureData = table };

                // Add the data to the result
                data.ItemData.Add(nextData.ItemName, nextData);
            }

            // Create the table for the values
            DataTable valuesTable = new DataTable(FeatureSet.LineSwitch.Values);

            // Store the data format
            valuesTable.Columns.Add(FeatureSet.LineSwitch.HighVoltageLevel, typeof(int));
            valuesTable.Columns.Add(FeatureSet.LineSwitch.LowVoltageLevel, typeof(int));

            // Store the values
            valuesTable.Rows.Add(_data.HighVoltageLevel.Value, _data.LowVoltageLevel.Value);

            // Values is always written when saving, because SetFeatureData rejects any data
            // without it.
            FeatureItemData valuesNextData = new FeatureItemData { ItemName = FeatureSet.LineSwitch.Values, FeatureData = valuesTable };

            // Dictionary Add throws on a duplicate key, so each item name may be added only once
            // per call.
            data.ItemData.Add(valuesNextData.ItemName, valuesNextData);

            // Check whether the feature has fade in/out and switch-off delay values
            if (_data.HasFadeValues)
            {
                // Create the table
                DataTable fadeValuesTable = new DataTable(FeatureSet.LineSwitch.FadeValues);

                // Store the data format
                fadeValuesTable.Columns.Add(FeatureSet.LineSwitch.FadeOnTime, typeof(int));
                fadeValuesTable.Columns.Add(FeatureSet.LineSwitch.SwitchOffDelayTime, typeof(int));
                fadeValuesTable.Columns.Add(FeatureSet.LineSwitch.FadeOffTime, typeof(int));

                // Store the values
                fadeValuesTable.Rows.Add(_data.FadeOnTime.Value, _data.SwitchOffDelayTime.Value, _data.FadeOffTime.Value);

                // Add the fade-in and -out times, together with the switch-off delay time
                FeatureItemData fadeValuesNextData = new FeatureItemData { ItemName = FeatureSet.LineSwitch.FadeValues, FeatureData = fadeValuesTable };

                // The fade item is written only when HasFadeValues is set. SetFeatureData requires
                // it back under the same condition.
                data.ItemData.Add(fadeValuesNextData.ItemName, fadeValuesNextData);
            }

            // Check whether level 2 is available
            if (_data.HasSecondEnabled)
            {
                // Create the table for data formatting
                DataTable levelTwoEnabledTable = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);

                // Store the data format
                levelTwoEnabledTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));

                // Store the values
                levelTwoEnabledTable.Rows.Add(_data.LevelTwoEnabled.Value);

                // Add the on/off table indicating if level 2 is used
                FeatureItemData levelTwoEnabledNextData = new FeatureItemData { ItemName = FeatureSet.LineSwitch.LevelTwoEnabled, FeatureData = levelTwoEnabledTable };

                // The three level 2 items are written only together, but on load each is optional
                // on its own.
                data.ItemData.Add(levelTwoEnabledNextData.ItemName, levelTwoEnabledNextData);

                // Create the data format for the level 2 switch-off delay time
                DataTable levelTwoDelayTimeTable = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);

                // Store the data format
                levelTwoDelayTimeTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));

                // Store the values
                levelTwoDelayTimeTable.Rows.Add(_data.LevelTwoSwitchOffDelayTime.Value);

                // Add the level 2 switch-off delay time
                FeatureItemData levelTwoDelayTimeNextData = new FeatureItemData { ItemName = FeatureSet.LineSwitch.LevelTwoDelayTime, FeatureData = levelTwoDelayTimeTable };

                data.ItemData.Add(levelTwoDelayTimeNextData.ItemName, levelTwoDelayTimeNextData);

                // Create the level 2 value table
                DataTable levelTwoValueTable = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);

                // Store the data format
                levelTwoValueTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));

                // Store the values
                levelTwoValueTable.Rows.Add(_data.LevelTwo.Value);

                // Add the level 2 value
                FeatureItemData levelTwoValueNextData = new FeatureItemData { ItemName = FeatureSet.LineSwitch.LevelTwoValue, FeatureData = levelTwoValueTable };

                data.ItemData.Add(levelTwoValueNextData.ItemName, levelTwoValueNextData);
            }
        }

        // When allowSaving is false, only the header from the constructor is returned, with no
        // item tables.
        return data;
    }

    /// <summary>
    /// Sets specific feature data from a <b>FeatureData</b> instance.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="allowLoadingEnabled">If set to <b>true</b> the on/off status information (enabled/disabled) will be loaded if available.</param>
    /// <param name="allowLoadingConfiguration">If set to <b>true</b> the configuration data will be loaded if available.</param>
    /// <returns>The updated view model (instance of a clone) or <b>null</b> in case of an error.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Store the current feature version, since we don't want the target version to be loaded from file 
        int targetFeatureVersion = Model.FeatureVersion;

        IFeatureConversion converter = new LineSwitchConversion();
        // Conversion runs in place on the loaded data and targets the version taken from the
        // current model, so the file's own version is never adopted. The key checks below run
        // after conversion, so older data only has to carry the current item names once converted.
        Boolean conversionPossible = converter.ConversionPossible(data, targetFeatureVersion);
        if (conversionPossible)
        {
            List<string> listWarningMessage = new List<string>();
            try
            {
                // An exception during conversion turns the whole load into a null result. Nothing
                // from the partly converted data reaches the view model.
                converter.ConvertData(data, targetFeatureVersion, listWarningMessage);
            }
            catch (Exception)
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
                InvokeErrorMessage(message, null);
                return null;
            }
        }
        else
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion);
            InvokeErrorMessage(message, null);
            return null;
        }

        // The Values item is required whatever the loading flags are. Without it the load is
        // rejected before any working copy is made.
        if (!data.ItemData.ContainsKey(FeatureSet.LineSwitch.Values))
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(message, null);
            return null;
        }

        // Create a working copy of the current view model data
        LineSwitchViewModelData updatedData = (LineSwitchViewModelData)Model.Clone();

        // Check whether the feature has fade in/out and switch-off delay values
        if (updatedData.HasFadeValues)
        {
            // Check whether the required fade in/out and switch-off delay values are supported
            if (!data.ItemData.ContainsKey(FeatureSet.LineSwitch.FadeValues))
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(message, null);
                return null;
            }
        }
        
        // The on/off item must be present whenever the model supports on/off, even if
        // allowLoadingEnabled is false and the value will not be read.
        if (Model.HasEnabled)
        {
            // Check whether the required on/off values are supported
            if (!data.ItemData.ContainsKey(FeatureSet.LineSwitch.Enabled))
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(message, null);
                return null;
            }
        }

        // When the current model has no level 2, a file that switches level 2 on is rejected
        // rather than loaded without it. A file that has level 2 switched off, or has no level 2
        // item at all, is still accepted.
        if (!_data.HasSecondEnabled)
        {
            if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoEnabled))
            {
                // Is level 2 currently used?
                if ((Boolean) data.ItemData[FeatureSet.LineSwitch.LevelTwoEnabled].FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoEnabled])
                {
                    string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                    InvokeErrorMessage(message, null);
                    return null;
                }
            }
        }

        // Check if the on/off setting should be loaded
        if (Model.HasEnabled && allowLoadingEnabled)
        {
            // Extract the item data from the feature data
            FeatureItemData enabledData = data.ItemData[FeatureSet.LineSwitch.Enabled];

            // Set the on/off setting
            updatedData.FeatureEnabled = (bool)enabledData.FeatureData.Rows[0][FeatureSet.LineSwitch.Enabled];
        }

        // Check if the configuration values should be loaded
        if (allowLoadingConfiguration)
        {
            // Extract the item data from the feature data
            FeatureItemData valueData = data.ItemData[FeatureSet.LineSwitch.Values];

            // The minimum dim level is never saved to file, so it is carried over from the current
            // model, where it comes from the device read.
            updatedData.MinDimLevel.Value = _data.MinDimLevel.Value;
            // Rows[0] assumes the Values table has a row. The unboxing cast requires the column to
            // hold an int, as written by GetFeatureData.
            updatedData.HighVoltageLevel.Value = (int) valueData.FeatureData.Rows[0][FeatureSet.LineSwitch.HighVoltageLevel];
            updatedData.LowVoltageLevel.Value = (int) valueData.FeatureData.Rows[0][FeatureSet.LineSwitch.LowVoltageLevel];

            // Check whether the feature has fade in/out and switch-off delay values
            if (updatedData.HasFadeValues)
            {
                // Extract the item data from the feature data
                FeatureItemData fadeData = data.ItemData[FeatureSet.LineSwitch.FadeValues];

                // The three fade times are cast straight to int, so the saved columns must hold
                // boxed ints. A null or other type throws here.
                updatedData.FadeOnTime.Value = (int)fadeData.FeatureData.Rows[0][FeatureSet.LineSwitch.FadeOnTime];
                updatedData.SwitchOffDelayTime.Value = (int)fadeData.FeatureData.Rows[0][FeatureSet.LineSwitch.SwitchOffDelayTime];
                updatedData.FadeOffTime.Value = (int)fadeData.FeatureData.Rows[0][FeatureSet.LineSwitch.FadeOffTime];
            }

            // Check whether the feature has level 2
            if (updatedData.HasSecondEnabled)
            {
                // Check whether level 2 on/off is in the data
                if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoEnabled))
                {
                    // Extract the item data from the feature data
                    FeatureItemData levelTwoEnabledData = data.ItemData[FeatureSet.LineSwitch.LevelTwoEnabled];

                    // Set the on/off setting
                    updatedData.LevelTwoEnabled.Value = (bool)levelTwoEnabledData.FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoEnabled];
                }
                else
                {
                    // A file without the level 2 on/off item loads with level 2 switched off. The
                    // level 2 delay time and value below keep the clone's current values when
                    // their items are absent.
                    updatedData.LevelTwoEnabled.Value = false;
                }

                // Check whether level 2 switch-off delay time is in the data
                if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoDelayTime))
                {
                    // Extract the item data from the feature data
                    FeatureItemData levelTwoDelayTimeData = data.ItemData[FeatureSet.LineSwitch.LevelTwoDelayTime];

                    // Set the dim level value
                    updatedData.LevelTwoSwitchOffDelayTime.Value = (int)levelTwoDelayTimeData.FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoDelayTime];
                }

                // Check whether level 2 value is in the data
                if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoValue))
                {
                    // Extract the item data from the feature data
                    FeatureItemData levelTwoValueData = data.ItemData[FeatureSet.LineSwitch.LevelTwoValue];

                    // Set the dim level value
                    updatedData.LevelTwo.Value = (int)levelTwoValueData.FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoValue];
                }
            }
        }

        // Perform the data validation
        updatedData.Validate();

        return updatedData;
    }

    #region IFeatureDataHandler members

    /// <summary>
    /// Reads the configuration values for the feature.
    /// </summary>
    public override void ReadConfiguration()
    {
        // The cast throws unless Script is a LineSwitchScript. The fade and level 2 reads below
        // are added only for the richer script types.
        LineSwitchScript lineSwitchScript = (LineSwitchScript)Script;
        // The minimum dim level is only ever read. WriteConfiguration has no matching write for
        // it.
        ExecuteReadWriteFunction(() => lineSwitchScript.QueueDimLevelsRead(ReadNode), FeatureSet.LineSwitch.MinDimLevel);
        ExecuteReadWriteFunction(() => lineSwitchScript.QueueReadLevels(ReadNode), FeatureSet.LineSwitch.Values);

        // Check what type of script version instance is used
        if (Script is FadeFeature lineSwitchScriptV2)
        {
            ExecuteReadWriteFunction(() => lineSwitchScriptV2.RefreshFadeValues(ReadNode), FeatureSet.LineSwitch.FadeValues);
        }

        // This is a separate type test rather than an else branch, so a script that is both types
        // gets the fade reads and the level 2 reads.
        if (Script is LineSwitchDevice lineSwitchScriptV4)
        {
            ExecuteReadWriteFunction(() => lineSwitchScriptV4.RefreshEnabled(ReadNode), FeatureSet.LineSwitch.LevelTwoEnabled);
            ExecuteReadWriteFunction(() => lineSwitchScriptV4.RefreshDelayTime(ReadNode), FeatureSet.LineSwitch.LevelTwoDelayTime);
            ExecuteReadWriteFunction(() => lineSwitchScriptV4.RefreshValue(ReadNode), FeatureSet.LineSwitch.LevelTwoValue);
        }
    }

    /// <summary>
    /// Reads the on/off value for the feature.
    /// </summary>
    public override void ReadEnabled()
    {
        // Check whether the feature can be turned on/off
        if (!Model.HasEnabled)
        {
            // Without on/off support, no read is queued, so FeatureEnabled in the temporary data
            // stays as it was.
            return;
        }

        // The cast throws if Script is not a LineSwitchFeature, so on/off support in the model
        // must match the script type.
        LineSwitchFeature lineSwitchScript = (LineSwitchFeature)Script;
        ExecuteReadWriteFunction(() => lineSwitchScript.RequestRead(ReadNode), FeatureSet.LineSwitch.Enabled);
    }

    /// <summary>
    /// Writes the configuration values for the feature.
    /// </summary>
    public override void WriteConfiguration()
    {
        LineSwitchScript lineSwitchScript = (LineSwitchScript)Script;
        // The high and low voltage levels are always written together in a single call, matching
        // the single Values table they are stored in.
        ExecuteReadWriteFunction(() => lineSwitchScript.SetLevelsFromVoltages(_data.HighVoltageLevel.Value, _data.LowVoltageLevel.Value, WriteNode), FeatureSet.LineSwitch.Values);

        // Check what type of script version instance is used
        if (Script is FadeFeature lineSwitchScriptV2)
        {
            ExecuteReadWriteFunction(() => lineSwitchScriptV2.QueueFadeWrite(_data.FadeOnTime.Value, _data.SwitchOffDelayTime.Value, _data.FadeOffTime.Value, WriteNode), FeatureSet.LineSwitch.FadeValues);
        }

        // As in ReadConfiguration, both type tests are independent, so one script may receive both
        // the fade write and the level 2 writes.
        if (Script is LineSwitchDevice lineSwitchScriptV4)
        {
            ExecuteReadWriteFunction(() => lineSwitchScriptV4.SetEnabled(_data.LevelTwoEnabled.Value, WriteNode), FeatureSet.LineSwitch.LevelTwoEnabled);
            ExecuteReadWriteFunction(() => lineSwitchScriptV4.WriteDelayTime(_data.LevelTwoSwitchOffDelayTime.Value, WriteNode), FeatureSet.LineSwitch.LevelTwoDelayTime);
            ExecuteReadWriteFunction(() => lineSwitchScriptV4.WriteValue((_data.LevelTwo.Value), WriteNode), FeatureSet.LineSwitch.LevelTwoValue);
        }
    }

    /// <summary>
    /// Writes the on/off value for the feature.
    /// </summary>
    public override void WriteEnabled()
    {
        // Check whether the feature can be turned on/off
        if (!Model.HasEnabled)
        {
            return;
        }

        // The value written is Model.FeatureEnabled as it currently stands. Nothing is re-read
        // from the device here.
        LineSwitchFeature lineSwitchScript = (LineSwitchFeature)Script;
        ExecuteReadWriteFunction(() => lineSwitchScript.ApplyEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.LineSwitch.Enabled);
    }

    /// <summary>
    /// Handles the configuration data from the device, received as data tables indexed by name.
    /// </summary>
    /// <param name="featureName">Name of the feature.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Extract data from the script
        DataTable data = Script.GetData(featureName);

        // Check for feature name to store values accordingly
        if (featureName == FeatureSet.LineSwitch.Enabled)
        {
            // Store the feature on/off setting
            _tempData.FeatureEnabled = (bool)data.Rows[0][FeatureSet.LineSwitch.Enabled];
        }
        else if (featureName == FeatureSet.LineSwitch.MinDimLevel)
        {
            // Store the min. dim level
            _tempData.MinDimLevel.Value = (int)data.Rows[0][FeatureSet.LineSwitch.MinDimLevel];
        }
        else if (featureName == FeatureSet.LineSwitch.Values)
        {
            // Store the settings
            _tempData.HighVoltageLevel.Value = (int)data.Rows[0][FeatureSet.LineSwitch.HighVoltageLevel];
            // Each branch reads only Rows[0], so every received table must hold at least one row.
            // A feature name that matches no branch is ignored. Values go into the temporary data,
            // not the live model.
            _tempData.LowVoltageLevel.Value = (int)data.Rows[0][FeatureSet.LineSwitch.LowVoltageLevel];
        }
        else if (featureName == FeatureSet.LineSwitch.FadeValues)
        {
            // Store the settings
            _tempData.FadeOnTime.Value = (int)data.Rows[0][FeatureSet.LineSwitch.FadeOnTime];
            // Fade on, switch-off delay and fade off arrive in one table, in the same column
            // layout as the saved fade table.
            _tempData.SwitchOffDelayTime.Value = (int)data.Rows[0][FeatureSet.LineSwitch.SwitchOffDelayTime];
            _tempData.FadeOffTime.Value = (int)data.Rows[0][FeatureSet.LineSwitch.FadeOffTime];
        }
        else if (featureName == FeatureSet.LineSwitch.LevelTwoEnabled)
        {
            // Store the settings
            _tempData.LevelTwoEnabled.Value = (bool)data.Rows[0][FeatureSet.LineSwitch.LevelTwoEnabled];
        }
        else if (featureName == FeatureSet.LineSwitch.LevelTwoDelayTime)
        {
            // Store the settings
            _tempData.LevelTwoSwitchOffDelayTime.Value = (int)data.Rows[0][FeatureSet.LineSwitch.LevelTwoDelayTime];
        }
        else if (featureName == FeatureSet.LineSwitch.LevelTwoValue)
        {
            // Store the settings
            _tempData.LevelTwo.Value = (int)data.Rows[0][FeatureSet.LineSwitch.LevelTwoValue];
        }
    }

    #endregion
}
