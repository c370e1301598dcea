/*
 * Exposes the TxPower feature to the plugin framework: it hands out a memory-bank script by id, a
 * view model, an initializer call and a data handler. The data handler moves one signed byte
 * between three places: saved FeatureData tables, the view model and the device script.
 * SetFeatureData loads a table into a clone of the model, and GetFeatureData builds a one-row
 * table from the model. ReadConfiguration and WriteConfiguration queue script actions. Read
 * results come back through HandleFeatureDataReceived into the temporary model.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureTxPower;
using NetworkLayout;
using System.Data;
using Utility;

namespace FeatureTxPower
{
    public class FeatureTxPower : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.TxPower.FeatureId; }
        }

        /// <summary>
        /// Only TxPowerMemoryBank.FileName produces a script; any other id returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case TxPowerMemoryBank.FileName:

                    return new TxPowerMemoryBank(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored, since the id and name always
            // come from FeatureSet.TxPower.
            return new TxPowerViewModel(FeatureSet.TxPower.FeatureId, FeatureSet.TxPower.ShortName, featureVersion);
        }

        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            TxPowerViewModelInitializer.Initialize(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new TxPowerDataHandler(viewModel);
        }
    }
}

internal class TxPowerDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public TxPowerDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.TxPower)
    {

    }

    private TxPowerViewModelData TxPowerModel
    {
        get { return (TxPowerViewModelData)Model; }
    }

    private TxPowerViewModelData TxPowerTempModel
    {
        get { return (TxPowerViewModelData)TempModel; }
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Works on a clone so the live Model stays untouched, and the caller receives that clone.
        TxPowerViewModelData tempModel = (TxPowerViewModelData)TxPowerModel.Clone();

        if (allowLoadingConfiguration)
        {
            tempModel.SuspendEvents();

            FeatureItemData txPower = data.ItemData[FeatureSet.TxPower.TxPower];
            // Only the first row is read, and the cell is unboxed as sbyte, so an empty table or a
            // differently typed column throws here.
            tempModel.TxPower.Value = (sbyte)txPower.FeatureData.Rows[0][FeatureSet.TxPower.TxPower];

            tempModel.ResumeEvents();
        }

        // Validation runs even when loading is skipped, so the returned clone always carries a
        // current validity state.
        tempModel.Validate();

        return tempModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model reports an error and returns a FeatureData with no items instead of
        // throwing.
        if (!TxPowerModel.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage, null);

            return data;
        }

        // When allowSaving is false, the result has only the header fields (id, extension,
        // version) and no item tables.
        if (allowSaving)
        {
            System.Data.DataTable txPower = new System.Data.DataTable(FeatureSet.TxPower.TxPower);
            txPower.Columns.Add(FeatureSet.TxPower.TxPower, typeof(sbyte));
            txPower.Rows.Add(TxPowerModel.TxPower.Value);

            FeatureItemData txPowerItem = new FeatureItemData { ItemName = FeatureSet.TxPower.TxPower, FeatureData = txPower};
            data.ItemData.Add(txPowerItem.ItemName, txPowerItem);
        }

        return data;
    }

    public override void ReadConfiguration()
    {
        TxPowerScriptBase script = (TxPowerScriptBase)Script;

        ExecuteReadWriteFunction(() => script.ReadNodeData(ReadNode), FeatureSet.TxPower.Values);
    }

    public override void WriteConfiguration()
    {
        byte[] values = new byte[1];
        // The sbyte-to-byte cast keeps the bit pattern in an unchecked context, so for example -4
        // is sent as 252.
        values[0] = (byte)TxPowerModel.TxPower.Value;

        TxPowerScriptBase script = (TxPowerScriptBase)Script;

        ExecuteReadWriteFunction(() => script.WriteNodeData(values, WriteNode), FeatureSet.TxPower.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.TxPower.Values)
        {
            System.Data.DataTable txPower = Script.GetData(FeatureSet.TxPower.TxPower);
            // Values received from the device go into TempModel, not Model.
            TxPowerTempModel.TxPower.Value = txPower.Rows[0].Field<sbyte>(FeatureSet.TxPower.TxPower);
        }
    }
}
