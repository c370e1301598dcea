/*
 * Moves the CCT value between the view model, saved feature data and the device script. Saving
 * packs Model.CctValue into a one-row table with a single int column, keyed by
 * FeatureSet.Cct.Values. Loading reads row 0 of that table back into a clone of Model.
 * ReadConfiguration and WriteConfiguration pass the value to the CctScriptBase script. When the
 * script reports data for the CCT key, HandleFeatureDataReceived copies it into TempModel, not
 * Model.
 */
using FeatureCct;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;

internal class CctDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public CctDataHandler(CctViewModel viewModel) : base(viewModel, FeatureSet.Cct)
    {
    }

    private new CctViewModelData Model                      => (CctViewModelData) base.Model;
    private new CctViewModelData TempModel                  => (CctViewModelData) base.TempModel;

    #region IFileDataHandler

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureItemData cctValues;
        var returnValue = new FeatureGenerics.DataHandler.FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // If the model is invalid, the error is reported and a FeatureData with no item entries is
        // returned.
        if (!Model.IsValid)
        {
            this.InvokeErrorMessage(FeatureCctStrings.DataHandler_Error_InVMWhileSaving, null);
            return returnValue;
        }

        // When allowSaving is false, only the id, extension and version are returned.
        if (allowSaving)
        {
            DataTable cctTable = new DataTable(FeatureSet.Cct.Values);
            cctTable.Columns.Add(FeatureSet.Cct.Values, typeof(int));
            cctTable.Rows.Add(Model.CctValue.Value);

            cctValues = new FeatureItemData() { ItemName = FeatureSet.Cct.Values, FeatureData = cctTable };

            returnValue.ItemData.Add(cctValues.ItemName, cctValues);
        }

        return returnValue;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        FeatureItemData cctValues;

        if (!data.ItemData.ContainsKey(FeatureSet.Cct.Values))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // Loaded values go into a clone, so Model stays unchanged until the caller adopts the
        // returned view model.
        var newModel = (CctViewModelData)this.Model.Clone();

        if (allowLoadingConfiguration)
        {
            cctValues = data.ItemData[FeatureSet.Cct.Values];
            // This unboxes to int, so the column must hold ints and the table must have at least
            // one row, as GetFeatureData produces.
            newModel.CctValue.Value = (int)cctValues.FeatureData.Rows[0][FeatureSet.Cct.Values];
        }
        newModel.Validate();
        return newModel;
    }
    #endregion

    public override void ReadConfiguration()
    {
        var script = (CctScriptBase)Script;
        ExecuteReadWriteFunction(() => script.ScheduleRead(this.ReadNode), FeatureSet.Cct.Values);
    }

    public override void WriteConfiguration()
    {
        var script = (CctScriptBase)Script;
        ExecuteReadWriteFunction(() => script.ScheduleWrite(Model.CctValue.Value, this.WriteNode), FeatureSet.Cct.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        bool isFeatureCct = featureName == FeatureSet.Cct.Values;
        if (!isFeatureCct)
            return;

        var cctData = this.Script.GetData(featureName);
        // Row 0 exists only if the script's read appended it. ScheduleRead clears the table first,
        // so a value from an earlier read is not picked up here.
        this.TempModel.CctValue.Value = cctData.Rows[0].Field<int>(FeatureSet.Cct.Values);
    }
}
