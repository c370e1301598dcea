using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureLpt;
using Utility;

/// <summary>
/// Moves the LPT execution state, test id and test result between the view model, feature files
/// and the device script.
/// </summary>
internal class LptDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private LptViewModelData Data => (LptViewModelData)Model;
    private LptViewModelData TempData => (LptViewModelData)TempModel;

    public LptDataHandler(LptViewModel model) : base(model, FeatureSet.Lpt) { }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// The values are one table of one row, its columns those of the script's table. An invalid
    /// model is reported and only the header is returned.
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
            var table = new DataTable(FeatureSet.Lpt.Values);
            foreach (string column in MemoryBankAccessBase.Columns)
            {
                table.Columns.Add(column, typeof(byte));
            }

            table.Rows.Add(Data.ExecutionState.Value, Data.TestId.Value, Data.TestResult.Value);
            featureData.ItemData.Add(FeatureSet.Lpt.Values, new FeatureItemData { ItemName = FeatureSet.Lpt.Values, FeatureData = table });
        }

        return featureData;
    }

    /// <summary>
    /// A file without the values is rejected with null. The values go into a clone, so the live
    /// model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.Lpt.Values))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        var viewModel = (LptViewModelData)Data.Clone();
        if (allowLoadingConfiguration)
        {
            Apply(data.ItemData[FeatureSet.Lpt.Values].FeatureData.Rows[0], viewModel);
        }

        viewModel.Validate();
        return viewModel;
    }

    public override void ReadConfiguration()
    {
        var script = (MemoryBankAccessBase)Script;
        ExecuteReadWriteFunction(() => script.QueueRead(ReadNode), FeatureSet.Lpt.Values);
    }

    public override void WriteConfiguration()
    {
        var script = (MemoryBankAccessBase)Script;
        byte executionState = Data.ExecutionState.Value;
        byte testId = Data.TestId.Value;
        ExecuteReadWriteFunction(() => script.QueueWrite(executionState, testId, WriteNode), FeatureSet.Lpt.Values);
    }

    /// <summary>
    /// A received row lands in the temporary model, not in the live one.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.Lpt.Values)
        {
            Apply(Script.GetData(featureName).Rows[0], TempData);
        }
    }

    private static void Apply(DataRow row, LptViewModelData viewModel)
    {
        viewModel.ExecutionState.Value = (byte)row[MemoryBankAccessBase.Columns[0]];
        viewModel.TestId.Value = (byte)row[MemoryBankAccessBase.Columns[1]];
        viewModel.TestResult.Value = (byte)row[MemoryBankAccessBase.Columns[2]];
    }
}
