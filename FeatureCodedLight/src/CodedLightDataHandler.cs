using System.Data;

using CommLayerInterface;
using DeviceLayerInterface;

using FeatureCodedLight;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using NetworkLayout;

using Utility;

/// <summary>
/// Moves the coded light enabled flag between the device script, the live and temporary view models
/// and feature data files.
/// </summary>
internal class CodedLightDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Data model property, views can instead directly stored data
    /// </summary>
    private CodedLightViewModelData DataModel => (CodedLightViewModelData)Model;

    /// <summary>
    /// Temporary data model property, views can instead directly stored data
    /// </summary>
    private CodedLightViewModelData TempDataModel => (CodedLightViewModelData)TempModel;

    public CodedLightDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.CodedLight)
    {
    }

    /// <summary>
    /// Handles reading feature enable/disable status. Must be connected to be executed. Must be specifically
    /// overriden in lower level class due to script type casting requirement.
    /// </summary>
    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(ReadEnabledNow, FeatureSet.CodedLight.Enabled);
    }

    /// <summary>
    /// Handles writing feature enable/disable status. Must be connected to be executed. Must be specifically
    /// overriden in lower level class due to script type casting requirement.
    /// </summary>
    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnabledNow, FeatureSet.CodedLight.Enabled);
    }

    /// <summary>
    /// Reads feature enable/disable status now. Must cast script type into scripting class to access generated
    /// methods.
    /// </summary>
    private void ReadEnabledNow()
    {
        ((CodedLightScript)Script).ReadFromNode(ReadNode);
    }

    /// <summary>
    /// Writes feature enable/disable status now. Must cast script type into scripting class to access generated
    /// methods.
    /// </summary>
    private void WriteEnabledNow()
    {
        ((CodedLightScript)Script).WriteToNode(DataModel.FeatureEnabled, WriteNode);
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The result is always returned, even when invalid, so callers get the feature identity
        // with an empty item set rather than null.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // Validate model
        if (!Model.IsValid)
        {
            // An invalid model is reported and yields no items, so nothing is saved from a model
            // that failed validation.
            string errorString = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string details = null;
            InvokeErrorMessage(errorString, details);
            return data;
        }

        // When saving is not allowed the data carries only identity and version, with no enabled
        // item.
        if (allowSaving)
        {
            // The table name and column name both use the Enabled key, matching what
            // SetFeatureData and the script read back.
            DataTable enabledTable = new DataTable(FeatureSet.CodedLight.Enabled);
            enabledTable.Columns.Add(FeatureSet.CodedLight.Enabled, typeof(bool));
            enabledTable.Rows.Add(DataModel.FeatureEnabled);

            FeatureItemData featureEnableData = new FeatureItemData { ItemName = FeatureSet.CodedLight.Enabled, FeatureData = enabledTable };

            // Add item to set of data
            data.ItemData.Add(featureEnableData.ItemName, featureEnableData);
        }

        return data;
    }

    /// <summary>
    /// Sets the view model data from a feature data object.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Loading fails with null when the enabled item is absent, even if allowLoadingEnabled is
        // false.
        if (!data.ItemData.ContainsKey(FeatureSet.CodedLight.Enabled))
        {
            string errorString = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string details = null;
            InvokeErrorMessage(errorString, details);
            return null;
        }

        // Works on a clone so the live model is untouched until the caller applies the returned
        // one.
        CodedLightViewModelData newModel = (CodedLightViewModelData)DataModel.Clone();

        if (allowLoadingEnabled)
        {
            FeatureItemData enableItemData = data.ItemData[FeatureSet.CodedLight.Enabled];
            // Only the first row is read; an item whose table has no rows would throw here.
            newModel.FeatureEnabled = (bool)enableItemData.FeatureData.Rows[0][FeatureSet.CodedLight.Enabled];
        }

        // Validation runs whether or not the flag was loaded, so the returned model carries a
        // current validity state.
        newModel.Validate();

        return newModel;
    }

    /// <summary>
    /// Handles if a feature data object being set is valid.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Triggered when a data object was received in the device management layer. Extract feature data as necessary and
    /// send to view.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Received values go into the temporary model, not the live one, so device results can be
        // compared before being applied.
        DataTable featureData = Script.GetData(featureName);

        // Depending on feature provided to update
        // Extract data feature event router will set.
        if (featureName == FeatureSet.CodedLight.Enabled)
        {
            // Assumes the script appended at least one row before raising the event for this
            // feature.
            TempDataModel.FeatureEnabled = (bool)featureData.Rows[0][FeatureSet.CodedLight.Enabled];
        }
    }
}
