using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel;
using Utility;

/// <summary>
/// Data handler of the minimum dim level feature (no file holds one; written from the plug-in and
/// the project file layout 072's CreateMinDimLevelFeatureActivity builds): the enabled flag and the
/// level, each a one-column, one-row table named after its item, to and from project files only (the
/// scripts' banks are undecoded).
/// </summary>
internal class MinDimLevelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private MinDimLevelViewModelData ModelMinDimLevel => (MinDimLevelViewModelData)Model;

    public MinDimLevelDataHandler(MinDimLevelViewModel model)
        : base(model, FeatureSet.MinDimLevel) { }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// Always returns a FeatureData with the header fields; the items are added only when the
    /// model is valid and saving is allowed.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return featureData;
        }

        if (allowSaving)
        {
            AddItem(featureData, FeatureSet.MinDimLevel.Enabled, typeof(bool), Model.FeatureEnabled);
            AddItem(featureData, FeatureSet.MinDimLevel.Value, typeof(int), ModelMinDimLevel.MinDimLevelValue.Value);
        }

        return featureData;
    }

    private static void AddItem(FeatureData featureData, string itemName, System.Type type, object value)
    {
        var table = new DataTable(itemName);
        table.Columns.Add(itemName, type);
        table.Rows.Add(value);
        featureData.ItemData.Add(itemName, new FeatureItemData { ItemName = itemName, FeatureData = table });
    }

    /// <summary>
    /// Both items must be present or nothing is loaded and null is returned. Values go into a
    /// clone, so the live model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevel.Enabled) || !data.ItemData.ContainsKey(FeatureSet.MinDimLevel.Value))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        var viewModel = (MinDimLevelViewModelData)ModelMinDimLevel.Clone();
        if (allowLoadingEnabled)
        {
            viewModel.FeatureEnabled = (bool)data.ItemData[FeatureSet.MinDimLevel.Enabled].FeatureData.Rows[0][FeatureSet.MinDimLevel.Enabled];
        }
        if (allowLoadingConfiguration)
        {
            viewModel.MinDimLevelValue.Value = (int)data.ItemData[FeatureSet.MinDimLevel.Value].FeatureData.Rows[0][FeatureSet.MinDimLevel.Value];
        }

        viewModel.Validate();
        return viewModel;
    }

    public override void ReadConfiguration()
    {
    }

    public override void WriteConfiguration()
    {
    }

    /// <summary>
    /// Nothing is read from the device, so no feature data arrives.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
    }
}
