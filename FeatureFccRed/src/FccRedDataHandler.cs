/*
 * Moves the five FccRed settings between a feature view model, saved feature data and the device
 * script: FRT execution state, FRT test ID, wireless interface, channel and light level.
 * SetFeatureData loads one-row tables into a clone of the current model, and GetFeatureData turns
 * the model back into one table per item. WriteConfiguration packs the same values into a
 * seven-byte block ending in a checksum. ReadConfiguration starts a reset read through the script,
 * and HandleFeatureDataReceived copies the values it reports into the temporary model.
 */
using System.Data;
using System.Linq;

using FeatureFccRed;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using Utility;

internal class FccRedDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor
    public FccRedDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.FccRed)
    {
    }
    #endregion



    #region Properties
    /// <summary>
    /// Both casts assume the base class holds FccRed model objects; any other model type throws
    /// InvalidCastException on first access.
    /// </summary>
    private FccRedViewModelData Model => (FccRedViewModelData)base.Model;

    private FccRedViewModelData TempModel => (FccRedViewModelData)base.TempModel;
    #endregion



    #region Methods

    #region IDataHandler implementation
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Works on a clone so the current model is left untouched; when allowLoadingConfiguration
        // is false the clone comes back unchanged apart from validation.
        var tempModel = (FccRedViewModelData)Model.Clone();
        do
        {
            if (allowLoadingConfiguration)
            {
                tempModel.SuspendEvents();
                {
                    FeatureItemData frtTestId = data.ItemData[FeatureSet.FccRed.FRTTestId];
                    // Each item is read from row 0 of its own table, in the column named after the
                    // item; the (byte) unboxing needs the stored value to be exactly a byte, and
                    // an empty table throws.
                    tempModel.FrtTestId.Value = (byte)frtTestId.FeatureData.Rows[0][FeatureSet.FccRed.FRTTestId];
                    
                    FeatureItemData channel = data.ItemData[FeatureSet.FccRed.Channel];
                    tempModel.Channel.Value = (byte)channel.FeatureData.Rows[0][FeatureSet.FccRed.Channel];
                    
                    FeatureItemData interfaceTechnology = data.ItemData[FeatureSet.FccRed.WirelessInterface];
                    tempModel.WirelessInterface.Value = (byte)interfaceTechnology.FeatureData.Rows[0][FeatureSet.FccRed.WirelessInterface];
                    
                    FeatureItemData frtExecutionState = data.ItemData[FeatureSet.FccRed.FRTExecutionState];
                    tempModel.FrtExecutionState.Value = (byte)frtExecutionState.FeatureData.Rows[0][FeatureSet.FccRed.FRTExecutionState];

                    FeatureItemData lightLevel = data.ItemData[FeatureSet.FccRed.LightLevel];
                    tempModel.LightLevel.Value = (byte)lightLevel.FeatureData.Rows[0][FeatureSet.FccRed.LightLevel];
                }
                tempModel.ResumeEvents();
            }
        } while (false);
        // Validation runs after events resume, so it judges all five loaded values together rather
        // than one at a time.
        tempModel.Validate();
        return tempModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The result always carries the model's feature ID extension and version, but items are
        // added only when the model is valid and saving is allowed; otherwise it is returned with
        // no items.
        var retFeature = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (Model.IsValid)
        {
            if (allowSaving)
            {
                // Each item becomes a one-column, one-row byte table named after the item, the
                // same shape SetFeatureData reads back by item and column name.
                var frtExecutionState = new DataTable(FeatureSet.FccRed.FRTExecutionState);
                frtExecutionState.Columns.Add(FeatureSet.FccRed.FRTExecutionState, typeof (byte));
                frtExecutionState.Rows.Add(Model.FrtExecutionState.Value);
                var frtExecutionStateItem = new FeatureItemData { ItemName = FeatureSet.FccRed.FRTExecutionState, FeatureData = frtExecutionState };
                retFeature.ItemData.Add(frtExecutionStateItem.ItemName, frtExecutionStateItem);

                var frtTestIdTable = new DataTable(FeatureSet.FccRed.FRTTestId);
                frtTestIdTable.Columns.Add(FeatureSet.FccRed.FRTTestId, typeof (byte));
                frtTestIdTable.Rows.Add(Model.FrtTestId.Value);
                var frttestIdItem = new FeatureItemData { ItemName = FeatureSet.FccRed.FRTTestId, FeatureData = frtTestIdTable };
                retFeature.ItemData.Add(frttestIdItem.ItemName, frttestIdItem);

                var wirelessInterface = new DataTable(FeatureSet.FccRed.WirelessInterface);
                wirelessInterface.Columns.Add(FeatureSet.FccRed.WirelessInterface, typeof (byte));
                wirelessInterface.Rows.Add(Model.WirelessInterface.Value);
                var wirelessInterfaceItem = new FeatureItemData { ItemName = FeatureSet.FccRed.WirelessInterface, FeatureData = wirelessInterface };
                retFeature.ItemData.Add(wirelessInterfaceItem.ItemName, wirelessInterfaceItem);

                var channel = new DataTable(FeatureSet.FccRed.Channel);
                channel.Columns.Add(FeatureSet.FccRed.Channel, typeof (byte));
                channel.Rows.Add(Model.Channel.Value);
                var channelItem = new FeatureItemData { ItemName = FeatureSet.FccRed.Channel, FeatureData = channel };
                retFeature.ItemData.Add(channelItem.ItemName, channelItem);

                var lightLevelTable = new DataTable(FeatureSet.FccRed.LightLevel);
                lightLevelTable.Columns.Add(FeatureSet.FccRed.LightLevel, typeof(byte));
                lightLevelTable.Rows.Add(Model.LightLevel.Value);
                var lightLevelItem = new FeatureItemData { ItemName = FeatureSet.FccRed.LightLevel, FeatureData = lightLevelTable};
                retFeature.ItemData.Add(lightLevelItem.ItemName, lightLevelItem);
            }
        }
        else
        {
            // An invalid model raises an error message with no description, and the item-less
            // feature is still returned to the caller.
            var errorString = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            const string description = null;
            InvokeErrorMessage(errorString, description);
        }
        return retFeature;
    }
    #endregion


    #region Overridden methods
    public override void ReadConfiguration()
    {
        var script = (FccRedFeatureScript) Script;
        // The read runs under the Values name, which is the only name HandleFeatureDataReceived
        // reacts to.
        ExecuteReadWriteFunction(() => script.ResetNodeData(ReadNode), FeatureSet.FccRed.Values);
    }

    public override void WriteConfiguration()
    {
        var script = (FccRedFeatureScript) Script;
        // Byte layout: 0 execution state, 1 test ID, 3 interface, 4 channel, 5 light level, 6
        // checksum.
        var values = new byte[7];
        values[0] = Model.FrtExecutionState.Value;
        values[1] = Model.FrtTestId.Value;
        values[3] = Model.WirelessInterface.Value;
        values[4] = Model.Channel.Value;
        values[5] = Model.LightLevel.Value;
        // Take(6) feeds only bytes 0 to 5 into the checksum, so the checksum slot itself is left
        // out of its own calculation.
        values[6] = Calculation.CalculateCheckSum(values.Take(6).ToArray(), new byte[0]);

        ExecuteReadWriteFunction(() => script.WriteNodeValues(values, WriteNode), FeatureSet.FccRed.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the combined Values notification is handled; any other feature name falls through
        // and changes nothing.
        switch (featureName)
        {
            case string id when id == FeatureSet.FccRed.Values:
            {
                var frtExecutionStateData = Script.GetData(FeatureSet.FccRed.FRTExecutionState);
                // Results go to TempModel, not Model; Field<byte> throws if the cell is null or
                // not a byte, and Rows[0] throws on an empty table.
                TempModel.FrtExecutionState.Value = frtExecutionStateData.Rows[0].Field<byte>(FeatureSet.FccRed.FRTExecutionState);

                var frtTestIdData = Script.GetData(FeatureSet.FccRed.FRTTestId);
                TempModel.FrtTestId.Value = frtTestIdData.Rows[0].Field<byte>(FeatureSet.FccRed.FRTTestId);

                var interfaceData = Script.GetData(FeatureSet.FccRed.WirelessInterface);
                TempModel.WirelessInterface.Value = interfaceData.Rows[0].Field<byte>(FeatureSet.FccRed.WirelessInterface);

                var channelData = Script.GetData(FeatureSet.FccRed.Channel);
                TempModel.Channel.Value = channelData.Rows[0].Field<byte>(FeatureSet.FccRed.Channel);

                var lightlevelData = Script.GetData(FeatureSet.FccRed.LightLevel);
                TempModel.LightLevel.Value = lightlevelData.Rows[0].Field<byte>(FeatureSet.FccRed.LightLevel);
                break;
            }
        }
    }
    #endregion Overridden methods

    #endregion
}
