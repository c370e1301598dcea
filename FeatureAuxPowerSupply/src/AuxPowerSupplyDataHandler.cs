/*
 * Moves the single aux supply voltage byte between the view model, saved feature data and the
 * device. Loading from a file fills a clone of the current view model data, validates it and
 * returns it, so the live Model is left as it was. Saving writes a one-row, one-column byte table
 * whose names match what loading reads back. Device reads and writes go through the
 * MemoryBankDevice script queue under the Values name, and values returned by a read are stored in
 * TempModel rather than Model.
 */
using CommLayerInterface;
using FeatureAuxPowerSupply;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Data;
using Utility;

internal class AuxPowerSupplyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public AuxPowerSupplyDataHandler(FeatureViewModel viewModel)
                                                    : base(viewModel, FeatureSet.AuxPowerSupply)
    {
    }

    #region Properties
    private AuxPowerSupplyViewModelData ViewModelData
    {
        get { return (AuxPowerSupplyViewModelData)Model; }
    }

    private AuxPowerSupplyViewModelData TempViewModelData
    {
        get { return (AuxPowerSupplyViewModelData)TempModel; }
    }
    #endregion Properties

    #region IDataHandler

    /// <inheritdoc/>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <inheritdoc/>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The caller receives this clone. Model itself is never changed here.
        var viewModel = (AuxPowerSupplyViewModelData)ViewModelData.Clone();

        if (allowLoadingConfiguration)
        {
            // Pairs with ResumeEvents below, so the voltage assignment happens while the clone's
            // events are suspended.
            viewModel.SuspendEvents();

            // Takes row 0 of the table stored under the AuxSupplyVoltage item and casts it to
            // byte. A missing item, an empty table or a value that is not a byte throws here.
            viewModel.AuxSupplyVoltage.Value = (byte)data.ItemData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].FeatureData.Rows[0][FeatureSet.AuxPowerSupply.AuxSupplyVoltage];

            viewModel.ResumeEvents();
        }

        // Runs even when configuration loading is disallowed, so the returned clone always carries
        // an up-to-date validity state.
        viewModel.Validate();

        return viewModel;
    }

    /// <inheritdoc/>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // Invalid data produces an error message and a FeatureData with no items instead of an
        // exception.
        if (!ViewModelData.IsValid)
        {
            var msg = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                                    FeatureId);
            InvokeErrorMessage(msg, null);

            return data;
        }

        // When saving is disallowed, the result holds only the id, extension and version.
        if (allowSaving)
        {
            // The table name, column name and byte type match what SetFeatureData reads, so a
            // saved file loads back.
            var itemTable = new DataTable(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);

            itemTable.Columns.Add(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, typeof(byte));

            itemTable.Rows.Add(ViewModelData.AuxSupplyVoltage.Value);

            var itemData = new FeatureItemData
            {
                ItemName = FeatureSet.AuxPowerSupply.AuxSupplyVoltage,
                FeatureData = itemTable
            };

            data.ItemData.Add(itemData.ItemName, itemData);
        }

        return data;
    }
    #endregion

    #region FeatureDataHandlerBase

    /// <inheritdoc/>
    public override void ReadConfiguration()
    {
        // Script must be a MemoryBankDevice, or this cast throws.
        var script = (MemoryBankDevice)Script;

        #region Local Methods
        void RunRead()
        {
            script.QueueReadNode(ReadNode);
        }
        #endregion Local Methods

        ExecuteReadWriteFunction(RunRead, FeatureSet.AuxPowerSupply.Values);
    }

    /// <inheritdoc/>
    public override void WriteConfiguration()
    {
        var script = (MemoryBankDevice)Script;

        // The device payload is a single byte holding the voltage.
        var values = new byte[1];

        values[0] = ViewModelData.AuxSupplyVoltage.Value;

        #region Local Methods
        void RunWrite()
        {
            script.QueueWriteNode(values, WriteNode);
        }
        #endregion Local Methods

        ExecuteReadWriteFunction(RunWrite, FeatureSet.AuxPowerSupply.Values);
    }
    #endregion FeatureDataHandlerBase

    #region FeatureDataHandlerBase Overrides
    /// <inheritdoc/>
    public override void HandleFeatureDataReceived(string featureName)
    {
        switch (featureName)
        {
            case string id when id == FeatureSet.AuxPowerSupply.Values:
                // Row 0 is read below, so the script must have added a row after QueueReadNode
                // cleared the table.
                var itemTable = Script.GetData(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);

                // Writes to TempViewModelData, so Model is not updated by a device read here.
                TempViewModelData.AuxSupplyVoltage.Value = itemTable.Rows[0].Field<byte>(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);
                break;
        }
    }
    #endregion FeatureDataHandlerBase Overrides
}
