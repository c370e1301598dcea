using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureZenmetix;
using Utility;

/// <summary>
/// Moves the Zenmetix settings between the model, saved table data and the device node. Each
/// setting is one item whose table, single column and key all carry the setting's name, as the
/// script's tables do.
/// </summary>
internal class ZenmetixDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public ZenmetixDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Zenmetix)
    {
    }

    private ZenmetixViewModelData ThisModel { get { return (ZenmetixViewModelData)Model; } }

    private ZenmetixViewModelData ThisTempModel { get { return (ZenmetixViewModelData)TempModel; } }

    /// <summary>
    /// The int settings by item name, read from the given model.
    /// </summary>
    private static Dictionary<string, Parameter<int>> IntSettings(ZenmetixViewModelData model)
    {
        return new Dictionary<string, Parameter<int>>
        {
            { FeatureSet.Zenmetix.Mode, model.Mode },
            { FeatureSet.Zenmetix.ActiveDimLevel, model.ActiveDimLevel },
            { FeatureSet.Zenmetix.InactiveDimLevel, model.InactiveDimLevel },
            { FeatureSet.Zenmetix.Polarity, model.Polarity },
            { FeatureSet.Zenmetix.FadeOnTime, model.FadeOnTime },
            { FeatureSet.Zenmetix.HoldOffDelay, model.HoldOffDelay },
            { FeatureSet.Zenmetix.FadeOffTime, model.FadeOffTime },
            { FeatureSet.Zenmetix.SwitchOffDelay, model.SwitchOffDelay }
        };
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!ThisModel.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
            return data;
        }

        if (allowSaving)
        {
            AddItem(data, FeatureSet.Zenmetix.Enabled, typeof(bool), ThisModel.FeatureEnabled);
            foreach (var setting in IntSettings(ThisModel))
            {
                AddItem(data, setting.Key, typeof(int), setting.Value.Value);
            }
            AddItem(data, FeatureSet.Zenmetix.EnableOutputOff, typeof(bool), ThisModel.EnableOutputOff.Value);
        }

        return data;
    }

    private static void AddItem(FeatureData data, string name, Type type, object value)
    {
        var table = new DataTable(name);
        table.Columns.Add(name, type);
        table.Rows.Add(value);
        data.ItemData.Add(name, new FeatureItemData { ItemName = name, FeatureData = table });
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Older saved versions are converted first; data that cannot be converted is not loaded.
        IFeatureConversion converter = new ZenmetixFeatureConversion();
        if (!converter.ConversionPossible(data, Model.FeatureVersion))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }
        converter.ConvertData(data, Model.FeatureVersion, new List<string>());

        var model = (ZenmetixViewModelData)ThisModel.Clone();
        var intSettings = IntSettings(model);
        foreach (var name in intSettings.Keys)
        {
            if (!data.ItemData.ContainsKey(name))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
                return null;
            }
        }

        model.SuspendEvents();
        if (allowLoadingEnabled && data.ItemData.ContainsKey(FeatureSet.Zenmetix.Enabled))
        {
            model.FeatureEnabled = (bool)Value(data, FeatureSet.Zenmetix.Enabled);
        }

        if (allowLoadingConfiguration)
        {
            foreach (var setting in intSettings)
            {
                setting.Value.Value = (int)Value(data, setting.Key);
            }
            if (data.ItemData.ContainsKey(FeatureSet.Zenmetix.EnableOutputOff))
            {
                model.EnableOutputOff.Value = (bool)Value(data, FeatureSet.Zenmetix.EnableOutputOff);
            }
        }
        model.ResumeEvents();

        model.Validate();
        return model;
    }

    private static object Value(FeatureData data, string name)
    {
        return data.ItemData[name].FeatureData.Rows[0][name];
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Received values go into the temporary model, not the model being edited.
        DataTable table = Script.GetData(featureName);
        if (featureName == FeatureSet.Zenmetix.Enabled)
        {
            ThisTempModel.FeatureEnabled = table.Rows[0].Field<bool>(featureName);
        }
        else if (featureName == FeatureSet.Zenmetix.EnableOutputOff)
        {
            ThisTempModel.EnableOutputOff.Value = table.Rows[0].Field<bool>(featureName);
        }
        else
        {
            Parameter<int> parameter;
            if (IntSettings(ThisTempModel).TryGetValue(featureName, out parameter))
            {
                parameter.Value = table.Rows[0].Field<int>(featureName);
            }
        }
    }

    public override void ReadEnabled()
    {
        var script = (LightingFeatureScript)Script;
        ExecuteReadWriteFunction(() => script.QueueReadEnabled(ReadNode), FeatureSet.Zenmetix.Enabled);
    }

    public override void WriteEnabled()
    {
        var script = (LightingFeatureScript)Script;
        ExecuteReadWriteFunction(() => script.QueueWriteEnabled(ThisModel.FeatureEnabled, WriteNode), FeatureSet.Zenmetix.Enabled);
    }

    public override void ReadConfiguration()
    {
        var script = (LightingFeatureScript)Script;
        ExecuteReadWriteFunction(() => script.QueueReadMode(ReadNode), FeatureSet.Zenmetix.Mode);
        ExecuteReadWriteFunction(() => script.QueueReadActiveDimLevel(ReadNode), FeatureSet.Zenmetix.ActiveDimLevel);
        ExecuteReadWriteFunction(() => script.QueueReadInactiveDimLevel(ReadNode), FeatureSet.Zenmetix.InactiveDimLevel);
        ExecuteReadWriteFunction(() => script.QueueReadPolarity(ReadNode), FeatureSet.Zenmetix.Polarity);
        ExecuteReadWriteFunction(() => script.QueueReadFadeOnTime(ReadNode), FeatureSet.Zenmetix.FadeOnTime);
        ExecuteReadWriteFunction(() => script.QueueReadHoldOffDelay(ReadNode), FeatureSet.Zenmetix.HoldOffDelay);
        ExecuteReadWriteFunction(() => script.QueueReadFadeOffTime(ReadNode), FeatureSet.Zenmetix.FadeOffTime);
        ExecuteReadWriteFunction(() => script.QueueReadSwitchOffDelay(ReadNode), FeatureSet.Zenmetix.SwitchOffDelay);
        ExecuteReadWriteFunction(() => script.QueueReadEnableOutputOff(ReadNode), FeatureSet.Zenmetix.EnableOutputOff);
    }

    public override void WriteConfiguration()
    {
        var script = (LightingFeatureScript)Script;
        var model = ThisModel;
        ExecuteReadWriteFunction(() => script.QueueWriteMode(model.Mode.Value, WriteNode), FeatureSet.Zenmetix.Mode);
        ExecuteReadWriteFunction(() => script.QueueWriteActiveDimLevel(model.ActiveDimLevel.Value, WriteNode), FeatureSet.Zenmetix.ActiveDimLevel);
        ExecuteReadWriteFunction(() => script.QueueWriteInactiveDimLevel(model.InactiveDimLevel.Value, WriteNode), FeatureSet.Zenmetix.InactiveDimLevel);
        ExecuteReadWriteFunction(() => script.QueueWritePolarity(model.Polarity.Value, WriteNode), FeatureSet.Zenmetix.Polarity);
        ExecuteReadWriteFunction(() => script.QueueWriteFadeOnTime(model.FadeOnTime.Value, WriteNode), FeatureSet.Zenmetix.FadeOnTime);
        ExecuteReadWriteFunction(() => script.QueueWriteHoldOffDelay(model.HoldOffDelay.Value, WriteNode), FeatureSet.Zenmetix.HoldOffDelay);
        ExecuteReadWriteFunction(() => script.QueueWriteFadeOffTime(model.FadeOffTime.Value, WriteNode), FeatureSet.Zenmetix.FadeOffTime);
        ExecuteReadWriteFunction(() => script.QueueWriteSwitchOffDelay(model.SwitchOffDelay.Value, WriteNode), FeatureSet.Zenmetix.SwitchOffDelay);
        ExecuteReadWriteFunction(() => script.QueueWriteEnableOutputOff(model.EnableOutputOff.Value, WriteNode), FeatureSet.Zenmetix.EnableOutputOff);
    }
}
