/*
 * Moves a dimming schedule between a view model, saved files and a device script. GetFeatureData
 * turns the model into four one-table items (scenes, time-based flag, midnight offset, override),
 * and SetFeatureData reads them back into a clone of the model and validates it. ReadConfiguration
 * and WriteConfiguration pass script calls to ExecuteReadWriteFunction against ReadNode or
 * WriteNode; tables the script returns arrive through HandleFeatureDataReceived, which fills
 * TModel, not Model. Time-based and override steps run only for a Dual time-based type or a model
 * with an override.
 */
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using CommLayerInterface;

internal class DynadimmerDataHandler2 : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Model holds what is saved and written; TModel receives device data. Both casts throw
    /// InvalidCastException if the base models hold another type.
    /// </summary>
    private DynadimmerViewModelData Model => (DynadimmerViewModelData)base.Model;
    private DynadimmerViewModelData TModel => (DynadimmerViewModelData)base.TempModel;

    public DynadimmerDataHandler2(DynadimmerViewModel viewModel) : base(viewModel, FeatureSet.DynadimLed)
    {
        // Every demo power-level change from this view model becomes a light-level write through
        // DemoPowerLevelChanged.
        viewModel.DemoPowerLevelChanged += DemoPowerLevelChanged;
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }
    /// <summary>
    /// An invalid model reports an error and returns a feature with no items; with allowSaving
    /// false the feature also has no items. Item keys must match the four that SetFeatureData
    /// requires.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData feature = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!Model.IsValid)
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string detail = null;
            InvokeErrorMessage(message, detail);
        }
        else if (allowSaving)
        {
            DataTable scenes = ConvertToDataTale(Model.Schedule);
            FeatureItemData scenesData = new FeatureItemData()
            {
                ItemName = FeatureSet.DynadimLed.Scenes,
                FeatureData = scenes
            };
            feature.ItemData.Add(FeatureSet.DynadimLed.Scenes, scenesData);
            // The time-based and override tables are written whatever the time-based type or
            // HasOverride, so their parameters are read here in every valid save.
            DataTable timeBased = GetTimeBased();
            FeatureItemData timeBasedData = new FeatureItemData()
            {
                ItemName = FeatureSet.DynadimLed.TimeBased,
                FeatureData = timeBased
            };
            feature.ItemData.Add(FeatureSet.DynadimLed.TimeBased, timeBasedData);
            DataTable midnightLine = GetMidnightLine();
            FeatureItemData midnightLineData = new FeatureItemData()
            {
                ItemName = FeatureSet.DynadimLed.MidnightLine,
                FeatureData = midnightLine
            };
            feature.ItemData.Add(FeatureSet.DynadimLed.MidnightLine, midnightLineData);
            DataTable @override = GetOverride();
            FeatureItemData overrideData = new FeatureItemData()
            {
                ItemName = FeatureSet.DynadimLed.Override,
                FeatureData = @override
            };
            feature.ItemData.Add(FeatureSet.DynadimLed.Override, overrideData);
        }
        return feature;
    }
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All four items are required, even when allowLoadingConfiguration is false; a missing one
        // reports an error and returns null.
        bool hasConfigurationValues = (data.ItemData.ContainsKey(FeatureSet.DynadimLed.Scenes)
            && data.ItemData.ContainsKey(FeatureSet.DynadimLed.MidnightLine)
            && data.ItemData.ContainsKey(FeatureSet.DynadimLed.TimeBased)
            && data.ItemData.ContainsKey(FeatureSet.DynadimLed.Override));
        if (!hasConfigurationValues)
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string detail = null;
            InvokeErrorMessage(message, detail);
            return null;
        }
        // Loading works on a clone, so the live model is unchanged until the caller uses the
        // result.
        DynadimmerViewModelData model = (DynadimmerViewModelData)base.Model.Clone();
        if (allowLoadingConfiguration)
        {
            GetMidnightLineConfiguration(data.ItemData[FeatureSet.DynadimLed.MidnightLine].FeatureData, model);
            GetScenes(data.ItemData[FeatureSet.DynadimLed.Scenes].FeatureData, model);
            GetTimeBased(data.ItemData[FeatureSet.DynadimLed.TimeBased].FeatureData, model);
            GetOverride(data.ItemData[FeatureSet.DynadimLed.Override].FeatureData, model);
        }
        // Validate also runs when configuration loading is off, so the returned clone always
        // carries a fresh validity state.
        model.Validate();
        return model;
    }

    /// <summary>
    /// Each request is wrapped in an Action and passed with its feature name, the same names
    /// HandleFeatureDataReceived dispatches on. Min dim level, scenes and midnight line are always
    /// requested; time-based and override only when the model supports them.
    /// </summary>
    public override void ReadConfiguration()
    {
        DynadimmerLedFeature dynadimScript = (DynadimmerLedFeature)Script;
        Action getMinDimValue = () =>
        {
            dynadimScript.QueueMinDimLevelWrite(ReadNode);
        };
        ExecuteReadWriteFunction(getMinDimValue, FeatureSet.DynadimLed.MinDimLevel);
        Action getScenes = () =>
        {
            // MaxNumberOfScenes bounds how many scenes the script handles on this request.
            dynadimScript.QueueScenesWrite(ReadNode, Model.MaxNumberOfScenes);
        };
        ExecuteReadWriteFunction(getScenes, FeatureSet.DynadimLed.Scenes);
        Action getMidnightLine = () =>
        {
            dynadimScript.QueueMidnightLineWrite(ReadNode);
        };
        ExecuteReadWriteFunction(getMidnightLine, FeatureSet.DynadimLed.MidnightLine);
        if (Model.TimeBasedType == DynadimTimeBased.Dual)
        {
            Action getTimeBased = () =>
            {
                dynadimScript.QueueTimeBasedWrite(ReadNode);
            };
            ExecuteReadWriteFunction(getTimeBased, FeatureSet.DynadimLed.TimeBased);
        }
        if (Model.HasOverride)
        {
            Action getOverrideEnabled = () =>
            {
                dynadimScript.ResetOverride(ReadNode);
            };
            ExecuteReadWriteFunction(getOverrideEnabled, FeatureSet.DynadimLed.Override);
        }
    }
    /// <summary>
    /// Writes happen in the order midnight line, scenes, time-based flag, override. The midnight
    /// offset is read inside the lambda, when it runs.
    /// </summary>
    public override void WriteConfiguration()
    {
        DynadimmerLedFeature dynadimScript = (DynadimmerLedFeature)Script;
        Action setMidnightLine = () =>
        {
            dynadimScript.QueueMidnightLineSetting(Model.MidnightOffset.Value, WriteNode);
        };
        ExecuteReadWriteFunction(setMidnightLine, FeatureSet.DynadimLed.MidnightLine);
        // The scene list is built from the current model before the Action is created. Type is
        // always 0 and only hour and minute of Time are kept, so the extra day GetScenes adds
        // drops out: a scene at 2000-01-02 03:30 with level 50 becomes (0, 50, 3, 30).
        List<DynadimScriptScene> scenes = new List<DynadimScriptScene>();
        foreach (DynadimScene scene in Model.Schedule.Parameters)
        {
            int type = 0;
            DateTime time = scene.Time.Value;
            int level = scene.DimLevel.Value;
            int hour = time.Hour;
            int minute = time.Minute;
            scenes.Add(new DynadimScriptScene(type, level, hour, minute));
        }
        Action setScenes = () =>
        {
            dynadimScript.ApplyScenes(scenes, WriteNode, Model.MaxNumberOfScenes);
        };
        ExecuteReadWriteFunction(setScenes, FeatureSet.DynadimLed.Scenes);
        if (Model.TimeBasedType == DynadimTimeBased.Dual)
        {
            // The flag is captured now, so a later model change does not alter what the Action
            // writes; the override state below is captured the same way.
            bool timeBased = Model.TimeBased.Value;
            Action setTimeBased = () =>
            {
                dynadimScript.QueueTimeBasedFlagWrite(timeBased, WriteNode);
            };
            ExecuteReadWriteFunction(setTimeBased, FeatureSet.DynadimLed.TimeBased);
        }
        if (Model.HasOverride)
        {
            bool overrideState = Model.OverrideEnabled.Value;
            Action setOverrideEnabled = () =>
            {
                dynadimScript.QueueOverrideEnable(overrideState, WriteNode);
            };
            ExecuteReadWriteFunction(setOverrideEnabled, FeatureSet.DynadimLed.Override);
        }
    }
    /// <summary>
    /// Unknown feature names are ignored; a recognised name fills the matching part of TModel.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = Script.GetData(featureName);
        if (featureName == FeatureSet.DynadimLed.Scenes)
        {
            GetScenes(data, TModel);
            // Without a Dual type no time-based table arrives, so the time-based value is
            // initialised once scenes are in.
            if (Model.TimeBasedType != DynadimTimeBased.Dual)
            {
                TModel.InitTimeBasedValue();
            }
        }
        else if (featureName == FeatureSet.DynadimLed.MidnightLine)
        {
            GetMidnightLineConfiguration(data, TModel);
        }
        else if (featureName == FeatureSet.DynadimLed.MinDimLevel)
        {
            GetMinDim(data, TModel);
        }
        else if (featureName == FeatureSet.DynadimLed.TimeBased)
        {
            GetTimeBased(data, TModel);
            // GetTimeBased already initialises after a valid table; this call also runs when the
            // table was rejected.
            TModel.InitTimeBasedValue();
        }
        else if (featureName == FeatureSet.DynadimLed.Override)
        {
            GetOverride(data, TModel);
        }
    }

    #region Event Handlers
    private void DemoPowerLevelChanged(object sender, DemoEventArgs e)
    {
        // State becomes Writing even when there is no DALI write node and nothing is queued.
        State = ReadWriteStatus.Writing;
        if (WriteNode != null && WriteNode.Type == NetworkLayout.ProtocolType.Dali)
        {
            DynadimmerLedFeature dynadimScript = (DynadimmerLedFeature)Script;
            // The light level is converted to arc power; the byte cast keeps only the low 8 bits
            // of the result.
            dynadimScript.QueueLightLevelWrite((byte)Utility.Dali.LightLevelToArcPower(e.LightLevel), WriteNode);
        }
        return;
    }
    #endregion

    #region Local Methods
    #region Format Data - output to file
    #region Time Based
    /// <summary>
    /// Each single-value item is a one-column, one-row table named after the item, the shape the
    /// matching loader requires.
    /// </summary>
    private DataTable GetOverride()
    {
        DataTable data = new DataTable();
        data.Columns.Add(FeatureSet.DynadimLed.Override, typeof(bool));
        data.Rows.Add(Model.OverrideEnabled.Value);
        return data;
    }
    private DataTable GetMidnightLine()
    {
        DataTable data = new DataTable();
        data.Columns.Add(FeatureSet.DynadimLed.MidnightLine, typeof(int));
        data.Rows.Add(Model.MidnightOffset.Value);
        return data;
    }
    private DataTable GetTimeBased()
    {
        DataTable data = new DataTable();
        data.Columns.Add(FeatureSet.DynadimLed.TimeBased, typeof(bool));
        data.Rows.Add(Model.TimeBased.Value);
        return data;
    }
    /// <summary>
    /// Writes one row per scene in schedule order, with the scene columns of the script (hours, minutes, power).
    /// GetScenes reads these same columns back.
    /// </summary>
    private DataTable ConvertToDataTale(ContainerParameter<DynadimScene> schedule)
    {
        // Example: a scene at 22:30 with level 40 gives the row (22, 30, 40).
        DataTable table = new DataTable(FeatureSet.DynadimLed.Scenes);
        table.Columns.Add(FeatureDynadimAttributes.SceneHour, typeof(int));
        table.Columns.Add(FeatureDynadimAttributes.SceneMinute, typeof(int));
        table.Columns.Add(FeatureDynadimAttributes.DimLevel, typeof(int));
        foreach (DynadimScene p in schedule.Parameters)
        {
            table.Rows.Add(p.Time.Value.Hour, p.Time.Value.Minute, p.DimLevel.Value);
        }
        return table;
    }
    #endregion
    #endregion

    #region Format Data - Load from file
    #region Time Based
    #region Latitude Based
    /// <summary>
    /// Loaders accept only a table with exactly one row and the expected column; otherwise the
    /// model keeps its value. The bool cast throws if the cell holds DBNull or another type.
    /// </summary>
    private void GetTimeBased(DataTable data, DynadimmerViewModelData model)
    {
        if (data.Rows.Count == 1 && data.Columns.Contains(FeatureSet.DynadimLed.TimeBased))
        {
            model.TimeBased.Value = (bool)data.Rows[0][FeatureSet.DynadimLed.TimeBased];
            model.InitTimeBasedValue();
        }
    }
    #endregion
    #region Override
    private void GetOverride(DataTable data, DynadimmerViewModelData model)
    {
        if (data.Rows.Count == 1 && data.Columns.Contains(FeatureSet.DynadimLed.Override))
        {
            model.OverrideEnabled.Value = (bool)data.Rows[0][FeatureSet.DynadimLed.Override];
        }
    }
    #endregion
    #region MidnightLine
    private void GetMidnightLineConfiguration(DataTable data, DynadimmerViewModelData model)
    {
        if (data.Rows.Count == 1 && data.Columns.Contains(FeatureSet.DynadimLed.MidnightLine))
        {
            // The offset must be stored as an int; a long or string cell makes the cast throw.
            int offset = (int)data.Rows[0][FeatureSet.DynadimLed.MidnightLine];
            model.MidnightOffset.Value = offset;
        }
    }
    #endregion
    #region MinDimValue
    /// <summary>
    /// Min dim level comes only from the device, as arc power, and is stored as a light level, the
    /// inverse of the conversion in DemoPowerLevelChanged.
    /// </summary>
    private void GetMinDim(DataTable data, DynadimmerViewModelData model)
    {
        if (data.Rows.Count == 1 && data.Columns.Contains(FeatureSet.DynadimLed.MinDimLevel))
        {
            int minDimValue = (int)data.Rows[0][FeatureSet.DynadimLed.MinDimLevel];
            model.MinDimLevel.Value = Utility.Dali.ArcPowerToLightLevel(minDimValue);
        }
    }
    #endregion
    #endregion
    #region Scene
    private void GetScenes(DataTable data, DynadimmerViewModelData model)
    {
        // The template comes from Model.Schedule, not the model argument, then is cleared and
        // rebuilt; copying at the end replaces the target schedule's scenes.
        ContainerParameter<DynadimScene> scenes = (ContainerParameter<DynadimScene>)Model.Schedule.Clone();
        scenes.Parameters.Clear();
        foreach (DataRow row in data.Rows)
        {
            DynadimScene scene = new DynadimScene(DynadimTwBased.Tw, DynadimExtendedFadeTime.One);
            try
            {
                // Scenes sit on 2000-01-01; an hour or minute out of range, or a non-int cell,
                // throws and falls to the catch.
                scene.Time.Value = new DateTime(2000, 1, 1, (int)row[FeatureDynadimAttributes.SceneHour], (int)row[FeatureDynadimAttributes.SceneMinute], 0);
                // Range(0, 9) covers hours 0 to 8, which move to 2000-01-02, so 02:00 compares
                // later than 22:00; 09:00 stays on the first day.
                if (Enumerable.Range(0, 9).Contains((int)row[FeatureDynadimAttributes.SceneHour]))
                {
                    scene.Time.Value = scene.Time.Value.AddDays(1);
                }
            }
            catch (Exception)
            {
                // A bad time becomes midnight on 2000-01-01 instead of failing the whole load.
                scene.Time.Value = new DateTime(2000, 1, 1, 0, 0, 0);
            }
            // The level cast is outside the try, so a bad level cell throws out of GetScenes.
            scene.DimLevel.Value = (int)row[FeatureDynadimAttributes.DimLevel];
            // Fade time, TW basis and extended fade are fixed, since the scene table stores only
            // hour, minute and level.
            scene.FadeTime.Value = 0;
            scenes.Parameters.Add(scene);
        }
        model.Schedule.Copy(scenes);
    }
    #endregion
    #endregion
    #endregion
}
