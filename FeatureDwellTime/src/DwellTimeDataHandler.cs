using System.Data;
using FeatureDwellTime;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the dwell time active and enabled settings between the view model and feature files; no
/// file holds a dwell time script, so nothing is read from or written to a device.
/// </summary>
internal class DwellTimeDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private DwellTimeViewModelData Data => (DwellTimeViewModelData)Model;

    public DwellTimeDataHandler(DwellTimeViewModel model) : base(model, FeatureSet.DwellTime) { }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// Each setting is a one-column, one-row table whose table name, column name and item key are
    /// the parameter's name. An invalid model is reported and only the header is returned.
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
            foreach (Parameter<bool> parameter in new[] { Data.Active, Data.Enabled })
            {
                var table = new DataTable(parameter.Name);
                table.Columns.Add(parameter.Name, typeof(bool));
                table.Rows.Add(parameter.Value);
                featureData.ItemData.Add(parameter.Name, new FeatureItemData { ItemName = parameter.Name, FeatureData = table });
            }
        }

        return featureData;
    }

    /// <summary>
    /// Both settings must be present or nothing is loaded and null is returned. Values go into a
    /// clone, so the live model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(Data.Active.Name) || !data.ItemData.ContainsKey(Data.Enabled.Name))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        var viewModel = (DwellTimeViewModelData)Data.Clone();
        if (allowLoadingConfiguration)
        {
            foreach (Parameter<bool> parameter in new[] { viewModel.Active, viewModel.Enabled })
            {
                parameter.Value = (bool)data.ItemData[parameter.Name].FeatureData.Rows[0][parameter.Name];
            }
        }

        viewModel.Validate();
        return viewModel;
    }

    /// <summary>
    /// No script sends dwell time values.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName) { }
}
