using System.Data;
using System.Linq;
using FeatureDali209;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Takes the DALI 209 colour temperatures to and from project files; no file holds a script for
/// them, so nothing is read from or written to a device.
/// </summary>
internal class Dali209DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public Dali209DataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali209)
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
            foreach (var parameter in Model.Parameters.Values.Cast<Parameter<int>>())
            {
                var table = new DataTable(parameter.Name);
                table.Columns.Add(parameter.Name, typeof(int));
                table.Rows.Add(parameter.Value);
                featureData.ItemData.Add(parameter.Name, new FeatureItemData { ItemName = parameter.Name, FeatureData = table });
            }
        }

        return featureData;
    }

    /// <summary>
    /// Every item must be present or nothing is loaded and null is returned. Values go into a
    /// clone, so the live model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!Model.Parameters.Keys.All(data.ItemData.ContainsKey))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        var viewModel = (FeatureViewModel)Model.Clone();

        if (allowLoadingConfiguration)
        {
            foreach (var parameter in viewModel.Parameters.Values.Cast<Parameter<int>>())
            {
                parameter.Value = (int)data.ItemData[parameter.Name].FeatureData.Rows[0][parameter.Name];
            }
        }

        viewModel.Validate();
        return viewModel;
    }

    /// <summary>
    /// No script gives the values, so nothing is received.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
    }
}
