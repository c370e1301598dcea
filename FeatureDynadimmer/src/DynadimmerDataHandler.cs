/*
 * Moves dimming-schedule feature settings between a view model, saved feature files and device
 * scripts. For files, GetFeatureData packs the model into named single-table items, and
 * SetFeatureData checks version, required items and device limits before filling a cloned model.
 * For devices, the Read and Write methods queue one script action per item under its
 * FeatureSet.Dynadim name, and HandleFeatureDataReceived uses that same name to route returned
 * tables into TempModel. Two ConvertSchedule overloads turn scenes into rows of Hours, Minutes,
 * Power, FadeTime and, for Tw devices, CctPower, and back again, mapping a CctPower of -1 to 255
 * and back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;

using DeviceLayerInterface;

using FeatureDynadimmer;

using NetworkLayout;

using Utility;

internal class DynadimmerDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Construction

    /// <summary>
    /// Subscribes to the view model's demo event, so each demo power level change resets the state
    /// and, for a DALI write node, sends that level at once.
    /// </summary>
    public DynadimmerDataHandler(DynadimmerViewModel viewModel)
        : base(viewModel, FeatureSet.Dynadim)
    {
        viewModel.DemoPowerLevelChanged += new EventHandler<DemoEventArgs>(demoPowerLevelChangedHandler);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Typed view of the base model; the cast throws InvalidCastException if the base holds another
    /// model type.
    /// </summary>
    private DynadimmerViewModelData Model
    {
        get { return (DynadimmerViewModelData)(base.Model); }
    }

    /// <summary>
    /// Typed view of the base temporary model, which HandleFeatureDataReceived fills from device
    /// reads instead of the live Model.
    /// </summary>
    private DynadimmerViewModelData TempModel
    {
        get { return (DynadimmerViewModelData)(base.TempModel); }
    }

    #endregion

    #region IFileDataHandler Members

    /// <summary>
    /// Saving is allowed exactly when the base model passes its own validation; GetFeatureData
    /// repeats this check.
    /// </summary>
    public Boolean IsDataValidForSaving()
    {
        return (base.Model.IsValid);
    }

    /// <summary>
    /// Returns a FeatureData that keeps the id, extension and version even when it holds no items,
    /// as it does when the model is invalid or allowSaving is false.
    /// </summary>
    public FeatureData GetFeatureData(Boolean allowSaving)
    {
        FeatureData retVal = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (this.Model.IsValid)
        {
            if (allowSaving)
            {
                // Enabled and Override are optional items, written only when the device has them.
                // Scenes, TimeBased and MidnightLine are always written, and SetFeatureData
                // rejects a file without those three.
                if (Model.HasEnabled)
                {
                    DataTable enabledTable = new DataTable(FeatureSet.Dynadim.Enabled);
                    enabledTable.Columns.Add(FeatureSet.Dynadim.Enabled, typeof(Boolean));
                    FeatureItemData itemData = new FeatureItemData()
                    {
                        ItemName = FeatureSet.Dynadim.Enabled,
                        FeatureData = enabledTable
                    };

                    // Each item is a one-column, one-row table whose table and column names both
                    // equal the item key, which is how the loading code reads them back with
                    // Rows[0][key].
                    enabledTable.Rows.Add(new Object[] { this.Model.FeatureEnabled });
                    retVal.ItemData.Add(itemData.ItemName, itemData);
                }

                // This call also rewrites any scene CctPower of -1 to 255 in the live model, not
                // just in the table.
                DataTable scenesTable = ConvertSchedule(Model);

                FeatureItemData scenesItem = new FeatureItemData()
                {
                    ItemName = FeatureSet.Dynadim.Scenes,
                    FeatureData = scenesTable
                };
                retVal.ItemData.Add(scenesItem.ItemName, scenesItem);

                DataTable timeBasedTable = new DataTable(FeatureSet.Dynadim.TimeBased);
                timeBasedTable.Columns.Add(FeatureSet.Dynadim.TimeBased, typeof(Boolean));
                timeBasedTable.Rows.Add(new Object[] { this.Model.TimeBased.Value });
                FeatureItemData timeBasedItem = new FeatureItemData()
                {
                    ItemName = FeatureSet.Dynadim.TimeBased,
                    FeatureData = timeBasedTable
                };
                retVal.ItemData.Add(timeBasedItem.ItemName, timeBasedItem);

                DataTable midnightTable = new DataTable(FeatureSet.Dynadim.MidnightLine);
                midnightTable.Columns.Add(FeatureSet.Dynadim.MidnightLine, typeof(Int32));
                midnightTable.Rows.Add(new Object[] { this.Model.MidnightOffset.Value });
                FeatureItemData midnightItem = new FeatureItemData()
                {
                    ItemName = FeatureSet.Dynadim.MidnightLine,
                    FeatureData = midnightTable
                };
                retVal.ItemData.Add(midnightItem.ItemName, midnightItem);

                if (Model.HasOverride)
                {
                    DataTable overrideTable = new DataTable(FeatureSet.Dynadim.Override);
                    overrideTable.Columns.Add(FeatureSet.Dynadim.Override, typeof(Boolean));
                    overrideTable.Rows.Add(new Object[] { this.Model.OverrideEnabled.Value });
                    FeatureItemData overrideItem = new FeatureItemData()
                    {
                        ItemName = FeatureSet.Dynadim.Override,
                        FeatureData = overrideTable
                    };
                    retVal.ItemData.Add(overrideItem.ItemName, overrideItem);
                }

            }
        }
        else
        {
            // An invalid model is reported, not thrown, and the caller still gets the empty
            // FeatureData.
            String error = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(error);
        }
        return retVal;
    }

    /// <summary>
    /// Returns a new validated model built from a clone, or null after reporting the reason. The
    /// live Model is never changed here, so a failed load leaves the current settings untouched.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, Boolean allowLoadingEnabled, Boolean allowLoadingConfiguration)
    {
        // Version conversion runs first so that every later check reads data already in the target
        // version's layout.
        if (CheckFeatureData(data, base.Model.FeatureVersion))
        {
            // Only after this check may TimeBased, Scenes and MidnightLine be read from data by
            // key without a lookup failure.
            if (CheckScheduleFeatureData(data))
            {
                /// we use a temporary model to store values and validate it before updating the
                /// actual model
                DynadimmerViewModelData tempModel = (DynadimmerViewModelData)Model.Clone();

                // A file lacking Enabled or Override is only rejected when the device model
                // expects that item.
                if (IsEnabledFeatureDataMissing(data, tempModel))
                {
                    InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
                    return (null);
                }

                if (IsOverrideFeatureDataMissing(data, tempModel))
                {
                    InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
                    return (null);
                }

                // Short-circuit order matters: if the schedule is invalid, Enabled is not loaded.
                // Each of the two methods reports its own error, so no message is added here.
                if (IsScheduleFeatureDataInvalid(data, tempModel) || SetEnabledFeatureData(allowLoadingEnabled, data, tempModel) == false)
                {
                    return (null);
                }

                SetNonScheduleFeatureData(allowLoadingConfiguration, data, tempModel);

                // TimeBased is set up from the loaded values before Validate, so validation sees
                // the final time-based state.
                tempModel.InitTimeBasedValue();
                tempModel.Validate();

                return (tempModel);
            }
            else
            {
                String error = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(error);
                return (null);
            }
        }
        else
            return (null);
    }

    #endregion

    #region Methods: FileDataHandler

    /// <summary>
    /// Queues one device read per item. The names passed as the second argument are the same keys
    /// HandleFeatureDataReceived later branches on.
    /// </summary>
    public override void ReadConfiguration()
    {
        DynadimScript dynadimScript = (DynadimScript)base.Script;

        ExecuteReadWriteFunction
        (
            () => { dynadimScript.QueueMinDimLevelWrite(base.ReadNode); },
            FeatureSet.Dynadim.MinDimLevel
        );

        ExecuteReadWriteFunction
        (
            () => { dynadimScript.QueueMidnightLineWrite(base.ReadNode); },
            FeatureSet.Dynadim.MidnightLine
        );

        // The scene read is bounded by the model's MaxNumberOfScenes, the same limit that file
        // loading enforces.
        ExecuteReadWriteFunction
        (
            () => { dynadimScript.QueueScenesWrite(base.ReadNode, Model.MaxNumberOfScenes); },
            FeatureSet.Dynadim.Scenes
        );

        // Only dual-mode devices store a separate TimeBased flag. For other types it is derived
        // after the scene read instead.
        if (Model.TimeBasedType == DynadimTimeBased.Dual)
        {
            ExecuteReadWriteFunction
            (
                () => { dynadimScript.QueueTimeBasedWrite(base.ReadNode); },
                FeatureSet.Dynadim.TimeBased
            );
        }

        if (Model.HasOverride)
        {
            // Override needs the script to also be a DynadimOverrideHandler; if the model claims
            // override support and the script is not one, reading stops with InvalidCastException.
            DynadimOverrideHandler scriptV2 = base.Script as DynadimOverrideHandler;
            if (scriptV2 == null)
            {
                throw (new InvalidCastException(String.Format(FeatureDynadimmer.Strings.LocalizedString11, typeof(DynadimOverrideHandler))));
            }
            ExecuteReadWriteFunction
            (
                () => { scriptV2.RefreshOverrideState(base.ReadNode); },
                FeatureSet.Dynadim.Override
            );
        }
    }

    public override void ReadEnabled()
    {
        if (Model.HasEnabled)
        {
            // Unlike WriteEnabled, a script that is not a DynadimFeature is skipped here without
            // error.
            DynadimFeature scriptV1 = base.Script as DynadimFeature;

            if (scriptV1 != null)
            {
                ExecuteReadWriteFunction
                (
                    () => { scriptV1.ClearEnabledAndRead(base.ReadNode); },
                    FeatureSet.Dynadim.Enabled
                );
            }
        }
    }

    /// <summary>
    /// Mirrors ReadConfiguration for MidnightLine, Scenes, TimeBased and Override, using the same
    /// conditions on time-based type and override support.
    /// </summary>
    public override void WriteConfiguration()
    {
        DynadimScript script = (DynadimScript)base.Script;

        ExecuteReadWriteFunction
        (
            () => { script.QueueMidnightLineSetting(Model.MidnightOffset.Value, base.WriteNode); },
            FeatureSet.Dynadim.MidnightLine
        );

        ExecuteReadWriteFunction
        (
            () => { script.ApplyScenes(ConvertScheduleToScriptScenes(Model), base.WriteNode, this.Model.MaxNumberOfScenes); },
            FeatureSet.Dynadim.Scenes
        );

        if (Model.TimeBasedType == DynadimTimeBased.Dual)
        {
            ExecuteReadWriteFunction
            (
                () => { script.QueueTimeBasedFlagWrite(Model.TimeBased.Value, base.WriteNode); },
                FeatureSet.Dynadim.TimeBased
            );
        }

        if (Model.HasOverride)
        {
            DynadimOverrideHandler scriptV2 = base.Script as DynadimOverrideHandler;
            if (scriptV2 == null)
            {
                throw (new InvalidCastException(String.Format(FeatureDynadimmer.Strings.LocalizedString11, typeof(DynadimOverrideHandler))));
            }
            ExecuteReadWriteFunction
            (
                () => { scriptV2.UpdateOverrideState(Model.OverrideEnabled.Value, base.WriteNode); },
                FeatureSet.Dynadim.Override
            );
        }
    }

    public override void WriteEnabled()
    {
        if (Model.HasEnabled)
        {
            // A direct cast, so a script of another type throws InvalidCastException here.
            DynadimFeature script = (DynadimFeature)base.Script;

            ExecuteReadWriteFunction
            (
                () => { script.SetEnabledAndQueue(Model.FeatureEnabled, base.WriteNode); },
                FeatureSet.Dynadim.Enabled
            );
        }
    }

    /// <summary>
    /// Routes one finished read into TempModel by feature name. Each branch except Scenes assumes
    /// the script's table has at least one row and the value column named after the feature.
    /// </summary>
    public override void HandleFeatureDataReceived(String featureName)
    {
        DataTable table = base.Script.GetData(featureName);

        if (featureName == FeatureSet.Dynadim.Enabled)
        {
            TempModel.FeatureEnabled = (Boolean)(table.Rows[0][FeatureSet.Dynadim.Enabled]);
        }
        else if (featureName == FeatureSet.Dynadim.MidnightLine)
        {
            TempModel.MidnightOffset.Value = table.Rows[0].Field<Int32>(FeatureSet.Dynadim.MidnightLine);
        }
        else if (featureName == FeatureSet.Dynadim.MinDimLevel)
        {
            TempModel.MinDimLevel.Value = table.Rows[0].Field<Int32>(FeatureSet.Dynadim.MinDimLevel);
        }
        else if (featureName == FeatureSet.Dynadim.Scenes)
        {
            // The copy is renamed to Scenes so it has the same table name as a schedule table
            // built by GetFeatureData.
            DataTable copiedTable = table.Copy();
            copiedTable.TableName = FeatureSet.Dynadim.Scenes;
            TempModel.Schedule.Copy(ConvertSchedule(copiedTable));

            // A row whose ScheduleCctPower flag is false marks the read as recoverably incomplete
            // rather than failed.
            RecoverableErrorDetectedDuringRead = !CheckMissingFieldsInSchedule(copiedTable);

            // Must run after the schedule copy, because it inspects and may clear the scenes just
            // loaded.
            CleanUpAfterScheduleLoad();

            // Non-dual devices get no separate TimeBased read, so the value is initialised here
            // from the loaded scenes.
            if (Model.TimeBasedType != DynadimTimeBased.Dual)
            {
                TempModel.InitTimeBasedValue();
            }

            // The scene count is optional extra data; it is applied only when the script has a
            // non-empty NumberOfScenes table.
            table = base.Script.GetData(FeatureSet.Dynadim.NumberOfScenes);

            if (table != null)
            {
                if (table.Rows.Count > 0)
                {
                    TempModel.NumberOfScenes = table.Rows[0].Field<Int32>(FeatureSet.Dynadim.NumberOfScenes);
                }
            }
        }
        else if (featureName == FeatureSet.Dynadim.Override)
        {
            TempModel.OverrideEnabled.Value = table.Rows[0].Field<Boolean>(FeatureSet.Dynadim.Override);
        }
        else if (featureName == FeatureSet.Dynadim.TimeBased)
        {
            TempModel.TimeBased.Value = (Boolean)(table.Rows[0][FeatureSet.Dynadim.TimeBased]);

            // Recomputed after every TimeBased read so the derived time-based state matches the
            // flag just received.
            TempModel.InitTimeBasedValue();
        }
    }

    /// <summary>
    /// Sorts scenes by hour, then minute, and compares each with the one stored at the same
    /// position using Equals. Example: stored order 22:00, 06:00 sorts to 06:00, 22:00, so index 0
    /// differs, dirty becomes true, CopiedFlag is set and every scene is removed. An already
    /// ordered schedule leaves CopiedFlag false and the scenes in place.
    /// </summary>
    private void CleanUpAfterScheduleLoad()
    {
        List<DynadimScene> sortedList = TempModel.Schedule.Parameters.OrderBy(x => x.Time.Value.Hour).ThenBy(x => x.Time.Value.Minute).ToList();
        List<DynadimScene> currentList = TempModel.Schedule.Parameters.ToList();

        Boolean dirty = false;
        for (Int32 index = 0; index < sortedList.Count; index += 1)
        {
            dirty |= !sortedList[index].Equals(currentList[index]);
        }

        TempModel.CopiedFlag = dirty;
        if (TempModel.CopiedFlag)
        {
            TempModel.Schedule.Parameters.Clear();
        }
    }

    /// <summary>
    /// Returns true only when the converter accepts the version pair, the pair is not an explicit
    /// cross-boundary case, and ConvertData does not throw. Each failure reports a different
    /// message.
    /// </summary>
    private Boolean CheckFeatureData(FeatureData data, Int32 targetVersion)
    {
        IFeatureConversion conversion = new FeatureVersionConverter();

        if (conversion.ConversionPossible(data, targetVersion))
        {
            List<String> conversionInformationList = new List<String>();

            try
            {
                // Example: data version 3 with target 5 is rejected here before any conversion is
                // tried, even though the converter reported it possible.
                if (data.FeatureVersion <= 4)
                {
                    if (targetVersion == 5)
                    {
                        InvokeErrorMessage(String.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId));
                        return (false);
                    }
                }
                /// exception: can't set version 5 back to an older version
                if (data.FeatureVersion == 5 && targetVersion <= 4)
                {
                    InvokeErrorMessage(String.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId));
                    return (false);
                }

                // Converts data in place. Any exception from it is reported as invalid loaded data
                // instead of escaping.
                conversion.ConvertData(data, targetVersion, conversionInformationList);
            }
            catch (Exception)
            {
                InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                return (false);
            }
            return (true);
        }
        else
        {
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion));
        }
        return (false);
    }

    /// <summary>
    /// Returns false only when loading Enabled is allowed, the device has it, and the file lacks
    /// it. When not allowed, the clone keeps the current enabled value.
    /// </summary>
    private Boolean SetEnabledFeatureData(Boolean allow, FeatureData data, DynadimmerViewModelData tempModel)
    {
        if (allow)
        {
            if (base.Model.HasEnabled)
            {
                if (data.ItemData.ContainsKey(FeatureSet.Dynadim.Enabled))
                {
                    FeatureItemData itemData = data.ItemData[FeatureSet.Dynadim.Enabled];

                    tempModel.FeatureEnabled = (Boolean)(itemData.FeatureData.Rows[0][FeatureSet.Dynadim.Enabled]);
                }
                else
                {
                    InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
                    return (false);
                }
            }
        }
        return (true);
    }

    /// <summary>
    /// Returns true, after reporting, when the file's time-based flag does not fit the device type
    /// or there are more scene rows than MaxNumberOfScenes. Example: MaxNumberOfScenes 8 and 9 rows
    /// gives true.
    /// </summary>
    private Boolean IsScheduleFeatureDataInvalid(FeatureData data, DynadimmerViewModelData tempModel)
    {
        Boolean timeBased = (Boolean)(data.ItemData[FeatureSet.Dynadim.TimeBased].FeatureData.Rows[0][FeatureSet.Dynadim.TimeBased]);

        // A None device cannot take a time-based schedule, and a Single device cannot take a
        // non-time-based one. Dual accepts either.
        if ((timeBased == true && tempModel.TimeBasedType == DynadimTimeBased.None) ||
            (timeBased == false && tempModel.TimeBasedType == DynadimTimeBased.Single))
        {
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return (true);
        }

        if (data.ItemData[FeatureSet.Dynadim.Scenes].FeatureData.Rows.Count > tempModel.MaxNumberOfScenes)
        {
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return (true);
        }

        return (false);
    }

    /// <summary>
    /// True only when TimeBased, Scenes and MidnightLine are all present. Enabled and Override are
    /// checked separately against the device's capabilities.
    /// </summary>
    private Boolean CheckScheduleFeatureData(FeatureData data)
    {
        Boolean isValid = data.ItemData.ContainsKey(FeatureSet.Dynadim.TimeBased);

        if (isValid == true)
        {
            isValid = data.ItemData.ContainsKey(FeatureSet.Dynadim.Scenes);

            if (isValid == true)
            {
                return (data.ItemData.ContainsKey(FeatureSet.Dynadim.MidnightLine) == true);
            }
        }

        return (isValid);
    }

    private Boolean IsEnabledFeatureDataMissing(FeatureData data, DynadimmerViewModelData tempModel)
    {
        if (data.ItemData.ContainsKey(FeatureSet.Dynadim.Enabled) == false)
        {
            return (tempModel.HasEnabled);
        }
        return (false);
    }

    private Boolean IsOverrideFeatureDataMissing(FeatureData data, DynadimmerViewModelData tempModel)
    {
        if (data.ItemData.ContainsKey(FeatureSet.Dynadim.Override) == false)
        {
            return (tempModel.HasOverride);
        }
        return (false);
    }

    /// <summary>
    /// Loads the configuration items into the clone only when allowed. The three required items
    /// were already checked to exist, while Override stays optional and keeps the cloned value when
    /// absent.
    /// </summary>
    private void SetNonScheduleFeatureData(Boolean allow, FeatureData data, DynadimmerViewModelData tempModel)
    {
        if (allow)
        {
            FeatureItemData itemData = data.ItemData[FeatureSet.Dynadim.TimeBased];

            // Rows[0] casts assume each item table has at least one row with a value of the exact
            // type; other content throws InvalidCastException.
            tempModel.TimeBased.Value = (Boolean)(itemData.FeatureData.Rows[0][FeatureSet.Dynadim.TimeBased]);

            ContainerParameter<DynadimScene> scheduleParameter = ConvertSchedule(data.ItemData[FeatureSet.Dynadim.Scenes].FeatureData);
            tempModel.Schedule.Copy(scheduleParameter);

            itemData = data.ItemData[FeatureSet.Dynadim.MidnightLine];

            tempModel.MidnightOffset.Value = (Int32)(itemData.FeatureData.Rows[0][FeatureSet.Dynadim.MidnightLine]);

            if (data.ItemData.ContainsKey(FeatureSet.Dynadim.Override) == true)
            {
                itemData = data.ItemData[FeatureSet.Dynadim.Override];

                tempModel.OverrideEnabled.Value = (Boolean)(itemData.FeatureData.Rows[0][FeatureSet.Dynadim.Override]);
            }
        }
    }

    private void demoPowerLevelChangedHandler(Object sender, DemoEventArgs e)
    {
        ///set state back to normal
        State = CommLayerInterface.ReadWriteStatus.Idle;

        if (WriteNode != null)
        {
            // Only DALI nodes are handled: the demo light level is converted to arc power and
            // narrowed to a Byte before it is queued.
            if (WriteNode.Type == ProtocolType.Dali)
            {
                DynadimScript script = (DynadimScript)Script;

                script.QueueLightLevelWrite((Byte)Dali.LightLevelToArcPower(e.LightLevel), WriteNode);
            }
        }
    }

    /// <summary>
    /// Builds the Scenes table from the given model, but the column layout, with or without
    /// CctPower, is chosen from this handler's Model. Example: a scene at 06:30 with dim level 50
    /// and fade time 3 becomes the row {6, 30, 50, 3}.
    /// </summary>
    private DataTable ConvertSchedule(DynadimmerViewModelData model)
    {
        /// the datatable inserted in model
        DataTable retVal = new DataTable(FeatureSet.Dynadim.Scenes);

        retVal.Columns.Add("Hours", typeof(Int32));
        retVal.Columns.Add("Minutes", typeof(Int32));
        retVal.Columns.Add("Power", typeof(Int32));
        retVal.Columns.Add("FadeTime", typeof(Int32));

        if (this.Model.TwBasedType == DynadimTwBased.Tw)
        {
            retVal.Columns.Add("CctPower", typeof(Int32));

            foreach (DynadimScene entry in model.Schedule.Parameters)
            {
                // -1 is stored as 255 in the table, and the scene itself is rewritten, not just
                // the row. ConvertSchedule(DataTable) maps 255 back to -1.
                if (entry.CctPower.Value == -1)
                {
                    entry.CctPower.Value = 255;
                }

                retVal.Rows.Add(new Object[]
                {
                    entry.Time.Value.Hour,
                    entry.Time.Value.Minute,
                    entry.DimLevel.Value,
                    entry.FadeTime.Value,
                    entry.CctPower.Value
                });
            }
        }
        else
        {
            foreach (DynadimScene entry in model.Schedule.Parameters)
            {
                retVal.Rows.Add(new Object[]
                {
                    entry.Time.Value.Hour,
                    entry.Time.Value.Minute,
                    entry.DimLevel.Value,
                    entry.FadeTime.Value
                });
            }
        }

        return (retVal);
    }

    /// <summary>
    /// Picks the six-argument script scene, with CctPower and a trailing 0, for every scene as soon
    /// as any scene has a CctPower. Otherwise every scene uses the four-argument form.
    /// </summary>
    private List<DynadimScriptScene> ConvertScheduleToScriptScenes(DynadimmerViewModelData model)
    {
        List<DynadimScriptScene> retVal = new List<DynadimScriptScene>();

        if (model.Schedule.Parameters.Any(p => p.CctPower != null))
        {
            foreach (var entry in model.Schedule.Parameters)
            {
                retVal.Add(new DynadimScriptScene(entry.FadeTime.Value, entry.DimLevel.Value, entry.Time.Value.Hour, entry.Time.Value.Minute, entry.CctPower.Value, 0));
            }
        }
        else
        {
            foreach (var entry in model.Schedule.Parameters)
            {
                retVal.Add(new DynadimScriptScene(entry.FadeTime.Value, entry.DimLevel.Value, entry.Time.Value.Hour, entry.Time.Value.Minute));
            }
        }

        return (retVal);
    }

    /// <summary>
    /// Builds a schedule from a Scenes table. It starts from a clone of the view model's schedule,
    /// so the container keeps its settings, and clears it before adding one scene per row in row
    /// order.
    /// </summary>
    private ContainerParameter<DynadimScene> ConvertSchedule(DataTable data)
    {
        DynadimmerViewModel viewModel = (DynadimmerViewModel)(base.Model);

        /// the schedule we want to import
        ContainerParameter<DynadimScene> retVal = (ContainerParameter<DynadimScene>)(viewModel.Schedule.Clone());
        retVal.Parameters.Clear();

        foreach (DataRow entry in data.Rows)
        {
            DynadimScene parameter = new DynadimScene(viewModel.TwBasedType, viewModel.HasExtendedFadeTime);

            try
            {
                // Only hour and minute matter, so the date is fixed to 1 January of year 1.
                // Out-of-range values such as Hours 25 make the DateTime constructor throw.
                parameter.Time.Value = new DateTime(0001, 1, 1, (Int32)(entry["Hours"]), (Int32)(entry["Minutes"]), 0);
            }
            catch(Exception)
            {
                // A row with an invalid time is not dropped; it gets a fixed fallback time
                // instead, so the row count and the other values survive.
                parameter.Time.Value = new DateTime(0001, 1, 8, 8, 8, 0);
            }

            // Power and FadeTime are unboxed as Int32 without a catch, so a cell of another type
            // makes the whole conversion throw.
            parameter.DimLevel.Value = (Int32)(entry["Power"]);
            parameter.FadeTime.Value = (Int32)(entry["FadeTime"]);

            if (this.Model.TwBasedType == DynadimTwBased.Tw)
            {
                parameter.CctPower.Value = (Int32)(entry["CctPower"]);

                // 255 in the table is turned back into -1 in the model, the reverse of the mapping
                // used when saving.
                if (parameter.CctPower.Value == 255)
                {
                    parameter.CctPower.Value = -1;
                }
            }

            retVal.Parameters.Add(parameter);
        }

        return (retVal);
    }

    /// <summary>
    /// ANDs the Boolean ScheduleCctPower value of each row, so one false row gives false, and an
    /// empty table gives true.
    /// </summary>
    private Boolean CheckMissingFieldsInSchedule(DataTable table)
    {
        Boolean allFieldsArePresent = true;

        foreach (DataRow row in table.Rows)
        {
            allFieldsArePresent &=(Boolean)row[FeatureSet.Dynadim.ScheduleCctPower];
        }
        return (allFieldsArePresent);
    }

    #endregion
}
