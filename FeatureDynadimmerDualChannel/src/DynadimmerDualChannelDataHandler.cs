using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureDynadimmerDualChannel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the DynadimmerDualChannel settings between the view model and the device script. Reads
/// land in TempModel; writes take their values from Model.
/// </summary>
internal class DynadimmerDualChannelDataHandler : FeatureDataHandlerBase
{
    public DynadimmerDualChannelDataHandler(DynadimmerDualChannelViewModel viewModel) : base(viewModel, FeatureSet.DynadimmerDualChannel)
    {
    }

    private new DynadimmerDualChannelViewModelData Model => (DynadimmerDualChannelViewModelData)base.Model;
    private new DynadimmerDualChannelViewModelData TempModel => (DynadimmerDualChannelViewModelData)base.TempModel;
    private DynadimmerDualChannelFeature DeviceScript => (DynadimmerDualChannelFeature)Script;

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(() => DeviceScript.QueueEnabledMemoryRead(ReadNode), FeatureSet.DynadimmerDualChannel.Enabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(() => DeviceScript.QueueEnabledWrite(Model.FeatureEnabled, WriteNode), FeatureSet.DynadimmerDualChannel.Enabled);
    }

    public override void ReadConfiguration()
    {
        var script = DeviceScript;
        ExecuteReadWriteFunction(() => script.ReloadTimeBased(ReadNode), FeatureSet.DynadimmerDualChannel.TimeBased);
        ExecuteReadWriteFunction(() => script.ReloadMidnightLine(ReadNode), FeatureSet.DynadimmerDualChannel.MidnightLine);
        ExecuteReadWriteFunction(() => script.ReloadMinDimLevel(ReadNode), FeatureSet.DynadimmerDualChannel.MinDimLevel);
        ExecuteReadWriteFunction(() => script.ReloadChannelOneScenes(ReadNode, Model.MaxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelOneScenes);
        ExecuteReadWriteFunction(() => script.ReloadChannelTwoScenes(ReadNode, Model.MaxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes);
        if (Model.HasOverride)
        {
            // QueueEnabledRead reads the override flag.
            ExecuteReadWriteFunction(() => script.QueueEnabledRead(ReadNode), FeatureSet.DynadimmerDualChannel.Override);
        }
    }

    public override void WriteConfiguration()
    {
        var script = DeviceScript;
        ExecuteReadWriteFunction(() => script.UpdateTimeBasedMode(Model.TimeBased.Value, WriteNode), FeatureSet.DynadimmerDualChannel.TimeBased);
        ExecuteReadWriteFunction(() => script.SetMidnightLine(Model.MidnightOffset.Value, WriteNode), FeatureSet.DynadimmerDualChannel.MidnightLine);
        ExecuteReadWriteFunction(() => script.ApplyChannelOneScenes(ToScriptScenes(Model.Schedule), WriteNode, Model.MaxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelOneScenes);
        ExecuteReadWriteFunction(() => script.ApplyChannelTwoScenes(ToScriptScenes(Model.ScheduleTwo), WriteNode, Model.MaxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes);
        if (Model.HasOverride)
        {
            ExecuteReadWriteFunction(() => script.QueueOverrideWrite(Model.OverrideEnabled.Value, WriteNode), FeatureSet.DynadimmerDualChannel.Override);
        }
    }

    /// <summary>
    /// Results for names this feature does not read are ignored; an empty table leaves the value
    /// as it was.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = Script.GetData(featureName);
        if (data == null || data.Rows.Count == 0)
            return;

        DataRow row = data.Rows[0];
        if (featureName == FeatureSet.DynadimmerDualChannel.Enabled)
            TempModel.FeatureEnabled = (bool)row[0];
        else if (featureName == FeatureSet.DynadimmerDualChannel.Override)
            TempModel.OverrideEnabled.Value = (bool)row[0];
        else if (featureName == FeatureSet.DynadimmerDualChannel.TimeBased)
            TempModel.TimeBased.Value = (bool)row[0];
        else if (featureName == FeatureSet.DynadimmerDualChannel.MidnightLine)
            TempModel.MidnightOffset.Value = (int)row[0];
        else if (featureName == FeatureSet.DynadimmerDualChannel.MinDimLevel)
            TempModel.MinDimLevel.Value = (int)row[0];
        else if (featureName == FeatureSet.DynadimmerDualChannel.ChannelOneScenes)
            FillSchedule(TempModel.Schedule, data);
        else if (featureName == FeatureSet.DynadimmerDualChannel.ChannelTwoScenes)
            FillSchedule(TempModel.ScheduleTwo, data);
    }

    /// <summary>
    /// Scene table columns are, in order: fade, dim level, hour, minute, configuration valid.
    /// </summary>
    private void FillSchedule(ContainerParameter<DynadimmerDualChannelScene> schedule, DataTable data)
    {
        schedule.Parameters.Clear();
        foreach (DataRow row in data.Rows)
        {
            var scene = new DynadimmerDualChannelScene(TempModel.HasExtendedFadeTime);
            scene.FadeTime.Value = (int)row[0];
            scene.DimLevel.Value = (int)row[1];
            scene.Time.Value = new DateTime(1, 1, 1, (int)row[2], (int)row[3], 0);
            schedule.Parameters.Add(scene);
        }
        TempModel.NumberOfScenes = schedule.Parameters.Count;
        TempModel.InitTimeBasedValue();
    }

    private static List<DynadimmerDualChannelScriptScene> ToScriptScenes(ContainerParameter<DynadimmerDualChannelScene> schedule)
    {
        return schedule.Parameters
            .Select(scene => new DynadimmerDualChannelScriptScene(scene.FadeTime.Value, scene.DimLevel.Value, scene.Time.Value.Hour, scene.Time.Value.Minute))
            .ToList();
    }
}
