/*
 * Moves the mode feature's settings between the view-model data, file storage and the device
 * script. GetFeatureData turns the live Model into named DataTable items, and SetFeatureData loads
 * those items into a clone that it validates and returns. Read, Write and Reset queue one script
 * call per item through ExecuteReadWriteFunction, each tagged with the item name. When a read
 * finishes, HandleFeatureDataReceived copies that item's table into TempModel. FullFunctionality
 * decides whether the mode-based linking item and the extra general and group columns are part of
 * the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Utility;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;

/// <summary>
/// Class implementing data handler for the Mode feature
/// </summary>
internal class ActiLumeModeDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Typed views of the base model and temporary model; each access casts, so a different data
    /// type behind the base would throw InvalidCastException here.
    /// </summary>
    ActiLumeModeViewModelData Model => (ActiLumeModeViewModelData)base.Model;
    ActiLumeModeViewModelData TempModel => (ActiLumeModeViewModelData)base.TempModel;

    /// <summary>
    /// Constructor to create the data handler instance
    /// </summary>
    public ActiLumeModeDataHandler(ActiLumeModeViewModel viewModel)
        : base(viewModel, FeatureSet.ActiLumeMode)
    {
    }      

    /// <summary>
    /// Checks for the validity of data in model before saving to storage
    /// </summary>
    public bool IsDataValidForSaving()
    {
        // Only the live Model is checked; TempModel is not considered.
        return this.Model.IsValid;
    }
   
    /// <summary>
    /// Gets the model as a <see cref="FeatureData"/> instance
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The base model is also cast to the view-model type here, because FullFunctionality and
        // the linking containers are read from that instance.
        var model = (ActiLumeModeViewModel)base.Model;

        var featureData = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        bool isModelValid = base.Model.IsValid;
        // On invalid data the user sees an error, and the FeatureData comes back with none of this
        // method's items added; no exception is raised.
        if (!isModelValid)
        {
            var errormsg = Strings.Invalid_Data_Value;
            string caption = null;
            this.InvokeErrorMessage(errormsg, caption);              
            return featureData;
        }

        // Items are added in a fixed order: general, group, mode-based linking (optional), then
        // group-based linking. Each is keyed by its item name, so the keys must stay distinct for
        // Add to succeed.
        var modeData = this.GetGeneralDataTable();
        var generalValues = new FeatureItemData
        {
            ItemName = FeatureSet.ActiLumeMode.GeneralValues,
            FeatureData = modeData,
        };
        featureData.ItemData.Add(generalValues.ItemName, generalValues);

        DataTable groupDt = GetGroupData();
        var groupValues = new FeatureItemData
        {
            ItemName = FeatureSet.ActiLumeMode.GroupValues,
            FeatureData = groupDt,
        };
        featureData.ItemData.Add(groupValues.ItemName, groupValues);

        // Mode-based linking is written only for full-functionality models, so files from reduced
        // models lack this item; SetFeatureData treats it as optional.
        if (model.FullFunctionality)
        {
            var modeBasedlinking = new FeatureItemData();
            var linkValuesMB = this.GetLinkingData(model.ModeBasedLinkingValues);
            modeBasedlinking.ItemName = FeatureSet.ActiLumeMode.ModeBasedLinking;
            modeBasedlinking.FeatureData = linkValuesMB;
            featureData.ItemData.Add(modeBasedlinking.ItemName, modeBasedlinking);                
        }

        var linkValuesGB = this.GetLinkingData(model.GroupBasedLinkingValues);
        var groupBasedlinking = new FeatureItemData
        {
            ItemName = FeatureSet.ActiLumeMode.GroupBasedLinking,
            FeatureData = linkValuesGB,
        };

        featureData.ItemData.Add(groupBasedlinking.ItemName, groupBasedlinking);
        return featureData;
    }        

    /// <summary>
    /// Updates the model from <see cref="FeatureData"/> instance 
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Mode-based linking is left out of this check on purpose, because it is optional; the
        // other three items are required, and missing any of them rejects the whole load with a
        // null result.
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.GeneralValues)
             || !data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.GroupValues)
             || !data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.GroupBasedLinking))
        {
            var errorMsg = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, base.FeatureId);
            string caption = null;
            this.InvokeErrorMessage(errorMsg, caption);
            return null;
        }

        // All updates go into a clone, so a load that throws midway leaves the live Model
        // untouched; the caller decides whether to adopt the returned copy.
        var tempModel = (ActiLumeModeViewModelData)Model.Clone();

        this.UpdateGeneralValues(tempModel, data);
        this.UpdateGroupValues(tempModel, data);

        // Both conditions must hold: the clone must support full functionality and the file must
        // contain the item. Otherwise the cloned mode-based link values are kept.
        if (tempModel.FullFunctionality)
        {
            if (data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.ModeBasedLinking))
            {
                var linkValuesMB = data.ItemData[FeatureSet.ActiLumeMode.ModeBasedLinking];
                this.UpdateModeBasedLinkData(linkValuesMB.FeatureData, tempModel);
            }
        }

        var linkValuesGB = data.ItemData[FeatureSet.ActiLumeMode.GroupBasedLinking];
        this.UpdateGroupBasedLinkData(linkValuesGB.FeatureData, tempModel);

        // Validation runs on the clone after every item is applied, so its state reflects the
        // merged result; it is returned even if it is invalid.
        tempModel.Validate();
        return tempModel;
    }

    /// <summary>
    /// Resets the configuration data for datahandler
    /// </summary>
    public override void ResetConfiguration()
    {
        // Each queued reset call is tagged with its item name, which is presumably how the script
        // labels its result; the mode-based linking reset follows the same FullFunctionality gate
        // as reading and writing.
        var modeScript = (ActiLumeModeScript)base.Script;

        base.ExecuteReadWriteFunction(() => modeScript.QueueModeCommand(Model.Mode,
            this.WriteNode), FeatureSet.ActiLumeMode.GeneralValues);

        base.ExecuteReadWriteFunction(() => modeScript.QueueChannelCommand(Model.Mode,
            this.WriteNode), FeatureSet.ActiLumeMode.GroupValues);

        if (Model.FullFunctionality)
        {
            base.ExecuteReadWriteFunction(() => modeScript.QueueModeLinkingCommand(Model.Mode,
                this.WriteNode), FeatureSet.ActiLumeMode.ModeBasedLinking);
        }

        base.ExecuteReadWriteFunction(() => modeScript.QueueGroupLinkingCommand(Model.Mode,
            this.WriteNode), FeatureSet.ActiLumeMode.GroupBasedLinking);      
    }

    /// <summary>
    /// Reads the configuration data for datahandler
    /// </summary>
    public override void ReadConfiguration()
    {
        // Each read is tagged with the item name that later comes back to
        // HandleFeatureDataReceived as featureName, so these names must match the branches there.
        var modeScript = (ActiLumeModeScript)base.Script;

        base.ExecuteReadWriteFunction(() => modeScript.QueueModeSettings(Model.Mode,
            this.ReadNode), FeatureSet.ActiLumeMode.GeneralValues);

        base.ExecuteReadWriteFunction(() => modeScript.QueueChannelSettings(Model.Mode,
            this.ReadNode), FeatureSet.ActiLumeMode.GroupValues);

        if (Model.FullFunctionality)
        {
            base.ExecuteReadWriteFunction(() => modeScript.QueueModeLinking(Model.Mode,
                this.ReadNode), FeatureSet.ActiLumeMode.ModeBasedLinking);
        }

        base.ExecuteReadWriteFunction(() => modeScript.QueueGroupLinking(Model.Mode,
            this.ReadNode), FeatureSet.ActiLumeMode.GroupBasedLinking);                 
    }

    /// <summary>
    /// Writes the configuration data for datahandler
    /// </summary>
    public override void WriteConfiguration()
    {
        var modeScript = (ActiLumeModeScript)base.Script;

        // The lambdas run later inside ExecuteReadWriteFunction, so GetGeneralData and the other
        // builders read Model at that time, not when WriteConfiguration is called.
        base.ExecuteReadWriteFunction(() => modeScript.QueueGeneralData(this.GetGeneralData(), Model.Mode,
            this.WriteNode), FeatureSet.ActiLumeMode.GeneralValues);

        base.ExecuteReadWriteFunction(() => modeScript.QueueGroupData(this.GetModeGroupParameters(), Model.Mode,
            this.WriteNode), FeatureSet.ActiLumeMode.GroupValues);

        if (Model.FullFunctionality)
        {
            // Mode-based link values go through QueueGroupData as a flat list of ints in parameter
            // order, while group-based links use their own QueueGroupBasedLinking call.
            base.ExecuteReadWriteFunction(() => modeScript.QueueGroupData(
                this.GetLinkDataFromModel(Model.ModeBasedLinkingValues), Model.Mode, this.WriteNode), FeatureSet.ActiLumeMode.ModeBasedLinking);
        }

        base.ExecuteReadWriteFunction(() => modeScript.QueueGroupBasedLinking(
            this.GetLinkDataFromModel(Model.GroupBasedLinkingValues), Model.Mode, this.WriteNode), FeatureSet.ActiLumeMode.GroupBasedLinking);
    }

    /// <summary>
    /// Dispatches on the item name of a finished read and writes the script's table into TempModel,
    /// not Model; names that match no branch are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        var data = base.Script.GetData(featureName);

        if (featureName == FeatureSet.ActiLumeMode.GeneralValues)
        {
            // Always reads row 0 and all eight columns, including the grace and retention columns,
            // whatever FullFunctionality is. The script's table must therefore carry every column,
            // and Field<T> throws on a missing column or a null value in a value-type field.
            this.TempModel.HoldTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.HoldTimer);
            this.TempModel.SmartTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.SmartTimer);
            this.TempModel.ProlongTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimer);
            this.TempModel.ProlongTimeBackgroundLevel.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel);
            this.TempModel.LightStatus.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.LightStatusOnPowerUp);
            this.TempModel.GraceTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.GraceTimer);
            this.TempModel.GraceFading.Value = data.Rows[0].Field<bool>(FeatureSet.ActiLumeMode.GraceFading);
            this.TempModel.RetentionTime.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.RetentionTime);
            return;
        }

        if (featureName == FeatureSet.ActiLumeMode.GroupValues)
        {
            // Row i maps to group parameter i, so the table needs at least as many rows as the
            // model has groups; unlike UpdateGroupValues, there is no row-count guard here.
            for (int i = 0; i < this.TempModel.GroupData.Parameters.Count; i++)
            {
                this.TempModel.GroupData.Parameters[i].OccupancyMode.Value = data.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupOccupancyMode);
                this.TempModel.GroupData.Parameters[i].DaylightOverride.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightOverride);
                this.TempModel.GroupData.Parameters[i].DaylightOffset.Value = data.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupDaylightOffset);
                this.TempModel.GroupData.Parameters[i].DaylightSwitching.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightSwitching);
                this.TempModel.GroupData.Parameters[i].DaylightRegulation.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightRegulation);
                this.TempModel.GroupData.Parameters[i].ActivateDaylightRegulation.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation);
            }
            return;
        }

        if (featureName == FeatureSet.ActiLumeMode.ModeBasedLinking)
        {
            this.UpdateModeBasedLinkData(data, this.TempModel);
            return;
        }

        if (featureName == FeatureSet.ActiLumeMode.GroupBasedLinking)
        {
            this.UpdateGroupBasedLinkData(data, this.TempModel);
            return;
        }
    }

    /// <summary>
    /// Builds the script's general-data object by a fixed field-to-property pairing, for example
    /// HoldTimer to Brightness and LightStatus to Delay. The script receives values under these
    /// property names, so changing a pair changes what is written to the device.
    /// </summary>
    private ActiLumeModeGeneralData GetGeneralData()
    {
        var data = new ActiLumeModeGeneralData
        {
            Brightness = this.Model.HoldTimer.Value,
            Intensity = this.Model.SmartTimer.Value,
            Warmth = this.Model.ProlongTimer.Value,
            Saturation = this.Model.GraceTimer.Value,
            Enabled = this.Model.GraceFading.Value,
            Duration = this.Model.ProlongTimeBackgroundLevel.Value,
            Delay = this.Model.LightStatus.Value,
            Speed = this.Model.RetentionTime.Value
        };

        return data;
    }
   

    /// <summary>
    /// Columns are added in the same order as the values in Rows.Add below, because Rows.Add
    /// matches values to columns by position. Without full functionality the table has five int
    /// columns and one row; with it, three more columns (two int, one bool) follow.
    /// </summary>
    private DataTable GetGeneralDataTable()
    {
        var dt = new DataTable(FeatureSet.ActiLumeMode.GeneralValues);
        dt.Columns.Add(FeatureSet.ActiLumeMode.HoldTimer, typeof(int));
        dt.Columns.Add(FeatureSet.ActiLumeMode.SmartTimer, typeof(int));
        dt.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimer, typeof(int));
        dt.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel, typeof(int));
        dt.Columns.Add(FeatureSet.ActiLumeMode.LightStatusOnPowerUp, typeof(int));
        if (Model.FullFunctionality)
        {
            dt.Columns.Add(FeatureSet.ActiLumeMode.GraceTimer, typeof(int));
            dt.Columns.Add(FeatureSet.ActiLumeMode.GraceFading, typeof(bool));
            dt.Columns.Add(FeatureSet.ActiLumeMode.RetentionTime, typeof(int));
        }

        // The row's value count must equal the column count chosen above, so both branches test
        // the same flag.
        if (Model.FullFunctionality)
        {
            dt.Rows.Add(Model.HoldTimer.Value,
            Model.SmartTimer.Value,
            Model.ProlongTimer.Value,
            Model.ProlongTimeBackgroundLevel.Value,
            Model.LightStatus.Value,
            Model.GraceTimer.Value,
            Model.GraceFading.Value,
            Model.RetentionTime.Value);
        }
        else
        {
            dt.Rows.Add(Model.HoldTimer.Value,
             Model.SmartTimer.Value,
             Model.ProlongTimer.Value,
             Model.ProlongTimeBackgroundLevel.Value,
             Model.LightStatus.Value);
        }

        return dt;
    }

    /// <summary>
    /// One row per group parameter, in parameter order, so row index is the group index when
    /// reading back. The offset value is fifth in each Rows.Add because its column is added fifth,
    /// even though readers fetch columns by name.
    /// </summary>
    private DataTable GetGroupData()
    {
        var dt = new DataTable();
        dt.Columns.Add(FeatureSet.ActiLumeMode.GroupOccupancyMode, typeof(int));
        dt.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOverride, typeof(bool));
        dt.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightSwitching, typeof(bool));
        dt.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightRegulation, typeof(bool));
        dt.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOffset, typeof(int));
        if (Model.FullFunctionality)
        {
            dt.Columns.Add(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation, typeof(bool));
        }

        foreach (var parameter in Model.GroupData.Parameters)
        {
            if (Model.FullFunctionality)
            {
                dt.Rows.Add(parameter.OccupancyMode.Value,
                parameter.DaylightOverride.Value,
                parameter.DaylightSwitching.Value,
                parameter.DaylightRegulation.Value,
                parameter.DaylightOffset.Value,
                parameter.ActivateDaylightRegulation.Value);
            }
            else
            {
                dt.Rows.Add(parameter.OccupancyMode.Value,
                parameter.DaylightOverride.Value,
                parameter.DaylightSwitching.Value,
                parameter.DaylightRegulation.Value,
                parameter.DaylightOffset.Value);
            }
        }

        return dt;
    }

    /// <summary>
    /// Copies all six group fields, including ActivateDaylightRegulation, whatever
    /// FullFunctionality is; the script receives one entry per group in model order.
    /// </summary>
    private List<FeatureActiLume.Scripts.ActiLumeModeGroupData> GetModeGroupParameters()
    {
        var dt = new List<FeatureActiLume.Scripts.ActiLumeModeGroupData>();

        foreach (var parameter in Model.GroupData.Parameters)
        {
            var data = new FeatureActiLume.Scripts.ActiLumeModeGroupData();
            data.GroupLevel = parameter.OccupancyMode.Value;
            data.GroupEnabled = parameter.DaylightOverride.Value;
            data.GroupDaylight = parameter.DaylightSwitching.Value;
            data.GroupOverride = parameter.DaylightRegulation.Value;
            data.GroupDimLevel = parameter.DaylightOffset.Value;
            data.GroupActive = parameter.ActivateDaylightRegulation.Value;
            dt.Add(data);
        }

        return dt;
    }

    private void UpdateGeneralValues(ActiLumeModeViewModelData tempModel, FeatureData data)
    {
        var generalValues = data.ItemData[FeatureSet.ActiLumeMode.GeneralValues];
        // The five base columns are required in row 0; a file without them throws from Field<T>.
        tempModel.LightStatus.Value = generalValues.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.LightStatusOnPowerUp);
        tempModel.ProlongTimer.Value = generalValues.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimer);
        tempModel.HoldTimer.Value = generalValues.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.HoldTimer);
        tempModel.SmartTimer.Value = generalValues.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.SmartTimer);
        tempModel.ProlongTimeBackgroundLevel.Value = generalValues.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel);
        // The three extra fields are read only when the clone supports them and the column exists.
        // A file saved without full functionality therefore loads into a full model and keeps the
        // clone's current values for those fields.
        if (tempModel.FullFunctionality)
        {
            if (generalValues.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.GraceTimer))
            {
                tempModel.GraceTimer.Value = generalValues.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.GraceTimer);
            }
            if (generalValues.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.GraceFading))
            {
                tempModel.GraceFading.Value = generalValues.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeMode.GraceFading);
            }
            if (generalValues.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.RetentionTime))
            {
                tempModel.RetentionTime.Value = generalValues.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.RetentionTime);
            }
        }
    }

    private void UpdateGroupValues(ActiLumeModeViewModelData tempModel, FeatureData data)
    {
        var groupValues = data.ItemData[FeatureSet.ActiLumeMode.GroupValues];
        // Loops over the model's group count and skips indexes past the table's last row. For
        // example, with 4 groups and 3 rows, group 3 keeps its cloned values, and rows beyond the
        // model's count are ignored.
        for (int i = 0; i < tempModel.GroupData.Parameters.Count; i++)
        {
            if (i < groupValues.FeatureData.Rows.Count)
            {
                tempModel.GroupData.Parameters[i].OccupancyMode.Value = groupValues.FeatureData.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupOccupancyMode);
                tempModel.GroupData.Parameters[i].DaylightOverride.Value = groupValues.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightOverride);
                tempModel.GroupData.Parameters[i].DaylightOffset.Value = groupValues.FeatureData.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupDaylightOffset);
                tempModel.GroupData.Parameters[i].DaylightSwitching.Value = groupValues.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightSwitching);
                tempModel.GroupData.Parameters[i].DaylightRegulation.Value = groupValues.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightRegulation);
                if (tempModel.FullFunctionality)
                {
                    // As with the general values, the activation column is optional so tables
                    // built without full functionality still load.
                    if (groupValues.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation))
                    {
                        tempModel.GroupData.Parameters[i].ActivateDaylightRegulation.Value = groupValues.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the <see cref="DataTable"/> object from the given container parameter
    /// </summary>
    /// <param name="linkValues">The container holding the link values
    /// </param>
    /// <returns>The <see cref="DataTable"/> with one row per link value</returns>
    private DataTable GetLinkingData(ContainerParameter<Parameter<int>> linkValues)
    {
        // The single int column is named StringLiterals.LinkValue, but the update methods read it
        // back by index 0, so the column position matters more than its name.
        var dt = new DataTable();

        dt.Columns.Add(StringLiterals.LinkValue, typeof(int));
        foreach (var val in linkValues.Parameters)
        {
            dt.Rows.Add(val.Value);
        }

        return dt;
    }


    private List<int> GetLinkDataFromModel(ContainerParameter<Parameter<int>> linkValues)
    {
        // Produces the same values as GetLinkingData, as a plain list for the script, in container
        // order.
        return linkValues.Parameters.Select(value => value.Value).ToList();
    }


    /// <summary>
    /// Row n sets link parameter n from column 0, which must hold a boxed int for the cast to
    /// succeed. The table may have fewer rows than parameters, which leaves trailing values
    /// unchanged, but not more, because the index would pass the end of the parameter list.
    /// </summary>
    private void UpdateModeBasedLinkData(DataTable linkValues, ActiLumeModeViewModelData model)
    {
        var index = 0;
        foreach (DataRow row in linkValues.Rows)
        {
            model.ModeBasedLinkingValues.Parameters[index].Value = (int)row[0];
            index = index + 1;
        }
    }

    /// <summary>
    /// Same positional mapping and row-count limit as UpdateModeBasedLinkData, applied to the
    /// group-based linking container.
    /// </summary>
    private void UpdateGroupBasedLinkData(DataTable linkValues, ActiLumeModeViewModelData model)
    {
        var index = 0;
        foreach (DataRow row in linkValues.Rows)
        {
            model.GroupBasedLinkingValues.Parameters[index].Value = (int)row[0];
            index = index + 1;
        }
    }
}
