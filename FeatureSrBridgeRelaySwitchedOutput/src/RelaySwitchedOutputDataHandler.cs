/*
 * Data handler that moves the single relay-behavior byte between the view model, a saved file and
 * the device. GetFeatureData and SetFeatureData pack and unpack the byte as a one-row, one-column
 * DataTable keyed RelayBehavior. ReadConfiguration and WriteConfiguration cast Script to
 * FeatureMemoryBankBase and queue reads and writes on it, and HandleFeatureDataReceived copies a
 * received byte into the temporary model.
 */
using System.Data;

using CommLayerInterface;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using FeatureSrBridgeRelaySwitchedOutput;

using Utility;

internal class RelaySwitchedOutputDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region properties
    /// <summary>
    /// Data views the committed Model and TempData the TempModel; each is null if its model is of
    /// another type.
    /// </summary>
    private SrBridgeRelaySwitchedOutputViewModelData Data { get { return Model as SrBridgeRelaySwitchedOutputViewModelData; } }
    private SrBridgeRelaySwitchedOutputViewModelData TempData { get { return TempModel as SrBridgeRelaySwitchedOutputViewModelData; } }
    #endregion

    #region constructors
    public RelaySwitchedOutputDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.SrBridgeRelaySwitchedOutput) { }
    #endregion constructors

    #region IFileDataHandler
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var retVal = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // Invalid data yields an error message and a FeatureData with no items, not null.
        if (!Data.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
            return retVal;
        }
        else if (allowSaving)
        {
            {
                // Table and column both use the RelayBehavior name, matching what SetFeatureData
                // reads back: for a value of 3 the file holds one row whose RelayBehavior cell is
                // 3.
                var dataTable = new DataTable(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
                dataTable.Columns.Add(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, typeof(byte));
                dataTable.Rows.Add(Data.RelayBehavior.Value);
                var featureItemData = new FeatureItemData { ItemName = FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, FeatureData = dataTable };
                retVal.ItemData.Add(featureItemData.ItemName, featureItemData);
            }
            return retVal;
        }
        // With allowSaving false the result likewise carries no items.
        return retVal;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A missing RelayBehavior item aborts loading with null rather than a partial model.
        if (!data.ItemData.ContainsKey(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        // Work on a clone so the current model stays unchanged; when allowLoadingConfiguration is
        // false the clone keeps the current value but is still validated and returned.
        var clonedData = (SrBridgeRelaySwitchedOutputViewModelData)Data.Clone();
        if (allowLoadingConfiguration)
        {
            FeatureItemData featureData = data.ItemData[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior];
            // Only the first row is read; an empty table throws, and the cast assumes the cell
            // holds a boxed byte.
            clonedData.RelayBehavior.Value = ((byte)featureData.FeatureData.Rows[0][FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior]);
        }

        clonedData.Validate();
        return clonedData;
    }

    public bool IsDataValidForSaving() { return Model.IsValid; }
    #endregion

    #region IFeatureDataHandler
    public override void ReadConfiguration()
    {
        var script = (FeatureMemoryBankBase)Script;
        ExecuteReadWriteFunction(() => script.QueueReadBehavior(ReadNode), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
    }

    public override void WriteConfiguration()
    {
        var script = (FeatureMemoryBankBase)Script;
        // The byte is copied into the array now, so later edits to the model do not change what
        // the queued write sends.
        var data = new byte[] { Data.RelayBehavior.Value };
        ExecuteReadWriteFunction(() => script.QueueWriteBehavior(data, WriteNode), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
    }
    #endregion

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Other feature names are ignored.
        if (featureName == FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior)
        {
            var dataTable = Script.GetData(featureName);
            // The received value lands in TempData, leaving Data unchanged here.
            TempData.RelayBehavior.Value = (byte)dataTable.Rows[0][FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior];
        }
    }
}
