/*
 * Moves a feature's on/off flag and its per-channel current values between the view model, a
 * table-based FeatureData form for files, and a byte payload for the device script. Saving goes
 * through GetFeatureData, which builds an Enabled table and a Channels table. Loading goes through
 * SetFeatureData: it checks the version with LanralinDualChannelConversion, checks that both item
 * tables are present, and then fills a clone of the model. Device reads and writes pass private
 * callbacks to ExecuteReadWriteFunction, and read results come back through
 * HandleFeatureDataReceived into TempModel.
 */
using System.Data;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureLanralinDualChannel;
using System.Linq;
using Utility;

internal class LanralinDualChannelConversion : IFeatureConversion
{
    /// <summary>
    /// Both the stored version and the target version must lie in 1..2; any other pair is reported
    /// as unsupported by CanPerformUpConversion.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return ((data.FeatureVersion >= 1 && data.FeatureVersion <= 2) && (targetVersion >= 1 && targetVersion <= 2));
    }

    /// <summary>
    /// Only equal source and target versions change anything here, and they just keep the version
    /// number. Mixed pairs such as 1 to 2 are rejected in CanPerformUpConversion before this method
    /// is reached.
    /// </summary>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        if (data.FeatureVersion == 1)
        {
            // Same version, nothing to migrate
            if (targetVersion == 1)
            {
                data.FeatureVersion = 1;
                return;
            }
        }

        if (data.FeatureVersion == 2)
        {
            // Same version, nothing to migrate
            if (targetVersion == 2)
            {
                data.FeatureVersion = 2;
            }
        }
    }
}

