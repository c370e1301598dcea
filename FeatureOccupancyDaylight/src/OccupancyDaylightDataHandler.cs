using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;
using Utility;

/// <summary>
/// Moves the occupancy/daylight values between the view model and the feature's scripts: the
/// settings row of OccupancySensor and, with OccupancyDaylightDevice, the occupancy mode and
/// eco level.
/// </summary>
internal class OccupancyDaylightDataHandler : FeatureDataHandlerBase
{
    public OccupancyDaylightDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.OccupancyDaylight)
    {
    }

    private OccupancyDaylightViewModelData Data => (OccupancyDaylightViewModelData)Model;

    private OccupancyDaylightViewModelData TmpData => (OccupancyDaylightViewModelData)TempModel;

    public override void ReadConfiguration()
    {
        var script = (OccupancySensor)Script;
        ExecuteReadWriteFunction(() => script.RefreshNodeData(ReadNode), FeatureSet.OccupancyDaylight.Values);

        if (Script is OccupancyDaylightDevice device && Data.HasScriptV2Values)
        {
            ExecuteReadWriteFunction(() => device.QueueOccupancyRead(ReadNode), FeatureSet.OccupancyDaylight.OccupancyMode);
            ExecuteReadWriteFunction(() => device.QueueEcoLevelRead(ReadNode), FeatureSet.OccupancyDaylight.EcoLevel);
        }
    }

    public override void WriteConfiguration()
    {
        var script = (OccupancySensor)Script;
        ExecuteReadWriteFunction(() => script.WriteOccupancySettings(Data.HoldTime.Value, Data.ProlongTime.Value, Data.GraceFading.Value,
            Data.BackgroundLightLevel.Value, Data.LedIndicator.Value, Data.Occupancy.Value, Data.DaylightBasedControl.Value, WriteNode),
            FeatureSet.OccupancyDaylight.Values);

        if (Script is OccupancyDaylightDevice device && Data.HasScriptV2Values)
        {
            ExecuteReadWriteFunction(() => device.QueueOccupancyWrite(Data.OccupancyMode.Value, WriteNode), FeatureSet.OccupancyDaylight.OccupancyMode);
            ExecuteReadWriteFunction(() => device.QueueEcoLevelWrite(Data.EcoLevel.Value, WriteNode), FeatureSet.OccupancyDaylight.EcoLevel);
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable table = Script.GetData(featureName);
        if (table.Rows.Count == 0)
            return;

        DataRow row = table.Rows[0];
        if (featureName == FeatureSet.OccupancyDaylight.Values)
        {
            TmpData.HoldTime.Value = (int)row[FeatureSet.OccupancyDaylight.HoldTime];
            TmpData.ProlongTime.Value = (int)row[FeatureSet.OccupancyDaylight.ProlongTime];
            TmpData.GraceFading.Value = (int)row[FeatureSet.OccupancyDaylight.GraceFading];
            TmpData.BackgroundLightLevel.Value = (int)row[FeatureSet.OccupancyDaylight.BackgroundLightLevel];
            TmpData.LedIndicator.Value = (bool)row[FeatureSet.OccupancyDaylight.LedIndicator];
            TmpData.Occupancy.Value = (bool)row[FeatureSet.OccupancyDaylight.Occupancy];
            TmpData.DaylightBasedControl.Value = (bool)row[FeatureSet.OccupancyDaylight.DaylightBasedControl];
        }
        else if (featureName == FeatureSet.OccupancyDaylight.OccupancyMode)
        {
            TmpData.OccupancyMode.Value = (byte)row[FeatureSet.OccupancyDaylight.OccupancyMode];
        }
        else if (featureName == FeatureSet.OccupancyDaylight.EcoLevel)
        {
            TmpData.EcoLevel.Value = (byte)row[FeatureSet.OccupancyDaylight.EcoLevel];
        }
    }
}
