using System.Data;
using FeatureCorridor;
using FeatureGenerics.DataHandler;
using Utility;

/// <summary>
/// Reads and writes the corridor settings through the feature's script: the enabled flag through
/// CorridorModeFeature, the levels and times through CorridorModeScript and the fade delay time,
/// where the model has it, through FadeDelayController.
/// </summary>
internal class CorridorDataHandler : FeatureDataHandlerBase
{
    public CorridorDataHandler(CorridorViewModel viewModel)
        : base(viewModel, FeatureSet.CorridorMode)
    {
    }

    private CorridorViewModelData TypedModel
    {
        get { return (CorridorViewModelData)Model; }
    }

    private CorridorViewModelData TypedTempModel
    {
        get { return (CorridorViewModelData)TempModel; }
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(() => ((CorridorModeFeature)Script).QueueReadEnabled(ReadNode), FeatureSet.CorridorMode.Enabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(() => ((CorridorModeFeature)Script).QueueWriteEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.CorridorMode.Enabled);
    }

    public override void ReadConfiguration()
    {
        CorridorModeScript script = (CorridorModeScript)Script;
        ExecuteReadWriteFunction(() => script.QueueNormalLevelClear(ReadNode), FeatureSet.CorridorMode.NormalLevel);
        ExecuteReadWriteFunction(() => script.QueueBackgroundLevelClear(ReadNode), FeatureSet.CorridorMode.BackgroundLevel);
        ExecuteReadWriteFunction(() => script.QueueFadeTimeClear(ReadNode), FeatureSet.CorridorMode.FadeTime);
        ExecuteReadWriteFunction(() => script.QueueProlongTimeClear(ReadNode), FeatureSet.CorridorMode.ProlongTime);
        ExecuteReadWriteFunction(() => script.QueueActivationTimeClear(ReadNode), FeatureSet.CorridorMode.ActivationTime);
        if (TypedModel.HasFadeDelayTime)
        {
            ExecuteReadWriteFunction(() => ((FadeDelayController)script).ResetFadeDelayTime(ReadNode), FeatureSet.CorridorMode.FadeDelayTime);
        }
    }

    public override void WriteConfiguration()
    {
        CorridorModeScript script = (CorridorModeScript)Script;
        ExecuteReadWriteFunction(() => script.SetNormalLevel(TypedModel.NormalLevel.Value, WriteNode), FeatureSet.CorridorMode.NormalLevel);
        ExecuteReadWriteFunction(() => script.SetBackgroundLevel(TypedModel.BackGroundLevel.Value, WriteNode), FeatureSet.CorridorMode.BackgroundLevel);
        ExecuteReadWriteFunction(() => script.SetFadeTime(TypedModel.FadeTime.Value, WriteNode), FeatureSet.CorridorMode.FadeTime);
        ExecuteReadWriteFunction(() => script.SetProlongTime(TypedModel.ProlongTime.Value, WriteNode), FeatureSet.CorridorMode.ProlongTime);
        ExecuteReadWriteFunction(() => script.SetActivationTime(TypedModel.ActivationTime.Value, WriteNode), FeatureSet.CorridorMode.ActivationTime);
        if (TypedModel.HasFadeDelayTime)
        {
            ExecuteReadWriteFunction(() => ((FadeDelayController)script).QueueFadeDelayWrite(TypedModel.FadeDelayTime.Value, WriteNode), FeatureSet.CorridorMode.FadeDelayTime);
        }
    }

    /// <summary>
    /// Values from the device go into TempModel; each table holds the one row of the last read.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = Script.GetData(featureName);
        if (featureName == FeatureSet.CorridorMode.Enabled)
            TempModel.FeatureEnabled = (bool)data.Rows[0][featureName];
        else if (featureName == FeatureSet.CorridorMode.NormalLevel)
            TypedTempModel.NormalLevel.Value = (int)data.Rows[0][featureName];
        else if (featureName == FeatureSet.CorridorMode.BackgroundLevel)
            TypedTempModel.BackGroundLevel.Value = (int)data.Rows[0][featureName];
        else if (featureName == FeatureSet.CorridorMode.FadeTime)
            TypedTempModel.FadeTime.Value = (int)data.Rows[0][featureName];
        else if (featureName == FeatureSet.CorridorMode.ProlongTime)
            TypedTempModel.ProlongTime.Value = (int)data.Rows[0][featureName];
        else if (featureName == FeatureSet.CorridorMode.ActivationTime)
            TypedTempModel.ActivationTime.Value = (int)data.Rows[0][featureName];
        else if (featureName == FeatureSet.CorridorMode.FadeDelayTime)
            TypedTempModel.FadeDelayTime.Value = (int)data.Rows[0][featureName];
    }
}
