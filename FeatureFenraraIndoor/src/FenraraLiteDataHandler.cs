/*
 * Moves the FENRARA Lite enabled flag between the view model, saved feature data and the device.
 * Saving packs Model.FeatureEnabled into a one-row, one-column bool table stored under the enabled
 * item name. Loading reads that table into a clone of Model, validates the clone and returns it,
 * leaving Model itself untouched. Device reads and writes go through Script, cast to
 * FenraraLiteScript, and tables the script later reports for the enabled name are read into
 * TempModel.
 */
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.Lite;
using Utility;

/// <summary>
/// Bridges the FENRARA Lite view model, its device script and configuration files through a single
/// boolean item keyed by the feature's enabled name.
/// </summary>
internal class FenraraLiteDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public FenraraLiteDataHandler(FENRARALiteViewModel model) : base(model, FeatureSet.FenraraLite) { }

    /// <summary>
    /// Casts the base TempModel to the Lite data type; if the base holds another type, the cast
    /// throws InvalidCastException.
    /// </summary>
    private FENRARALiteViewModelData TempModel => (FENRARALiteViewModelData)base.TempModel;

    public bool IsDataValidForSaving() => Model.IsValid;

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model raises an error message and returns a FeatureData with no items, so
        // nothing is saved even when allowSaving is true.
        if (!Model.IsValid)
        {
            string errorMessage = string.Format(
                FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                FeatureId);

            InvokeErrorMessage(errorMessage, null);
            return featureData;
        }

        // ------------------------------
        // Save feature data
        // ------------------------------
        if (allowSaving)
        {
            // Feature: FENRARA Lite
            FeatureItemData item = new FeatureItemData();
            item.ItemName = FeatureSet.FenraraLite.Enabled;
            item.FeatureData = CreateTable();
            featureData.ItemData.Add(item.ItemName, item);
        }

        return featureData;
    }

    /// <summary>
    /// Returns null when the enabled item is missing. Otherwise it returns a validated clone, which
    /// keeps Model's values when allowLoadingEnabled is false.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Contains feature data?
        if (!data.ItemData.ContainsKey(FeatureSet.FenraraLite.Enabled))
        {
            string errorMessage = string.Format(
                FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                FeatureId);

            InvokeErrorMessage(errorMessage, null);
            return null;
        }

        // Use temporary model
        FENRARALiteViewModelData tempModel = (FENRARALiteViewModelData)Model.Clone();

        // Read enabled status
        if (allowLoadingEnabled)
        {
            DataTable table = data.ItemData[FeatureSet.FenraraLite.Enabled].FeatureData;
            ReadFeatureData(table, tempModel);
        }

        // Validate
        tempModel.Validate();
        return tempModel;
    }

    public override void ReadEnabled()
    {
        // Read fenrara data and set values in view
        FenraraLiteScript fenraraLiteScript = (FenraraLiteScript)Script;
        // The lambda hands the script call to ExecuteReadWriteFunction, tagged with the enabled
        // item name.
        ExecuteReadWriteFunction(() => fenraraLiteScript.ReadEnabledFromDevice(ReadNode), FeatureSet.FenraraLite.Enabled);
    }

    public override void WriteEnabled()
    {
        // Write fenrara data
        FenraraLiteScript fenraraLiteScript = (FenraraLiteScript)Script;
        ExecuteReadWriteFunction(() => fenraraLiteScript.WriteEnabledToDevice(Model.FeatureEnabled, WriteNode), FeatureSet.FenraraLite.Enabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable tableFromScript = Script.GetData(featureName);

        // Only the enabled table is read into the model; data fetched for other names is ignored.
        if (featureName == FeatureSet.FenraraLite.Enabled)
        {
            ReadFeatureData(tableFromScript, TempModel);
        }
    }

    private DataTable CreateTable()
    {
        DataTable data = new DataTable(FeatureSet.FenraraLite.Enabled);
        data.Columns.Add(FeatureSet.FenraraLite.Enabled, typeof(bool));
        // Single row holding the current flag; for example, an enabled model gives one row
        // containing true.
        data.Rows.Add(Model.FeatureEnabled);
        return data;
    }

    private void ReadFeatureData(DataTable table, FENRARALiteViewModelData model)
    {
        // A missing column, or zero or several rows, leaves the model unchanged. This matches the
        // one-row shape that CreateTable builds.
        if (table.Columns.Contains(FeatureSet.FenraraLite.Enabled) && table.Rows.Count == 1)
        {
            model.FeatureEnabled = (bool)table.Rows[0][FeatureSet.FenraraLite.Enabled];
        }
    }
}