internal class LanralinDualChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    const int FIRST_BYTE_SHIFT = 8;

    public LanralinDualChannelDataHandler(LanralinDualChannelViewModel viewModel)
        : base(viewModel, FeatureSet.LanralinDualChannel)
    {
    }

    /// <summary>
    /// Casts the base model to this feature's model type, so the base handler must have been built
    /// with a LanralinDualChannelViewModelData.
    /// </summary>
    private LanralinDualChannelViewModelData Model
    {
        get { return (LanralinDualChannelViewModelData)base.Model; }
    }

    /// <summary>
    /// TempModel is the target that HandleFeatureDataReceived fills when device reads complete,
    /// kept apart from Model.
    /// </summary>
    private LanralinDualChannelViewModelData TempModel
    {
        get { return (LanralinDualChannelViewModelData)base.TempModel; }
    }

    public bool IsDataValidForSaving()
    {
        // Use the ViewModel in this case, since data handler's saving option supports
        // the fact that the model is not necessarily valid
        return base.Model.IsValid;
    }

    /// <summary>
    /// Every early exit still returns a FeatureData carrying the id, extension and version, but its
    /// ItemData is empty.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Setup some bootstrap data...
        FeatureData fd = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // If the data is not valid, report it first
        if (this.Model.IsValid == false)
        {
            string description = FeatureGenericStrings.DataHandler_Error_ModelDataInvalid;
            string recoveryInstruction = null;
            InvokeErrorMessage(description, recoveryInstruction);
            return fd;
        }

        // Even when the model is valid, a call with allowSaving false yields no item tables.
        if (allowSaving == false)
        {
            // This may seem to be just a check to see that the data is valid. But the fact that the data is valid 
            // makes the user able to save the data. Returning a failure result if the data cannot be saved
            // forces the foundation software to respond accordingly and cannot be overridden by the plugin
            //
            return fd;
        }

        DataTable enabledTable = null;
        FeatureItemData enabledItemData = null;

        DataTable channelTable = null;
        FeatureItemData currentsItemData = null;

        enabledTable = new DataTable(FeatureSet.LanralinDualChannel.Enabled);
        enabledTable.Columns.Add(FeatureSet.LanralinDualChannel.Enabled, typeof(bool));
        enabledTable.Rows.Add(new object[] { this.Model.FeatureEnabled });
        enabledItemData = new FeatureItemData() { ItemName = FeatureSet.LanralinDualChannel.Enabled, FeatureData = enabledTable };

        // The table is named after Channels but its single Int32 column is named Current. Its row
        // order follows Currents.Parameters, and LoadCurrentsData reads it back by position.
        channelTable = new DataTable(FeatureSet.LanralinDualChannel.Channels);
        channelTable.Columns.Add(FeatureSet.LanralinDualChannel.Current, typeof(Int32));
        this.Model.Currents.Parameters.ForEach(x => channelTable.Rows.Add(x.Channel.Value));
        currentsItemData = new FeatureItemData() { ItemName = FeatureSet.LanralinDualChannel.Channels, FeatureData = channelTable };

        fd.ItemData.Add(enabledItemData.ItemName, enabledItemData);
        fd.ItemData.Add(currentsItemData.ItemName, currentsItemData);

        return fd;
    }

    /// <summary>
    /// Returns null if the version check or the item check fails. Otherwise it returns a validated
    /// clone, so the live Model is never changed here.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Check to see if the data supports the up-conversion.
        bool performUpConversion = CanPerformUpConversion(data, Model.FeatureVersion);
        if (performUpConversion == false)
        {
            return null;
        }

        bool validFeatureData = IsValidFeatureData(data);
        if (validFeatureData == false)
        {
            string description = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
            string recoveryInstruction = null;
            InvokeErrorMessage(description, recoveryInstruction);
            return null;
        }

        var returnModel = (LanralinDualChannelViewModelData)this.Model.Clone();
        if (allowLoadingEnabled == true)
        {
            // Only row 0 of the Enabled table is read, which matches the single row that
            // GetFeatureData writes.
            FeatureItemData enabledItemData = data.ItemData[FeatureSet.LanralinDualChannel.Enabled];
            returnModel.FeatureEnabled = (bool)enabledItemData.FeatureData.Rows[0][FeatureSet.LanralinDualChannel.Enabled];
        }
        if (allowLoadingConfiguration == true)
        {
            FeatureItemData currentsItemData = data.ItemData[FeatureSet.LanralinDualChannel.Channels];
            // LoadCurrentsData builds a separate container, and its values are then copied into
            // the clone's own Currents.
            returnModel.Currents.Copy(this.LoadCurrentsData(currentsItemData.FeatureData));
        }

        returnModel.Validate();
        return returnModel;
    }

    private bool CanPerformUpConversion(FeatureData data, int targetVersion)
    {
        IFeatureConversion conversion = new LanralinDualChannelConversion();
        bool result = conversion.ConversionPossible(data, targetVersion);
        if (result == false)
        {
            string description = string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion);
            string recoveryInstruction = null;
            InvokeErrorMessage(description, recoveryInstruction);
            return false;
        }

        List<string> result_messages = new List<string>();
        try
        {
            // A version 1 file loaded into a version 2 model, or the reverse, is refused here with
            // an invalid-data message and is never converted.
            if ((data.FeatureVersion == 2 && targetVersion == 1) || (data.FeatureVersion == 1 && targetVersion == 2))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                return false; // short-circuit
            }

            conversion.ConvertData(data, targetVersion, result_messages);
        }
        catch (Exception)
        {
            string description = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
            string recoveryInstruction = null;
            InvokeErrorMessage(description, recoveryInstruction);
            return false; // short-circuit
        }

        return true;
    }

    public override void ReadEnabled()
    {
        Action action = new Action(Read);

        // The item name passed with each action names the data item that the read or write
        // concerns.
        base.ExecuteReadWriteFunction(action, FeatureSet.LanralinDualChannel.Enabled);
    }

    public override void WriteEnabled()
    {
        Action action = new Action(Write);

        base.ExecuteReadWriteFunction(action, FeatureSet.LanralinDualChannel.Enabled);
    }

    public override void ReadConfiguration()
    {
        Action action = new Action(ReadConfigurationValues);

        base.ExecuteReadWriteFunction(action, FeatureSet.LanralinDualChannel.Values);
    }

    public override void WriteConfiguration()
    {
        Action action = new Action(WriteConfigurationValues);
        base.ExecuteReadWriteFunction(action, FeatureSet.LanralinDualChannel.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.LanralinDualChannel.Enabled)
        {
            DataTable table = Script.GetData(featureName);
            TempModel.FeatureEnabled = table.Rows[0].Field<Boolean>(FeatureSet.LanralinDualChannel.Enabled);
        }
        // A Values read fills two things: the active-channel count from its own table, and the
        // channel currents from column 0 of the Channels table.
        if (featureName == FeatureSet.LanralinDualChannel.Values)
        {
            DataTable countData = Script.GetData(FeatureSet.LanralinDualChannel.NumberOfActiveChannels);
            TempModel.NumberOfActiveChannels.Value = countData.Rows[0].Field<int>(FeatureSet.LanralinDualChannel.NumberOfActiveChannels);
            DataTable channelData = Script.GetData(FeatureSet.LanralinDualChannel.Channels);

            int i = 0;
            // Exactly MaxNumberOfChannels rows are read, so the Channels table must have at least
            // that many rows and Parameters at least that many entries.
            while (i < TempModel.MaxNumberOfChannels)
            {
                TempModel.Currents.Parameters[i].Channel.Value = (Int32)channelData.Rows[i][0];
                ++i;
            }
        }
    }

    /// <summary>
    /// Only checks that both item keys are present. The row contents and types are trusted by the
    /// later casts.
    /// </summary>
    private static bool IsValidFeatureData(FeatureData data)
    {
        var names = new[] { FeatureSet.LanralinDualChannel.Enabled, FeatureSet.LanralinDualChannel.Channels };
        return names.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// The payload layout is one count byte followed by two bytes per channel, high then low. With
    /// MaxNumberOfChannels of 2 the payload is 5 bytes.
    /// </summary>
    private byte[] GetBytesFromModel(LanralinDualChannelViewModelData model)
    {
        byte[] channelData = new byte[1 + (model.MaxNumberOfChannels * 2)];
        channelData[0] = (byte)model.NumberOfActiveChannels.Value;
        int currIndex = 0;
        int i = 0;
        while (i < model.MaxNumberOfChannels)
        {
            int currentToSend = model.Currents.Parameters[i].Channel.Value;
            
                // Only bits 8 to 11 go into the high byte. For example, a current of 677 (0x2A5)
                // becomes 0x02 then 0xA5, and anything above 4095 loses its upper bits.
                channelData[currIndex + 1] = (byte)((currentToSend >> FIRST_BYTE_SHIFT) & 0x0F);
                channelData[currIndex + 2] = (byte)(currentToSend & 0xFF);
            
            // currIndex advances by 2 per channel, and the +1 offset skips the count byte at index
            // 0.
            currIndex += 2;
            i++;
        }
        return channelData;
    }

    ContainerParameter<LanralinChannel> LoadCurrentsData(DataTable data)
    {
        // Clones the current container so that its channel metadata is kept and only the values
        // are replaced, by row position.
        var returnModel = (ContainerParameter<LanralinChannel>)this.Model.Currents.Clone();
        int i = 0;
        while(i < returnModel.Parameters.Count)
        {
            // The unboxing cast needs each cell to hold an Int32. A table with fewer rows than
            // Parameters.Count throws here.
            returnModel.Parameters[i].Channel.Value = (int)data.Rows[i][0];
            ++i;
        }

        return returnModel;
    }

    private void Read()
    {
        ((LanralinDualChannelScript)Script).ReadEnabled(ReadNode);
    }

    private void Write()
    {
        ((LanralinDualChannelScript)Script).WriteEnabled(this.Model.FeatureEnabled, WriteNode);
    }

    private void ReadConfigurationValues()
    {
        ((LanralinDualChannelScript)Script).ReadValues(ReadNode);
    }

    private void WriteConfigurationValues()
    {
        ((LanralinDualChannelScript)Script).WriteValues(GetBytesFromModel(this.Model), WriteNode);
    }
}
