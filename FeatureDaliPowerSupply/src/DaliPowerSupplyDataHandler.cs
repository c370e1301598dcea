/*
 * Moves the DALI power supply's enabled flag between the view model and a FeatureData table for
 * saving and loading. It also asks the controller script to read or write that flag on a device.
 * GetFeatureData packs Model.FeatureEnabled into a table with one bool column and one row, and
 * SetFeatureData reads it back into a validated clone of the current data. ReadEnabled and
 * WriteEnabled pass the queueing to MemoryBankControllerBase, and HandleFeatureDataReceived copies
 * the read result into TempData.
 */
using System.Data;
using FeatureDaliPowerSupply;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class DaliPowerSupplyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DaliPowerSupplyDataHandler(DaliPowerSupplyViewModel model) : base(model, FeatureSet.DaliPowerSupply)
    {
    }

    /// <summary>
    /// Data and TempData cast the base models, so an InvalidCastException is thrown if either holds
    /// another type.
    /// </summary>
    private DaliPowerSupplyViewModelData Data => (DaliPowerSupplyViewModelData)base.Model;
    private DaliPowerSupplyViewModelData TempData => (DaliPowerSupplyViewModelData)base.TempModel;

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData returnObject = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // When the model is invalid, an error is raised and the returned FeatureData carries only
        // the id, extension and version, with no item entries.
        if (Model.IsValid)
        {
            FeatureItemData data;
            // The table has one bool column named after the enabled item and one row holding the
            // flag, and the loaders read row 0 of that column.
            DataTable enabledValue = new DataTable();
            {
                enabledValue.Columns.Add(FeatureSet.DaliPowerSupply.Enabled, typeof(bool));
                enabledValue.Rows.Add(Model.FeatureEnabled);

                data = new FeatureItemData()
                {
                    ItemName = FeatureSet.DaliPowerSupply.Enabled,
                    FeatureData = enabledValue,
                };

                returnObject.ItemData.Add(data.ItemName, data);
            }
            return returnObject;
        }
        else
        {
            string error = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(error);
        }
        return returnObject;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (data.ItemData.ContainsKey(FeatureSet.DaliPowerSupply.Enabled))
        {
            // The current Data is cloned, so loading leaves the live model unchanged until the
            // caller uses the returned copy.
            DaliPowerSupplyViewModelData newModel = (DaliPowerSupplyViewModelData)Data.Clone();

            FeatureItemData enabled = data.ItemData[FeatureSet.DaliPowerSupply.Enabled];

            // This needs at least one row holding a boolean; an empty table or a DBNull cell
            // throws here.
            newModel.FeatureEnabled = (bool)enabled.FeatureData.Rows[0][FeatureSet.DaliPowerSupply.Enabled];
            newModel.Validate();

            return newModel;
        }
        else
        {
            string error = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(error);
        }
        // Null is returned only after the missing-item error has been raised.
        return null;
    }

    public override void ReadEnabled()
    {
        // The cast runs only when the lambda is invoked, so Script must derive from
        // MemoryBankControllerBase or the call throws at that point.
        ExecuteReadWriteFunction(() => ((MemoryBankControllerBase)Script).QueueReadEnabled(ReadNode), FeatureSet.DaliPowerSupply.Enabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(() => ((MemoryBankControllerBase)Script).QueueWriteEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.DaliPowerSupply.Enabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.DaliPowerSupply.Enabled)
        {
            DataTable data = Script.GetData(featureName);

            // A completed read lands in TempData, not Data; row 0 exists only after the controller
            // has added it through AddEnabledRow.
            TempData.FeatureEnabled = (bool)data.Rows[0][FeatureSet.DaliPowerSupply.Enabled];
        }
    }
}
