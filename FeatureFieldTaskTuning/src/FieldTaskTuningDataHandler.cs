using System.Data;
using FeatureFieldTaskTuning;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the field task tuning value between the view model, feature files and the device script.
/// </summary>
internal class FieldTaskTuningDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private FieldTaskTuningViewModelData Data => (FieldTaskTuningViewModelData)Model;
    private FieldTaskTuningViewModelData TempData => (FieldTaskTuningViewModelData)TempModel;

    public FieldTaskTuningDataHandler(FieldTaskTuningViewModel model) : base(model, FeatureSet.FieldTaskTuning) { }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// The value is a one-column, one-row table whose table name, column name and item key are the
    /// item name. An invalid model is reported and only the header is returned.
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
            var table = new DataTable(MemoryBankTask.TuningValue);
            table.Columns.Add(MemoryBankTask.TuningValue, typeof(int));
            table.Rows.Add(Data.FieldTaskTuningValue.Value);
            featureData.ItemData.Add(MemoryBankTask.TuningValue, new FeatureItemData { ItemName = MemoryBankTask.TuningValue, FeatureData = table });
        }

        return featureData;
    }

    /// <summary>
    /// A file without the value is rejected with null. The value goes into a clone, so the live
    /// model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(MemoryBankTask.TuningValue))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        var viewModel = (FieldTaskTuningViewModelData)Data.Clone();
        if (allowLoadingConfiguration)
        {
            viewModel.FieldTaskTuningValue.Value = (int)data.ItemData[MemoryBankTask.TuningValue].FeatureData.Rows[0][MemoryBankTask.TuningValue];
        }

        viewModel.Validate();
        return viewModel;
    }

    public override void ReadConfiguration()
    {
        var script = (MemoryBankTask)Script;
        ExecuteReadWriteFunction(() => script.QueueRead(ReadNode), MemoryBankTask.TuningValue);
    }

    public override void WriteConfiguration()
    {
        var script = (MemoryBankTask)Script;
        int value = Data.FieldTaskTuningValue.Value;
        ExecuteReadWriteFunction(() => script.QueueWrite(value, WriteNode), MemoryBankTask.TuningValue);
    }

    /// <summary>
    /// A received value lands in the temporary model, not in the live one.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == MemoryBankTask.TuningValue)
        {
            TempData.FieldTaskTuningValue.Value = (int)Script.GetData(featureName).Rows[0][MemoryBankTask.TuningValue];
        }
    }
}
