using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureGenerics.Interfaces;
using FeatureGenerics;
using System;
using System.Linq;
using FeatureFenraraIndoor;

/// <summary>
/// Moves the thermal dimming settings between the view model, saved feature data and the driver
/// script. It depends on which script interfaces the script implements.
/// </summary>
internal class FenraraIndoorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public FenraraIndoorDataHandler(FENRARAIndoorViewModel model, IFeatures featureset)
        : base(model, featureset)
    { }

    /// <summary>
    /// Casts the base model. This assumes the handler was built with FENRARAIndoor view model data.
    /// </summary>
    private FENRARAIndoorViewModelData Model
    {
        get { return (FENRARAIndoorViewModelData)base.Model; }
    }
    private FENRARAIndoorViewModelData TempModel
    {
        get { return (FENRARAIndoorViewModelData)base.TempModel; }
    }
    /// <summary>
    /// Saving depends only on the current validation state of the model.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }
    /// <summary>
    /// The result always carries the feature id and version. It has no items when the model is
    /// invalid or saving is not allowed.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Prepare the return which contains the feature data
        FeatureData retData = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        // If data valid ...
        if (base.Model.IsValid)
        {
            // ... and is saving allowed ...
            if (allowSaving)
            {
                // ... create an empty table for the fenrara indoor values ...
                DataTable fenraraIndoorValues = this.GenerateEmptyFenraraIndoorDataTable();

                // ... and add the fenrara indoor values to it ...
                this.ParseModel(fenraraIndoorValues);

                // ... and add an item to the return containing all FENRARA Indoor values ...
                retData.ItemData.Add(FeatureSet.FenraraIndoor.Values, new FeatureItemData()
                {
                    ItemName = FeatureSet.FenraraIndoor.Values,
                    FeatureData = fenraraIndoorValues
                });

                // If LED light engines are available ...
                if (this.Model.HasLedLightEngines)
                {
                    // ... create the corresponding datatable called LedLightEnginesEnabled ...
                    DataTable ledLightEngineEnabledData = new DataTable(FeatureSet.FenraraIndoor.LedLightEnginesEnabled);

                    // ... add the LedLightEngineEnabled column to data table ...
                    ledLightEngineEnabledData.Columns.Add(FeatureSet.FenraraIndoor.LedLightEnginesEnabled, typeof(bool));

                    // ... add the feature values to view model ...
                    ledLightEngineEnabledData.Rows.Add(new object[] { Model.LightEnginesEnabled.Value });

                    // ... create the corresponding feature item ...
                    FeatureItemData ledLightEngineEnabledItemData = new FeatureItemData();

                    // ... and add the feature item.
                    ledLightEngineEnabledItemData.ItemName = FeatureSet.FenraraIndoor.LedLightEnginesEnabled;
                    ledLightEngineEnabledItemData.FeatureData = ledLightEngineEnabledData;
                    // The item is stored under its own name, so a load looks it up by
                    // LedLightEnginesEnabled.
                    retData.ItemData.Add(ledLightEngineEnabledItemData.ItemName, ledLightEngineEnabledItemData);
                }
            }
        }
        else // ... otherwise display an error message.
        {
            // Build the complete error message ...
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, base.FeatureId);

            // ... and invoke the error message function.
            base.InvokeErrorMessage(errorMessage, null);
        }

        // Hand it over to the data base.
        return retData;
    }
    /// <summary>
    /// Returns null when the data cannot be converted, when conversion throws, or when the values
    /// item is missing. Otherwise it returns a validated clone of the current model, and its
    /// configuration is taken from the data only when allowLoadingConfiguration is true.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Take the target version of the feature data ...
        int targetVersion = base.Model.FeatureVersion;

        // ... a converter instance ...
        IFeatureConversion conversion = new FeatureDataConverter();

        // ... and try to convert the data to the current format ...
        if (conversion.ConversionPossible(data, targetVersion))
        {
            // ... and convert the feature data.
            List<String> errors = new List<string>();
            try
            {
                // Conversion changes the data in place to the target version before any values are
                // read from it.
                conversion.ConvertData(
                    data,
                    targetVersion,
                    errors);
            }
            catch (Exception)
            {
                // Something went wrong while converting ...
                // ... so show a detailed error message and ...
                base.InvokeErrorMessage(
                    string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId),
                    null);

                // Null tells the caller that loading failed. The error message has already been
                // shown.
                return null;
            }
        }
        else // ... and forget it if conversion is not possible.
        {
            // Display an detailed error.
            base.InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    data.FeatureId,
                    data.FeatureVersion),
                null);

            // Return null due to break operation.
            return null;
        }

        // Try to extract feature data ...
        if (data.ItemData.ContainsKey(FeatureSet.FenraraIndoor.Values))
        {
            // Create the view model as named clone of the current view model ...
            FENRARAIndoorViewModelData feature = (FENRARAIndoorViewModelData)this.Model.Clone();

            // Access the values ...
            FeatureItemData item = data.ItemData[FeatureSet.FenraraIndoor.Values];

            // Check if feature is enabled and loading the enabled state is allowed ...
            if (allowLoadingEnabled == true && feature.HasEnabled == true)
            {
                // Check if feature value is available ...
                if (item.FeatureData.Columns.Contains(FenraraIndoorConstants.ColumnEnabled) == true)
                {
                    // ... and if it is ...
                    feature.FeatureEnabled = (bool)item.FeatureData.Rows[0][FenraraIndoorConstants.ColumnEnabled];
                }
            }

            // If loading the configuration is allowed ...
            if (allowLoadingConfiguration == true)
            {
                // ... and assign the resistance column to the resistance.
                FenraraIndoorResistance resistance = this.GetResistanceSetting(item.FeatureData);
                // IndexOf gives -1 when the resolved resistance is not an entry of
                // AvailableResistances, so the index is only valid when GetResistanceSetting found
                // a match.
                feature.SelectedResistanceIndex.Value = this.Model.AvailableResistances.IndexOf(resistance);

                // If led light engines are available ...
                if (feature.HasLedLightEngines)
                {
                    // Check if value of light engines is available ...
                    if (data.ItemData.ContainsKey(FeatureSet.FenraraIndoor.LedLightEnginesEnabled))
                    {
                        // ... and if it is ...
                        FeatureItemData ledLightEngineEnabledItemData = data.ItemData[FeatureSet.FenraraIndoor.LedLightEnginesEnabled];
                        // This is read only when the model has LED light engines and the data
                        // contains the item. Otherwise the cloned value stays.
                        feature.LightEnginesEnabled.Value = (bool)ledLightEngineEnabledItemData.FeatureData.Rows[0][FeatureSet.FenraraIndoor.LedLightEnginesEnabled];
                    }
                }

                // The beta and resistance values must be set before the resistance limits below
                // are built from this feature.
                feature.BetaValue.Value = (int)item.FeatureData.Rows[0][FenraraIndoorConstants.ColumnBeta];
                feature.ResistanceValue.Value = (int)item.FeatureData.Rows[0][FenraraIndoorConstants.ColumnResistance];

                // Apply the resistance limits to the schedule if this is the fenrara indoor feature ...
                if (base.FeatureId == FeatureSet.FenraraIndoor.FeatureId)
                {
                    // This must run after BetaValue and ResistanceValue are taken from the file,
                    // because the limits are built from them. It must also run before the dim
                    // level and temperature points are assigned, so those values are set against
                    // the limits of the loaded sensor.
                    ResistanceHelper.ApplyResistanceLimits(feature.Schedule, ResistanceHelper.BuildResistance(feature));
                }

                // ... take the dim level ...
                feature.Schedule.DimLevel.Value = (int)item.FeatureData.Rows[0][FenraraIndoorConstants.ColumnDim];

                // ... and take dim on, dim off and turn off values.
                feature.Schedule.RStartDim.Value = (int)item.FeatureData.Rows[0][FenraraIndoorConstants.ColumnStartDim];
                feature.Schedule.RStopDim.Value = (int)item.FeatureData.Rows[0][FenraraIndoorConstants.ColumnStopDim];
                // The turn off value is read only when the model has a turn off point. Otherwise
                // RTurnOff keeps the value cloned from the current model, even though the saved
                // table always has that column.
                if (feature.HasTurnOffPoint.Value) { feature.Schedule.RTurnOff.Value = (int)item.FeatureData.Rows[0][FenraraIndoorConstants.ColumnTurnOff]; }
            }

            // Validate the view model without sending warnings ...
            feature.Validate();

            // Hand it back to data base.
            return feature;
        }
        else
        {
            // Return null due to break operation.
            return null;
        }
    }
    /// <summary>
    /// Nothing is read when the script does not implement EnabledFeature.
    /// </summary>
    public override void ReadEnabled()
    {
        // Before accessing scripting layer check for type of script.
        if (this.Script is EnabledFeature fenraraScriptV3)
        {
            // Access the script v3 and read out the enabled state.
            base.ExecuteReadWriteFunction(() => fenraraScriptV3.ReadEnabled(ReadNode), FeatureSet.FenraraIndoor.Enabled);
        }
    }
    /// <summary>
    /// The cast throws InvalidCastException when the script is not an FenraraIndoorScript. The V4 and
    /// V2 reads run only when the script also implements those interfaces.
    /// </summary>
    public override void ReadConfiguration()
    {
        // Before accessing the scripting layer check for type of script ...
        FenraraIndoorScript fenraraScript = (FenraraIndoorScript)this.Script;

        // If V4 interface is available ...
        if (this.Script is NtcSettingFeature fenraraScriptV4)
        {
            // Read the configuration.
            base.ExecuteReadWriteFunction(() => fenraraScriptV4.RefreshNode(this.ReadNode), FeatureSet.FenraraIndoor.SelectedNtcSetting);
        }

        // If V2 interface is available ...
        if (this.Script is ResistanceFeature fenraraScriptV2)
        {
            // Read base resistance and beta value.
            base.ExecuteReadWriteFunction(() => fenraraScriptV2.ReadResistance(this.ReadNode), FeatureSet.FenraraIndoor.Resistance);
        }

        // Temperature points and dim level are always read, after the optional NTC setting and
        // resistance reads.
        base.ExecuteReadWriteFunction(() => fenraraScript.RefreshTempValues(ReadNode), FeatureSet.FenraraIndoor.TempValues);
        base.ExecuteReadWriteFunction(() => fenraraScript.RefreshDimLevel(ReadNode), FeatureSet.FenraraIndoor.DimLevel);
    }
    public override void WriteEnabled()
    {
        // Before accessing scripting layer check for type of script.
        if (this.Script is EnabledFeature fenraraScriptV3)
        {
            // Access the script v3 and write the enabled state.
            base.ExecuteReadWriteFunction(() => fenraraScriptV3.WriteEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.FenraraIndoor.Enabled);
        }
    }
    public override void WriteConfiguration()
    {
        // Before accessing the scripting layer check for type of script.
        FenraraIndoorScript fenraraScript = (FenraraIndoorScript)this.Script;

        // Take the current schedule values.
        int dimStart = Model.Schedule.RStartDim.Value;
        // The schedule values are copied into locals before the write lambdas are built, so each
        // lambda captures the values as they were at this point.
        int dimStop = Model.Schedule.RStopDim.Value;
        int switchOff = Model.Schedule.RTurnOff.Value;
        int dimLevel = Model.Schedule.DimLevel.Value;

        // If the switch off point is available ...
        if (Model.HasTurnOffPoint.Value)
        {
            // ... write all dimming values.
            base.ExecuteReadWriteFunction(
                () => fenraraScript.SetTempSwitchRange(
                    dimStart,
                    dimStop,
                    switchOff,
                    this.WriteNode),
                FeatureSet.FenraraIndoor.TempValues);
        }
        else // ... and leave turn off point away otherwise.
        {
            // Write the dim on and dim off values ...
            base.ExecuteReadWriteFunction(
                () => fenraraScript.SetTempRange(
                    dimStart,
                    dimStop,
                    this.WriteNode),
                FeatureSet.FenraraIndoor.TempValues);
        }

        // Take dim level also.
        base.ExecuteReadWriteFunction(
            () => fenraraScript.SetDimLevel(
                dimLevel,
                this.WriteNode),
            FeatureSet.FenraraIndoor.DimLevel);

        // Before accessing scripting layer check for type of script ...
        if (this.Script is ResistanceFeature fenraraScriptV2)
        {
            // These are copied into locals for the same reason as the schedule values above.
            int resistance = Model.ResistanceValue.Value;
            int betaValue = Model.BetaValue.Value;

            // ... and set the beta and resistance values ...
            base.ExecuteReadWriteFunction(
                () => fenraraScriptV2.WriteResistance(
                    resistance,
                    betaValue,
                    this.WriteNode),
                FeatureSet.FenraraIndoor.Resistance);
        }

        // Check for type of script ...
        if (this.Script is NtcSettingFeature fenraraScriptV4)
        {
            // Check if selected resistance already exists in available resistance options ...
            if (Model.SelectedResistanceIndex.Value >= this.Model.AvailableResistances.Count)
            {
                // ... or this index is out of range and exception is thrown.
                throw new ArgumentOutOfRangeException(FeatureFenraraIndoor.Strings.LocalizedText31);
            }

            // Get configuration value form enumeration.
            FenraraIndoorResistance resistance = this.Model.AvailableResistances[Model.SelectedResistanceIndex.Value];
            // When LED light engines are enabled, this yields the engine setting whatever
            // resistance is selected.
            NtcSetting selectedsetting = this.GetNtcSetting(resistance.Name, this.Model.LightEnginesEnabled.Value);

            // Write selected configuration option.
            base.ExecuteReadWriteFunction(() => fenraraScriptV4.ApplyNtcSetting(selectedsetting, this.WriteNode), FeatureSet.FenraraIndoor.SelectedNtcSetting);
        }
    }
    /// <summary>
    /// Received driver values go into TempModel, not Model. Only the feature named by featureName
    /// is updated, and an unknown name changes nothing.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Read out data from launcher.
        DataTable dtData = base.Script.GetData(featureName);

        // If value is available ...
        if (featureName == FeatureSet.FenraraIndoor.TempValues)
        {
            // Check if switch off point is available ...
            if (this.Model.HasTurnOffPoint.Value == true)
            {
                // ... if it is, read out all values at once.
                TempModel.Schedule.RStartDim.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnStartDim);
                // The shape of the received table follows the current model's HasTurnOffPoint. The
                // turn off column is read only when that flag is set.
                TempModel.Schedule.RStopDim.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnStopDim);
                TempModel.Schedule.RTurnOff.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnTurnOff);
            }
            else // ... or read only the dim on and dim off values.
            {
                TempModel.Schedule.RStartDim.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnStartDim);
                TempModel.Schedule.RStopDim.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnStopDim);
            }
        }
        else if (featureName == FeatureSet.FenraraIndoor.DimLevel)
        {
            // Read out dim level und hand it over to calculated temporary setting.
            TempModel.Schedule.DimLevel.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnDim);
        }
        else if (featureName == FeatureSet.FenraraIndoor.Resistance)
        {
            // Resistance and beta are both set before the limits are built from the temporary
            // model.
            TempModel.ResistanceValue.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnResistance);
            TempModel.BetaValue.Value = dtData.Rows[0].Field<Int32>(FenraraIndoorConstants.ColumnBeta);

            // Check if this is the fenrara indoor feature ...
            if (base.FeatureId == FeatureSet.FenraraIndoor.FeatureId)
            {
                // ... and if, apply the resistance limits to the temporary schedule.
                ResistanceHelper.ApplyResistanceLimits(TempModel.Schedule,
                    ResistanceHelper.BuildResistance(TempModel));
            }
        }
        else if (featureName == FeatureSet.FenraraIndoor.Enabled)
        {
            // Assign incoming enabled status ...
            TempModel.FeatureEnabled = dtData.Rows[0].Field<bool>(FeatureSet.FenraraIndoor.Enabled);
        }
        else if (featureName == FeatureSet.FenraraIndoor.SelectedNtcSetting)
        {
            // Read out incoming ledlight setting ...
            NtcSetting selectedSetting = dtData.Rows[0].Field<NtcSetting>(FeatureSet.FenraraIndoor.SelectedNtcSetting);
            // ...and parse it to the temporary model.
            this.SetLedLightAndResistanceOptions(selectedSetting, this.TempModel);

            // Check if recalculation is necessary ...
            if (base.FeatureId == FeatureSet.FenraraIndoor.FeatureId)
            {
                // ... and apply the resistance limits to the temporary schedule.
                ResistanceHelper.ApplyResistanceLimits(TempModel.Schedule,
                    ResistanceHelper.BuildResistance(TempModel));
            }
        }
    }
    #region Private functions.
    /// <summary>
    /// Generic private function that generates an empty fenrara indoor datatable.
    /// </summary>
    /// <returns>The empty fenrara indoor datatable.</returns>
    private DataTable GenerateEmptyFenraraIndoorDataTable()
    {
        // Create a new data table ...
        DataTable table = new DataTable();

        // ... add all necessary columns ...
        table.Columns.Add(FenraraIndoorConstants.ColumnDim, typeof(Int32));
        // The columns are filled by position in ParseModel, so adding, removing or reordering a
        // column here needs the same change there.
        table.Columns.Add(FenraraIndoorConstants.ColumnStartDim, typeof(Int32));
        table.Columns.Add(FenraraIndoorConstants.ColumnStopDim, typeof(Int32));
        table.Columns.Add(FenraraIndoorConstants.ColumnTurnOff, typeof(Int32));
        table.Columns.Add(FenraraIndoorConstants.ColumnResistance, typeof(Int32));
        table.Columns.Add(FenraraIndoorConstants.ColumnBeta, typeof(Int32));

        // If we are using the old version ...
        if (base.Model.HasEnabled == true)
        {
            // ... add the enabled column ...
            table.Columns.Add(FenraraIndoorConstants.ColumnEnabled, typeof(bool));
        }

        // and the resistance column has to be added ...
        table.Columns.Add(FenraraIndoorConstants.ColumnNtcSetting, typeof(string));

        // Return the table.
        return table;
    }
    /// <summary>
    /// Generic private function that parses all view model values into the datatable.
    /// </summary>
    /// <param name="table">The dattable where all the values should be stored.</param>
    private void ParseModel(DataTable table)
    {
        // Take all values from current view model ...
        List<object> values = new List<object>()
        {
            Model.Schedule.DimLevel.Value,
            Model.Schedule.RStartDim.Value,
            Model.Schedule.RStopDim.Value,
            Model.Schedule.RTurnOff.Value
        };

        // ... and add resistance ...
        values.Add(Model.ResistanceValue.Value);

        // ... and beta values ...
        values.Add(Model.BetaValue.Value);

        // ... if we are using the old version provide the enabled status.
        if (base.Model.HasEnabled == true)
        {
            // Values are added by position, so this order must match the column order of
            // GenerateEmptyFenraraIndoorDataTable. Enabled goes between beta and the NTC setting only
            // when HasEnabled adds that column.
            values.Add(Model.FeatureEnabled);
        }

        // Select the value from available resistance over selected index ...
        values.Add(this.Model.AvailableResistances[Model.SelectedResistanceIndex.Value].Name.ToString());

        // ... and add it to the datatable.
        table.Rows.Add(values.ToArray());
    }
    /// <summary>
    /// Generic private function that reads out the stored resistance option from the feature datatable.
    /// </summary>
    /// <param name="table">The datatable the read out values from.</param>
    /// <returns>The matching resistance.</returns>
    private FenraraIndoorResistance GetResistanceSetting(DataTable table)
    {
        // Read out the incoming option to find the right resistance.
        FENRARAIndoorViewModelData.NtcOptions option = default(FENRARAIndoorViewModelData.NtcOptions);
        try
        {
            // Enum.Parse throws ArgumentException for a name that is not an NtcOptions member.
            // That case falls back to Custom below.
            option = (FENRARAIndoorViewModelData.NtcOptions)Enum.Parse(typeof(FENRARAIndoorViewModelData.NtcOptions), (string)table.Rows[0][FenraraIndoorConstants.ColumnNtcSetting]);
        }
        catch (ArgumentException)
        {
            base.InvokeErrorMessage(FeatureFenraraIndoor.Strings.LocalizedText01, null);
            option = FENRARAIndoorViewModelData.NtcOptions.Custom;
        }

        // SingleOrDefault throws if two available resistances share the same name, and returns
        // null if none matches.
        FenraraIndoorResistance resistance = this.Model.AvailableResistances.SingleOrDefault((x) => x.Name == option);
        // If no element can be found in linq query, we set the resistance to the custom value.
        // This may result in failing data read due to corrupt file.
        if (!(resistance != null))
        {
            base.InvokeErrorMessage(FeatureFenraraIndoor.Strings.LocalizedText01, null);
            // This is still null when the list has no Custom entry. Callers then get null back.
            resistance = this.Model.AvailableResistances.SingleOrDefault((x) => x.Name == FENRARAIndoorViewModelData.NtcOptions.Custom);
        }
        // The caller looks this value up in AvailableResistances to get an index, so the returned
        // object must be one of its entries.
        return resistance;
    }
    /// <summary>
    /// Generic private function that reads out the NtcSetting to build the resistance and ledlight settings.
    /// </summary>
    /// <param name="selectedOption">The selected option the resistance built from.</param>
    /// <param name="ledLightEnginesEnabled">Are the led light engines enabled.</param>
    /// <returns>The corresponding option.</returns>
    private NtcSetting GetNtcSetting(FENRARAIndoorViewModelData.NtcOptions selectedOption, bool ledLightEnginesEnabled)
    {
        if (ledLightEnginesEnabled)
        {
            // LED light engines take precedence over the selected resistance option. When they are
            // enabled, the option is ignored and never reaches the switch below.
            return NtcSetting.LedLightEnignes;
        } 

        // This maps the view model option onto the driver setting one to one. Any option not
        // listed here throws, so new NtcOptions values need a case.
        switch (selectedOption)
        {
            case FENRARAIndoorViewModelData.NtcOptions.Ntc1:
                return NtcSetting.Ntc1;
            case FENRARAIndoorViewModelData.NtcOptions.Ntc2:
                return NtcSetting.Ntc2;
            case FENRARAIndoorViewModelData.NtcOptions.Ntc3:
                return NtcSetting.Ntc3;
            case FENRARAIndoorViewModelData.NtcOptions.Ntc4:
                return NtcSetting.Ntc4;
            case FENRARAIndoorViewModelData.NtcOptions.Custom:
                return NtcSetting.Custom;
            default:
                throw new System.ArgumentOutOfRangeException(FeatureFenraraIndoor.Strings.LocalizedText09);
        }
    }
    /// <summary>
    /// Generic private function that reads out the ntc setting and resistance from driver to build up the interface.
    /// </summary>
    /// <param name="selectedSetting">The selected ntc setting we have to map.</param>
    /// <param name="model">The model whose options are set.</param>
    private void SetLedLightAndResistanceOptions(NtcSetting selectedSetting, FENRARAIndoorViewModelData model)
    {
        // Led light engines need no resistance selection.
        if (selectedSetting == NtcSetting.LedLightEnignes)
        {
            // The resistance index is left unchanged here. Only the engine flag tells the caller
            // that LED light engines are in use.
            model.LightEnginesEnabled.Value = true;
            return;
        }

        FENRARAIndoorViewModelData.NtcOptions selectedOption = default(FENRARAIndoorViewModelData.NtcOptions);
        // The engine flag is cleared before the switch, so it is already false when an unmapped
        // setting throws.
        model.LightEnginesEnabled.Value = false;

        switch (selectedSetting)
        {
            case NtcSetting.Ntc1:
                selectedOption = FENRARAIndoorViewModelData.NtcOptions.Ntc1;
                break;
            case NtcSetting.Ntc2:
                selectedOption = FENRARAIndoorViewModelData.NtcOptions.Ntc2;
                break;
            case NtcSetting.Ntc3:
                selectedOption = FENRARAIndoorViewModelData.NtcOptions.Ntc3;
                break;
            case NtcSetting.Ntc4:
                selectedOption = FENRARAIndoorViewModelData.NtcOptions.Ntc4;
                break;
            // An unknown driver setting is shown as the Custom option, so it can still be selected
            // in the list.
            case NtcSetting.Unknown:
            case NtcSetting.Custom:
                selectedOption = FENRARAIndoorViewModelData.NtcOptions.Custom;
                break;
            default:
                throw new System.ArgumentOutOfRangeException(FeatureFenraraIndoor.Strings.LocalizedText09);
        }

        FenraraIndoorResistance resistance = this.Model.AvailableResistances.SingleOrDefault((x) => x.Name == selectedOption);
        // When the option has no matching entry, the index is set to Count, one past the last
        // entry. WriteConfiguration rejects any index at or above Count, so this value keeps an
        // unknown setting from being written back.
        model.SelectedResistanceIndex.Value = resistance != null ? this.Model.AvailableResistances.IndexOf(resistance) : model.AvailableResistances.Count;
    }
    #endregion
}
