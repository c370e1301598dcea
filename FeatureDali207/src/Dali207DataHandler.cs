using System.Data;
using FeatureDali207;
using FeatureDali207DC;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Reads and writes the DALI 207 fast fade time and dimming curve through the DALI 207 DC script
/// (its first channel), and to and from project files.
/// </summary>
internal class Dali207DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private Dali207ViewModelData ConcreteModel => (Dali207ViewModelData)Model;

    private Dali207ViewModelData ConcreteTempModel => (Dali207ViewModelData)TempModel;

    public Dali207DataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali207)
    {
    }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// Each value is a one-column, one-row table whose table name, column name and item name are
    /// the value's FeatureSet key, as SetFeatureData reads it back.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        }
        else if (allowSaving)
        {
            foreach (var parameter in new[] { ConcreteModel.FastFadeTime, ConcreteModel.DimmingCurve })
            {
                var table = new DataTable(parameter.Name);
                table.Columns.Add(parameter.Name, typeof(byte));
                table.Rows.Add(parameter.Value);
                featureData.ItemData.Add(parameter.Name, new FeatureItemData { ItemName = parameter.Name, FeatureData = table });
            }
        }

        return featureData;
    }

    /// <summary>
    /// Both items must be present or nothing is loaded and null is returned. Values go into a
    /// clone, so the live model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.Dali207.FastFadeTime) || !data.ItemData.ContainsKey(FeatureSet.Dali207.DimmingCurve))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        var viewModel = (Dali207ViewModelData)ConcreteModel.Clone();

        if (allowLoadingConfiguration)
        {
            foreach (var parameter in new[] { viewModel.FastFadeTime, viewModel.DimmingCurve })
            {
                parameter.Value = (byte)data.ItemData[parameter.Name].FeatureData.Rows[0][parameter.Name];
            }
        }

        viewModel.Validate();
        return viewModel;
    }

    public override void ReadConfiguration()
    {
        var script = (Dali207DCScript)Script;
        ExecuteReadWriteFunction(() => script.ReadValues(ReadNode), FeatureSet.Dali207DC.Values);
    }

    /// <summary>
    /// The two values are written where the script's first channel stands.
    /// </summary>
    public override void WriteConfiguration()
    {
        var script = (Dali207DCScript)Script;
        var values = new byte[] { ConcreteModel.FastFadeTime.Value, ConcreteModel.DimmingCurve.Value };
        ExecuteReadWriteFunction(() => script.WriteValues(values, WriteNode), FeatureSet.Dali207DC.Values);
    }

    /// <summary>
    /// Device values go into the temporary model, not the live one; every feature name but the
    /// combined values read is ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName != FeatureSet.Dali207DC.Values)
            return;

        ConcreteTempModel.FastFadeTime.Value = (byte)Script.GetData(FeatureSet.Dali207DC.Channel1FastFadeTime).Rows[0][FeatureSet.Dali207DC.Channel1FastFadeTime];
        ConcreteTempModel.DimmingCurve.Value = (byte)Script.GetData(FeatureSet.Dali207DC.Channel1DimmingCurve).Rows[0][FeatureSet.Dali207DC.Channel1DimmingCurve];
    }
}
