using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Takes the quick lamp start enabled switch to and from project files; no file holds a script
/// for it, so nothing is read from or written to a device.
/// </summary>
internal class QuickLampStartDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// The key other feature groups give their enabled switch; QuickLampStartFeatures names none.
    /// </summary>
    private const string Enabled = "Enabled";

    public QuickLampStartDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.QuickLampStart)
    {
    }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// The Enabled table holds one bool row, the shape SetFeatureData reads back from row 0.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        }
        else if (allowSaving && Model.HasEnabled)
        {
            var table = new DataTable(Enabled);
            table.Columns.Add(Enabled, typeof(bool));
            table.Rows.Add(Model.FeatureEnabled);
            featureData.ItemData.Add(Enabled, new FeatureItemData { ItemName = Enabled, FeatureData = table });
        }

        return featureData;
    }

    /// <summary>
    /// Works on a clone so the live model stays untouched until the caller takes the returned one;
    /// the switch is loaded only when enabled values may be loaded and the data holds it.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        var viewModel = (FeatureViewModel)Model.Clone();

        if (allowLoadingEnabled && data.ItemData.ContainsKey(Enabled))
        {
            viewModel.FeatureEnabled = (bool)data.ItemData[Enabled].FeatureData.Rows[0][Enabled];
        }

        viewModel.Validate();
        return viewModel;
    }

    /// <summary>
    /// No script gives the switch, so nothing is received.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
    }
}
