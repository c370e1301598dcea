using System.Data;
using System.Linq;
using FeatureActiveCooling;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Takes the active cooling values to and from project files, in the tables of ActiveCoolingScript:
/// the start and maximum points (sensor resistance and fan level), the minimum level, the resistance
/// and the beta value. No script reaches a device, so nothing is read or written there.
/// </summary>
internal class ActiveCoolingDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private static readonly string[] Items =
    {
        FeatureSet.ActiveCooling.StartPoint, FeatureSet.ActiveCooling.MaxPoint, FeatureSet.ActiveCooling.MinLevel,
        FeatureSet.ActiveCooling.Resistance, FeatureSet.ActiveCooling.Beta
    };

    private ActiveCoolingViewModelData ModelActiveCooling => (ActiveCoolingViewModelData)Model;

    public ActiveCoolingDataHandler(ActiveCoolingViewModel model)
        : base(model, FeatureSet.ActiveCooling) { }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// An invalid model raises the error and yields a FeatureData with the header fields only.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
        }
        else if (allowSaving)
        {
            ActiveCoolingSchedule schedule = ModelActiveCooling.Schedule;
            string[] point = { FeatureSet.ActiveCooling.FanTemp, FeatureSet.ActiveCooling.FanLevel };
            AddItem(featureData, FeatureSet.ActiveCooling.StartPoint, point, schedule.RFanStartTemperature.Value, schedule.FanStartLevel.Value);
            AddItem(featureData, FeatureSet.ActiveCooling.MaxPoint, point, schedule.RFanMaxTemperature.Value, schedule.FanMaxLevel.Value);
            AddItem(featureData, FeatureSet.ActiveCooling.MinLevel, new[] { FeatureSet.ActiveCooling.MinLevel }, schedule.FanMinLevel.Value);
            AddItem(featureData, FeatureSet.ActiveCooling.Resistance, new[] { FeatureSet.ActiveCooling.Resistance }, ModelActiveCooling.ResistanceValue.Value);
            AddItem(featureData, FeatureSet.ActiveCooling.Beta, new[] { FeatureSet.ActiveCooling.Beta }, ModelActiveCooling.BetaValue.Value);
        }

        return featureData;
    }

    /// <summary>
    /// All five items must be present or nothing is loaded and null is returned. Values go into a
    /// clone, so the live model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!Items.All(data.ItemData.ContainsKey))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        var model = (ActiveCoolingViewModelData)ModelActiveCooling.Clone();

        if (allowLoadingConfiguration)
        {
            model.BetaValue.Value = Value(data, FeatureSet.ActiveCooling.Beta, FeatureSet.ActiveCooling.Beta);
            model.ResistanceValue.Value = Value(data, FeatureSet.ActiveCooling.Resistance, FeatureSet.ActiveCooling.Resistance);
            model.Schedule.FanMinLevel.Value = Value(data, FeatureSet.ActiveCooling.MinLevel, FeatureSet.ActiveCooling.MinLevel);
            model.Schedule.RFanStartTemperature.Value = Value(data, FeatureSet.ActiveCooling.StartPoint, FeatureSet.ActiveCooling.FanTemp);
            model.Schedule.FanStartLevel.Value = Value(data, FeatureSet.ActiveCooling.StartPoint, FeatureSet.ActiveCooling.FanLevel);
            model.Schedule.RFanMaxTemperature.Value = Value(data, FeatureSet.ActiveCooling.MaxPoint, FeatureSet.ActiveCooling.FanTemp);
            model.Schedule.FanMaxLevel.Value = Value(data, FeatureSet.ActiveCooling.MaxPoint, FeatureSet.ActiveCooling.FanLevel);
        }

        model.Validate();

        return model;
    }

    /// <summary>
    /// No script reports data for this feature.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
    }

    /// <summary>
    /// Adds a one-row item whose table and item name are the same, with one int column per value.
    /// </summary>
    private static void AddItem(FeatureData featureData, string name, string[] columns, params int[] values)
    {
        var table = new DataTable(name);
        foreach (string column in columns)
        {
            table.Columns.Add(column, typeof(int));
        }

        table.Rows.Add(values.Cast<object>().ToArray());
        featureData.ItemData.Add(name, new FeatureItemData { ItemName = name, FeatureData = table });
    }

    private static int Value(FeatureData data, string item, string column)
    {
        return (int)data.ItemData[item].FeatureData.Rows[0][column];
    }
}
