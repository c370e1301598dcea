/*
 * Converts one device's two-channel lighting settings between three forms: the view model, the
 * saved FeatureData item tables, and the byte buffers used for device reads and writes. Each
 * channel holds power-on, system-failure, min and max levels, fade rate and time, extended fade
 * base and multiplier, short address, operating mode, a 16-bit group mask and sixteen scene
 * values. SetFeatureData loads saved tables into a validated clone of Model, and
 * GetFeatureData(bool) turns Model back into one table per channel. ReadConfiguration and
 * WriteConfiguration send per-channel requests through Script, and HandleFeatureDataReceived
 * copies values that Script returns into TempModel. Several positional layouts must stay in step:
 * columns 0–26 of the saved tables, bytes 0–27 of the write buffers, and rows 0–27 of the received
 * channel tables.
 */
using System.Data;
using System.Linq;
using Utility;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using FeatureGenerics;
using FeatureDali102DC;

/// <summary>
/// Feature data handler for the two-channel device feature. It keeps no state of its own; it works
/// on the base class's Model, TempModel, Script, ReadNode and WriteNode, and reports problems
/// through InvokeErrorMessage.
/// </summary>
internal class Dali102DCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Registers this handler with the base class under FeatureSet.Dali102DC, which supplies the
    /// FeatureId used in error messages and in the FeatureData header.
    /// </summary>
    public Dali102DCDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali102DC) 
    {}

    /// <summary>
    /// Typed view of the base Model, used for loading, saving and writing. The direct cast throws
    /// InvalidCastException if Model holds any other type, so every member that reads this property
    /// depends on the base being built with Dali102DCViewModelData.
    /// </summary>
    private Dali102DCViewModelData model
    {
        get
        {
            return (Dali102DCViewModelData) this.Model;
        }
    }

    /// <summary>
    /// Typed view of the base TempModel. Only HandleFeatureDataReceived writes here, so values read
    /// back from the device land in TempModel and never directly in Model.
    /// </summary>
    private Dali102DCViewModelData tempModel
    {
        get { return (Dali102DCViewModelData) this.TempModel; }
    }

    /// <summary>
    /// Uses the same IsValid flag that GetFeatureData checks, so a caller can learn before saving
    /// whether GetFeatureData will report an error and return a header with no items.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    /// <summary>
    /// Sets the data for feature
    /// </summary>
    /// <param name="data">Data for feature</param>
    /// <param name="allowLoadingEnabled">Boolean to indicate whether to load enabled flag</param>
    /// <param name="allowLoadingConfiguration">Boolean to indicate whether to load configuration</param>
    /// <returns>Returns FeatureViewModel</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both channel item names must be present before any lookup. Otherwise an error naming
        // FeatureId is raised and null is returned instead of a view model, so callers must handle
        // a null result.
        if (!HasRequiredFeatureSubNames(data))
        {
            this.InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId));
            return null;
        }

        // The loaded values go into a clone, so the current Model is left as it is. The caller
        // gets the clone back as the new view model.
        var featureDataModel = (Dali102DCViewModelData) this.model.Clone();

        // When configuration loading is not allowed, the clone keeps the current Model's values
        // and is only validated. allowLoadingEnabled is not consulted anywhere in this method.
        if (allowLoadingConfiguration)
        {
            // Every channel assignment below sits between SuspendEvents and the ResumeEvents call
            // at the end of this block.
            featureDataModel.SuspendEvents();

            // Only row 0 of each item table is used, and its columns are read by position, not by
            // name. The positions match the column order that GetFeatureData(DataSet) creates.
            // Each (byte) or (ushort) cast unboxes an object, so the stored value must be exactly
            // that type, or InvalidCastException is thrown.
            var channelOneData = data.ItemData[FeatureSet.Dali102DC.ChannelOneSettings];
            featureDataModel.PowerOnLevel.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[0];
            featureDataModel.SystemFailureLevel.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[1];
            featureDataModel.MinLevel.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[2];
            featureDataModel.MaxLevel.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[3];
            featureDataModel.FadeRate.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[4];
            featureDataModel.FadeTime.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[5];
            featureDataModel.ExtendedFadeTimeBase.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[6];
            featureDataModel.ExtendedFadeTimeMultiplier.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[7];
            featureDataModel.ShortAddress.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[8];
            featureDataModel.OperatingMode.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[9];
            // Column 10 holds the group mask as a single ushort. This is the one column that is
            // not a byte, and the reason each table has 27 columns while each write buffer has 28
            // bytes.
            featureDataModel.GearGroups.Value = (ushort)channelOneData.FeatureData.Rows[0].ItemArray[10];
            // Scenes fill columns 11–26, with SceneN at column N+11. For example, Scene0 is read
            // from column 11 and Scene15 from column 26.
            featureDataModel.Scene0.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[11];
            featureDataModel.Scene1.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[12];
            featureDataModel.Scene2.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[13];
            featureDataModel.Scene3.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[14];
            featureDataModel.Scene4.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[15];
            featureDataModel.Scene5.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[16];
            featureDataModel.Scene6.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[17];
            featureDataModel.Scene7.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[18];
            featureDataModel.Scene8.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[19];
            featureDataModel.Scene9.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[20];
            featureDataModel.Scene10.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[21];
            featureDataModel.Scene11.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[22];
            featureDataModel.Scene12.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[23];
            featureDataModel.Scene13.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[24];
            featureDataModel.Scene14.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[25];
            featureDataModel.Scene15.Value = (byte)channelOneData.FeatureData.Rows[0].ItemArray[26];

            // Channel two uses exactly the same 27-column layout, read from its own item table
            // into the _2 properties.
            var channelTwoData = data.ItemData[FeatureSet.Dali102DC.ChannelTwoSettings];
            featureDataModel.PowerOnLevel_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[0];
            featureDataModel.SystemFailureLevel_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[1];
            featureDataModel.MinLevel_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[2];
            featureDataModel.MaxLevel_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[3];
            featureDataModel.FadeRate_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[4];
            featureDataModel.FadeTime_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[5];
            featureDataModel.ExtendedFadeTimeBase_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[6];
            featureDataModel.ExtendedFadeTimeMultiplier_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[7];
            featureDataModel.ShortAddress_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[8];
            featureDataModel.OperatingMode_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[9];
            featureDataModel.GearGroups_2.Value = (ushort)channelTwoData.FeatureData.Rows[0].ItemArray[10];
            featureDataModel.Scene0_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[11];
            featureDataModel.Scene1_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[12];
            featureDataModel.Scene2_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[13];
            featureDataModel.Scene3_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[14];
            featureDataModel.Scene4_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[15];
            featureDataModel.Scene5_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[16];
            featureDataModel.Scene6_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[17];
            featureDataModel.Scene7_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[18];
            featureDataModel.Scene8_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[19];
            featureDataModel.Scene9_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[20];
            featureDataModel.Scene10_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[21];
            featureDataModel.Scene11_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[22];
            featureDataModel.Scene12_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[23];
            featureDataModel.Scene13_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[24];
            featureDataModel.Scene14_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[25];
            featureDataModel.Scene15_2.Value = (byte)channelTwoData.FeatureData.Rows[0].ItemArray[26];

            // Closes the block opened by SuspendEvents, after both channels' values have been
            // assigned.
            featureDataModel.ResumeEvents();
        }

        // Validate runs whether or not configuration was loaded, so the returned model's validity
        // always reflects its current values.
        featureDataModel.Validate();

        return featureDataModel;
    }

    /// <summary>
    /// Gets the feature data
    /// </summary>
    /// <param name="allowSaving">Boolean flag to indicate whether its for saving</param>
    /// <returns>Returns FeatureData</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header carries FeatureId plus Model's extension and version. It is returned in every
        // case, with channel items only when the model is valid and saving is requested.
        var featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension,
            this.Model.FeatureVersion);

        // An invalid model raises an error and returns the header with an empty ItemData. A caller
        // can tell this case apart only by the missing channel items.
        if (!this.model.IsValid)
        {
            this.InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId));
            return featureData;
        }

        // When allowSaving is false, the result is just the header with no channel items.
        if (allowSaving)
        {
            // The helper builds a DataSet holding both channel tables from this.model. Tables[0]
            // is the channel-one table.
            var channelOneDataSet = this.GetFeatureData(this.model);

            var channelOneItemData = new FeatureItemData
            {
                ItemName = FeatureSet.Dali102DC.ChannelOneSettings,
                FeatureData = channelOneDataSet.Tables[0]
            };

            // Items are keyed by their ItemName. These are the same two names
            // HasRequiredFeatureSubNames looks for, so output from this method can be passed back
            // to SetFeatureData.
            featureData.ItemData.Add(channelOneItemData.ItemName, channelOneItemData);

            // A second DataSet is built here, and only its Tables[1], the channel-two table, is
            // used. Each table therefore goes into FeatureData from a separate set.
            var channelTwoDataSet = this.GetFeatureData(this.model);

            var channelTwoItemData = new FeatureItemData
            {
                ItemName = FeatureSet.Dali102DC.ChannelTwoSettings,
                FeatureData = channelTwoDataSet.Tables[1]
            };

            featureData.ItemData.Add(channelTwoItemData.ItemName, channelTwoItemData);
        }

        return featureData;
    }

    /// <summary>
    /// Reads feature data
    /// </summary>
    public override void ReadConfiguration()
    {
        // Script must be a DaliChannelFeatureBase, or the cast throws InvalidCastException before
        // any request is made.
        var script = (DaliChannelFeatureBase)this.Script;

        // Channel one's read request is issued before channel two's. Each is wrapped by
        // ExecuteReadWriteFunction and tagged with the item name it concerns, using the base
        // class's ReadNode.
        this.ExecuteReadWriteFunction(() => script.RequestChannelOneRead(this.ReadNode), FeatureSet.Dali102DC.ChannelOneSettings);

        this.ExecuteReadWriteFunction(() => script.RequestChannelTwoRead(this.ReadNode), FeatureSet.Dali102DC.ChannelTwoSettings);
    }

    /// <summary>
    /// Writes feature data
    /// </summary>
    public override void WriteConfiguration()
    {
        // Both write buffers are built from Model, not TempModel, so a write sends whatever is
        // currently being edited.
        var scriptValue = (DaliChannelFeatureBase)this.Script;
        // GetBytes returns the ushort in machine byte order, and the reverse on little-endian
        // machines makes the array high byte first. For example, 0x0102 becomes {0x02, 0x01} and
        // is reversed to {0x01, 0x02}. HandleFeatureDataReceived reverses the same step when
        // rebuilding the mask.
        var gearGroups = BitConverter.GetBytes(this.model.GearGroups.Value);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(gearGroups);
        }

        // Channel two's mask gets the same high-byte-first conversion.
        var gearGroupsTwo = BitConverter.GetBytes(this.model.GearGroups_2.Value);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(gearGroupsTwo);
        }

        // Buffer layout: bytes 0–9 hold the ten single-byte settings in table column order, bytes
        // 10–11 hold the group mask, high byte first, and bytes 12–27 hold the scenes. This
        // matches rows 0–27 that HandleFeatureDataReceived reads back.
        var data = new byte[28];

        data[0] = this.model.PowerOnLevel.Value;
        data[1] = this.model.SystemFailureLevel.Value;
        data[2] = this.model.MinLevel.Value;
        data[3] = this.model.MaxLevel.Value;
        data[4] = this.model.FadeRate.Value;
        data[5] = this.model.FadeTime.Value;
        data[6] = this.model.ExtendedFadeTimeBase.Value;
        data[7] = this.model.ExtendedFadeTimeMultiplier.Value;
        data[8] = this.model.ShortAddress.Value;
        data[9] = this.model.OperatingMode.Value;
        // gearGroups is already high byte first, so byte 10 is the high byte and byte 11 the low
        // byte.
        data[10] = gearGroups[0];
        data[11] = gearGroups[1];
        // Scenes start at byte 12, one past the two mask bytes, so SceneN goes to byte N+12. For
        // example, Scene15 goes to byte 27, the last byte.
        data[12] = this.model.Scene0.Value;
        data[13] = this.model.Scene1.Value;
        data[14] = this.model.Scene2.Value;
        data[15] = this.model.Scene3.Value;
        data[16] = this.model.Scene4.Value;
        data[17] = this.model.Scene5.Value;
        data[18] = this.model.Scene6.Value;
        data[19] = this.model.Scene7.Value;
        data[20] = this.model.Scene8.Value;
        data[21] = this.model.Scene9.Value;
        data[22] = this.model.Scene10.Value;
        data[23] = this.model.Scene11.Value;
        data[24] = this.model.Scene12.Value;
        data[25] = this.model.Scene13.Value;
        data[26] = this.model.Scene14.Value;
        data[27] = this.model.Scene15.Value;

        // Channel two's buffer uses the same 28-byte layout, filled from the _2 properties.
        var data2 = new byte[28];

        data2[0] = this.model.PowerOnLevel_2.Value;
        data2[1] = this.model.SystemFailureLevel_2.Value;
        data2[2] = this.model.MinLevel_2.Value;
        data2[3] = this.model.MaxLevel_2.Value;
        data2[4] = this.model.FadeRate_2.Value;
        data2[5] = this.model.FadeTime_2.Value;
        data2[6] = this.model.ExtendedFadeTimeBase_2.Value;
        data2[7] = this.model.ExtendedFadeTimeMultiplier_2.Value;
        data2[8] = this.model.ShortAddress_2.Value;
        data2[9] = this.model.OperatingMode_2.Value;
        data2[10] = gearGroupsTwo[0];
        data2[11] = gearGroupsTwo[1];
        data2[12] = this.model.Scene0_2.Value;
        data2[13] = this.model.Scene1_2.Value;
        data2[14] = this.model.Scene2_2.Value;
        data2[15] = this.model.Scene3_2.Value;
        data2[16] = this.model.Scene4_2.Value;
        data2[17] = this.model.Scene5_2.Value;
        data2[18] = this.model.Scene6_2.Value;
        data2[19] = this.model.Scene7_2.Value;
        data2[20] = this.model.Scene8_2.Value;
        data2[21] = this.model.Scene9_2.Value;
        data2[22] = this.model.Scene10_2.Value;
        data2[23] = this.model.Scene11_2.Value;
        data2[24] = this.model.Scene12_2.Value;
        data2[25] = this.model.Scene13_2.Value;
        data2[26] = this.model.Scene14_2.Value;
        data2[27] = this.model.Scene15_2.Value;

        // Channel one is written before channel two. Each write is wrapped by
        // ExecuteReadWriteFunction with its item name and uses the base class's WriteNode.
        this.ExecuteReadWriteFunction(() => scriptValue.RequestChannelOneWrite(data, this.WriteNode),
            FeatureSet.Dali102DC.ChannelOneSettings);

        this.ExecuteReadWriteFunction(() => scriptValue.RequestChannelTwoWrite(data2, this.WriteNode),
            FeatureSet.Dali102DC.ChannelTwoSettings);
    }

    /// <summary>
    /// Handles data received event
    /// </summary>
    /// <param name="featureName">Feature name</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Starts as an empty table. Each branch below replaces it with a table returned by
        // Script.GetData.
        var dataTable = new DataTable();
        // Only when featureName equals Values_1 are the individual value tables read. Each GetData
        // call is keyed by a column name, and row 0's field of that same name is taken. Field<T>
        // throws InvalidCastException if the stored value is not exactly T, including a DBNull
        // value.
        if (featureName == FeatureSet.Dali102DC.Values_1)
        {
            dataTable = this.Script.GetData(FeatureSet.Dali102DC.PowerOnLevel_1);
            this.tempModel.PowerOnLevel.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.PowerOnLevel_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.SystemFailureLevel_1);
            this.tempModel.SystemFailureLevel.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.SystemFailureLevel_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.MinLevel_1);
            this.tempModel.MinLevel.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.MinLevel_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.MaxLevel_1);
            this.tempModel.MaxLevel.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.MaxLevel_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.FadeRate_1);
            this.tempModel.FadeRate.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.FadeRate_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.FadeTime_1);
            this.tempModel.FadeTime.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.FadeTime_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1);
            this.tempModel.ExtendedFadeTimeBase.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1);
            this.tempModel.ExtendedFadeTimeMultiplier.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.OperatingMode_1);
            this.tempModel.OperatingMode.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.OperatingMode_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.ShortAddress_1);
            this.tempModel.ShortAddress.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.ShortAddress_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.GearGroups_1);
            // The group mask arrives already as a ushort here, so no byte reordering is needed,
            // unlike in the settings tables below.
            this.tempModel.GearGroups.Value = dataTable.Rows[0].Field<ushort>(FeatureSet.Dali102DC.GearGroups_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene0_1);
            // Scene fields use the same read-by-name pattern, one GetData call per scene.
            this.tempModel.Scene0.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene0_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene1_1);
            this.tempModel.Scene1.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene1_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene2_1);
            this.tempModel.Scene2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene2_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene3_1);
            this.tempModel.Scene3.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene3_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene4_1);
            this.tempModel.Scene4.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene4_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene5_1);
            this.tempModel.Scene5.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene5_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene6_1);
            this.tempModel.Scene6.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene6_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene7_1);
            this.tempModel.Scene7.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene7_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene8_1);
            this.tempModel.Scene8.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene8_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene9_1);
            this.tempModel.Scene9.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene9_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene10_1);
            this.tempModel.Scene10.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene10_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene11_1);
            this.tempModel.Scene11.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene11_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene12_1);
            this.tempModel.Scene12.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene12_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene13_1);
            this.tempModel.Scene13.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene13_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene14_1);
            this.tempModel.Scene14.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene14_1);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene15_1);
            this.tempModel.Scene15.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene15_1);

            //Channel 2
            dataTable = this.Script.GetData(FeatureSet.Dali102DC.PowerOnLevel_2);
            // Channel two's values are read the same way, using the _2 names and storing into the
            // _2 properties of TempModel.
            this.tempModel.PowerOnLevel_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.PowerOnLevel_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.SystemFailureLevel_2);
            this.tempModel.SystemFailureLevel_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.SystemFailureLevel_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.MinLevel_2);
            this.tempModel.MinLevel_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.MinLevel_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.MaxLevel_2);
            this.tempModel.MaxLevel_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.MaxLevel_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.FadeRate_2);
            this.tempModel.FadeRate_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.FadeRate_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.FadeTime_2);
            this.tempModel.FadeTime_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.FadeTime_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2);
            this.tempModel.ExtendedFadeTimeBase_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2);
            this.tempModel.ExtendedFadeTimeMultiplier_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.OperatingMode_2);
            this.tempModel.OperatingMode_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.OperatingMode_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.ShortAddress_2);
            this.tempModel.ShortAddress_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.ShortAddress_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.GearGroups_2);
            this.tempModel.GearGroups_2.Value = dataTable.Rows[0].Field<ushort>(FeatureSet.Dali102DC.GearGroups_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene0_2);
            this.tempModel.Scene0_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene0_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene1_2);
            this.tempModel.Scene1_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene1_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene2_2);
            this.tempModel.Scene2_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene2_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene3_2);
            this.tempModel.Scene3_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene3_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene4_2);
            this.tempModel.Scene4_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene4_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene5_2);
            this.tempModel.Scene5_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene5_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene6_2);
            this.tempModel.Scene6_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene6_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene7_2);
            this.tempModel.Scene7_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene7_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene8_2);
            this.tempModel.Scene8_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene8_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene9_2);
            this.tempModel.Scene9_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene9_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene10_2);
            this.tempModel.Scene10_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene10_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene11_2);
            this.tempModel.Scene11_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene11_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene12_2);
            this.tempModel.Scene12_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene12_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene13_2);
            this.tempModel.Scene13_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene13_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene14_2);
            this.tempModel.Scene14_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene14_2);

            dataTable = this.Script.GetData(FeatureSet.Dali102DC.Scene15_2);
            this.tempModel.Scene15_2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali102DC.Scene15_2);
        }

        // Empties whichever table was last assigned, then replaces it with the channel-one
        // settings table. This step runs for every featureName, not just Values_1.
        dataTable.Clear();
        // The settings table holds one value per row in column 0, in the same 28-byte order that
        // WriteConfiguration sends. It needs all rows 0–27 whenever it is not empty, or the row
        // indexer throws IndexOutOfRangeException.
        dataTable = this.Script.GetData(FeatureSet.Dali102DC.ChannelOneSettings);

        // An empty table leaves TempModel's channel-one values as they were, including any set by
        // the Values_1 block above.
        if (dataTable.Rows.Count > 0)
        {
            // Rows 10 and 11 hold the mask high byte first. On a little-endian machine the pair is
            // reversed so ToUInt16 reads it correctly. For example, rows holding 0x01 and 0x02
            // become {0x02, 0x01}, which ToUInt16 reads as 0x0102, or 258.
            var bytes = new byte[2];
            bytes[0] = (byte) dataTable.Rows[10][0];
            bytes[1] = (byte) dataTable.Rows[11][0];

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            var groups = BitConverter.ToUInt16(bytes, 0);

            // When both this block and the Values_1 block run, these assignments overwrite the
            // channel-one values set earlier.
            this.tempModel.PowerOnLevel.Value = (byte) dataTable.Rows[0][0];
            this.tempModel.SystemFailureLevel.Value = (byte) dataTable.Rows[1][0];
            this.tempModel.MinLevel.Value = (byte) dataTable.Rows[2][0];
            this.tempModel.MaxLevel.Value = (byte) dataTable.Rows[3][0];
            this.tempModel.FadeRate.Value = (byte) dataTable.Rows[4][0];
            this.tempModel.FadeTime.Value = (byte) dataTable.Rows[5][0];
            this.tempModel.ExtendedFadeTimeBase.Value = (byte) dataTable.Rows[6][0];
            this.tempModel.ExtendedFadeTimeMultiplier.Value = (byte) dataTable.Rows[7][0];
            // Operating mode is in row 9 and short address in row 8, the same positions as bytes 9
            // and 8 of the write buffer. Only the assignment order differs.
            this.tempModel.OperatingMode.Value = (byte) dataTable.Rows[9][0];
            this.tempModel.ShortAddress.Value = (byte) dataTable.Rows[8][0];
            this.tempModel.GearGroups.Value = groups;
            // Scenes come from rows 12–27, with SceneN at row N+12, matching the write buffer
            // offsets.
            this.tempModel.Scene0.Value = (byte) dataTable.Rows[12][0];
            this.tempModel.Scene1.Value = (byte) dataTable.Rows[13][0];
            this.tempModel.Scene2.Value = (byte) dataTable.Rows[14][0];
            this.tempModel.Scene3.Value = (byte) dataTable.Rows[15][0];
            this.tempModel.Scene4.Value = (byte) dataTable.Rows[16][0];
            this.tempModel.Scene5.Value = (byte) dataTable.Rows[17][0];
            this.tempModel.Scene6.Value = (byte) dataTable.Rows[18][0];
            this.tempModel.Scene7.Value = (byte) dataTable.Rows[19][0];
            this.tempModel.Scene8.Value = (byte) dataTable.Rows[20][0];
            this.tempModel.Scene9.Value = (byte) dataTable.Rows[21][0];
            this.tempModel.Scene10.Value = (byte) dataTable.Rows[22][0];
            this.tempModel.Scene11.Value = (byte) dataTable.Rows[23][0];
            this.tempModel.Scene12.Value = (byte) dataTable.Rows[24][0];
            this.tempModel.Scene13.Value = (byte) dataTable.Rows[25][0];
            this.tempModel.Scene14.Value = (byte) dataTable.Rows[26][0];
            this.tempModel.Scene15.Value = (byte)dataTable.Rows[27][0];
        }

        dataTable.Clear();
        // Channel two's settings table is handled the same way. It is also skipped when empty and
        // also needs 28 rows when present.
        dataTable = this.Script.GetData(FeatureSet.Dali102DC.ChannelTwoSettings);
        if (dataTable.Rows.Count > 0)
        {
            // The channel-two mask is rebuilt from rows 10 and 11 with the same high-byte-first
            // handling.
            var bytes = new byte[2];
            bytes[0] = (byte)dataTable.Rows[10][0];
            bytes[1] = (byte)dataTable.Rows[11][0];

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            var groups = BitConverter.ToUInt16(bytes, 0);

            // These overwrite any channel-two values set by the Values_1 block.
            this.tempModel.PowerOnLevel_2.Value = (byte)dataTable.Rows[0][0];
            this.tempModel.SystemFailureLevel_2.Value = (byte)dataTable.Rows[1][0];
            this.tempModel.MinLevel_2.Value = (byte)dataTable.Rows[2][0];
            this.tempModel.MaxLevel_2.Value = (byte)dataTable.Rows[3][0];
            this.tempModel.FadeRate_2.Value = (byte)dataTable.Rows[4][0];
            this.tempModel.FadeTime_2.Value = (byte)dataTable.Rows[5][0];
            this.tempModel.ExtendedFadeTimeBase_2.Value = (byte)dataTable.Rows[6][0];
            this.tempModel.ExtendedFadeTimeMultiplier_2.Value = (byte)dataTable.Rows[7][0];
            this.tempModel.OperatingMode_2.Value = (byte)dataTable.Rows[9][0];
            this.tempModel.ShortAddress_2.Value = (byte)dataTable.Rows[8][0];
            this.tempModel.GearGroups_2.Value = groups;
            this.tempModel.Scene0_2.Value = (byte)dataTable.Rows[12][0];
            this.tempModel.Scene1_2.Value = (byte)dataTable.Rows[13][0];
            this.tempModel.Scene2_2.Value = (byte)dataTable.Rows[14][0];
            this.tempModel.Scene3_2.Value = (byte)dataTable.Rows[15][0];
            this.tempModel.Scene4_2.Value = (byte)dataTable.Rows[16][0];
            this.tempModel.Scene5_2.Value = (byte)dataTable.Rows[17][0];
            this.tempModel.Scene6_2.Value = (byte)dataTable.Rows[18][0];
            this.tempModel.Scene7_2.Value = (byte)dataTable.Rows[19][0];
            this.tempModel.Scene8_2.Value = (byte)dataTable.Rows[20][0];
            this.tempModel.Scene9_2.Value = (byte)dataTable.Rows[21][0];
            this.tempModel.Scene10_2.Value = (byte)dataTable.Rows[22][0];
            this.tempModel.Scene11_2.Value = (byte)dataTable.Rows[23][0];
            this.tempModel.Scene12_2.Value = (byte)dataTable.Rows[24][0];
            this.tempModel.Scene13_2.Value = (byte)dataTable.Rows[25][0];
            this.tempModel.Scene14_2.Value = (byte)dataTable.Rows[26][0];
            this.tempModel.Scene15_2.Value = (byte)dataTable.Rows[27][0];
        }
    }

    /// <summary>
    /// Checks for required feature items
    /// </summary>
    /// <param name="data">Feature data</param>
    /// <returns>True if feature has all the required feature names else false</returns>
    private static bool HasRequiredFeatureSubNames(FeatureData data)
    {
        // These are exactly the two item keys that SetFeatureData indexes and that
        // GetFeatureData(bool) writes.
        var requiredFeatureNames = new[]
        {
            FeatureSet.Dali102DC.ChannelOneSettings,
            FeatureSet.Dali102DC.ChannelTwoSettings
        };

        // ContainsKey is passed as the predicate, so the result is true only if every name is a
        // key of ItemData. Any missing key gives false.
        return requiredFeatureNames.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// Builds one single-row table per channel, both filled from this.model. The column order fixes
    /// the positions that SetFeatureData reads by index, so adding or reordering a column means
    /// changing both places.
    /// </summary>
    private DataSet GetFeatureData(Dali102DCViewModelData model)
    {
        var channelOneOdataTable = new DataTable(FeatureSet.Dali102DC.ChannelOneSettings);
        // Every column is typed byte except the group mask. The column names come from FeatureSet
        // constants with the _1 suffix.
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.MinLevel_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.MaxLevel_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.FadeRate_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.FadeTime_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.ShortAddress_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.OperatingMode_1, typeof(byte));
        // Column 10 is the one ushort column, matching SetFeatureData's (ushort) unbox at that
        // position.
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.GearGroups_1, typeof(ushort));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene0_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene1_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene2_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene3_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene4_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene5_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene6_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene7_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene8_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene9_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene10_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene11_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene12_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene13_1, typeof(byte));
        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene14_1, typeof(byte));

        channelOneOdataTable.Columns.Add(FeatureSet.Dali102DC.Scene15_1, typeof(byte));
        // The values are passed positionally, so their order must match the columns added above.
        // For example, the 11th argument, GearGroups, lands in the ushort column.
        channelOneOdataTable.Rows.Add(this.model.PowerOnLevel.Value, this.model.SystemFailureLevel.Value, this.model.MinLevel.Value,
                this.model.MaxLevel.Value, this.model.FadeRate.Value, this.model.FadeTime.Value, this.model.ExtendedFadeTimeBase.Value,
                this.model.ExtendedFadeTimeMultiplier.Value, this.model.ShortAddress.Value, this.model.OperatingMode.Value,
                this.model.GearGroups.Value, this.model.Scene0.Value, this.model.Scene1.Value, this.model.Scene2.Value, this.model.Scene3.Value,
                this.model.Scene4.Value, this.model.Scene5.Value, this.model.Scene6.Value, this.model.Scene7.Value, this.model.Scene8.Value,
                this.model.Scene9.Value, this.model.Scene10.Value, this.model.Scene11.Value, this.model.Scene12.Value, this.model.Scene13.Value,
                this.model.Scene14.Value, this.model.Scene15.Value);

        // The table name matches the item key that GetFeatureData(bool) stores this table under.
        var channelTwoDataTable = new DataTable(FeatureSet.Dali102DC.ChannelTwoSettings);

        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.MinLevel_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.MaxLevel_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.FadeRate_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.FadeTime_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.ShortAddress_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.OperatingMode_2, typeof(byte));

        // As in channel one, the group mask column is ushort at position 10.
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.GearGroups_2, typeof(ushort));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene0_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene1_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene2_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene3_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene4_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene5_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene6_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene7_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene8_2, typeof(byte));

        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene9_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene10_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene11_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene12_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene13_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene14_2, typeof(byte));
        channelTwoDataTable.Columns.Add(FeatureSet.Dali102DC.Scene15_2, typeof(byte));
        // Channel two's single row uses the same positional order, from the _2 properties.
        channelTwoDataTable.Rows.Add(this.model.PowerOnLevel_2.Value, this.model.SystemFailureLevel_2.Value, this.model.MinLevel_2.Value,
                this.model.MaxLevel_2.Value, this.model.FadeRate_2.Value, this.model.FadeTime_2.Value, this.model.ExtendedFadeTimeBase_2.Value,
                this.model.ExtendedFadeTimeMultiplier_2.Value, this.model.ShortAddress_2.Value, this.model.OperatingMode_2.Value,
                this.model.GearGroups_2.Value, this.model.Scene0_2.Value, this.model.Scene1_2.Value, this.model.Scene2_2.Value, this.model.Scene3_2.Value,
                this.model.Scene4_2.Value, this.model.Scene5_2.Value, this.model.Scene6_2.Value, this.model.Scene7_2.Value, this.model.Scene8_2.Value,
                this.model.Scene9_2.Value, this.model.Scene10_2.Value, this.model.Scene11_2.Value, this.model.Scene12_2.Value, this.model.Scene13_2.Value,
                this.model.Scene14_2.Value, this.model.Scene15_2.Value);
        // Table order matters: Tables[0] is channel one and Tables[1] is channel two, which is how
        // GetFeatureData(bool) picks them. A DataTable can belong to only one DataSet, so each
        // call creates fresh tables.
        var dataSet = new DataSet();
        dataSet.Tables.Add(channelOneOdataTable);
        dataSet.Tables.Add(channelTwoDataTable);
        return dataSet;
    }
}
