/*
 * Moves the multichannel feature's settings between the view model, saved feature files and the
 * device script. Saving builds three single-column tables: the enabled flag, the active channel
 * count and one row per channel current. Loading checks the version through
 * DefaultFeatureConverter and checks that the three items are present. It then fills a clone of
 * the model and validates it. Device reads arrive through HandleFeatureDataReceived into the
 * temporary model, and configuration writes send the model packed into a byte array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureLanralinMultiChannel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;

internal class LanralinMultiChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private LanralinMultiChannelViewModelData Model => (LanralinMultiChannelViewModelData)base.Model;

    /// <summary>
    /// The temporary model is where values read from the device land, in HandleFeatureDataReceived.
    /// Model itself is not touched by those reads.
    /// </summary>
    private LanralinMultiChannelViewModelData Model2 => (LanralinMultiChannelViewModelData)base.TempModel;

    private const int FIRST_BYTE_SHIFT = 8;

    public LanralinMultiChannelDataHandler(LanralinMultiChannelViewModel viewModel)
        : base(viewModel, FeatureSet.LanralinMultiChannel)
    {
    }

    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    /// <summary>
    /// When the model is invalid, an error is raised and only the id, extension and version header
    /// is returned. When allowSaving is false, the same empty header is returned without an error.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);
        if (!Model.IsValid)
        {
            base.InvokeErrorMessage(ResourceLookup.lj(22479), null);
            return featureData;
        }

        if (!allowSaving)
        {
            return featureData;
        }

        var table = new DataTable(FeatureSet.LanralinMultiChannel.Enabled);
        table.Columns.Add(FeatureSet.LanralinMultiChannel.Enabled, typeof(bool));
        table.Rows.Add(Model.FeatureEnabled);
        var featureItemData = new FeatureItemData
        {
            ItemName = FeatureSet.LanralinMultiChannel.Enabled,
            FeatureData = table
        };
        featureData.ItemData.Add(featureItemData.ItemName, featureItemData);

        var numberOfActiveChannelsData = new DataTable(FeatureSet.LanralinMultiChannel.NumberOfActiveChannels);
        numberOfActiveChannelsData.Columns.Add(FeatureSet.LanralinMultiChannel.NumberOfActiveChannels, typeof(int));
        numberOfActiveChannelsData.Rows.Add(Model.NumberOfActiveChannels.Value);
        var featureItemData2 = new FeatureItemData
        {
            ItemName = FeatureSet.LanralinMultiChannel.NumberOfActiveChannels,
            FeatureData = numberOfActiveChannelsData
        };
        featureData.ItemData.Add(featureItemData2.ItemName, featureItemData2);

        // Rows follow the order of Currents.Parameters, so row i is channel i. Loading code reads
        // column 0 by that position.
        var channels = new DataTable(FeatureSet.LanralinMultiChannel.Channels);
        channels.Columns.Add(FeatureSet.LanralinMultiChannel.Current, typeof(int));
        Model.Currents.Parameters.ForEach(delegate (LanralinChannel x)
        {
            channels.Rows.Add(x.Channel.Value);
        });
        var featureItemData3 = new FeatureItemData
        {
            ItemName = FeatureSet.LanralinMultiChannel.Channels,
            FeatureData = channels
        };
        featureData.ItemData.Add(featureItemData3.ItemName, featureItemData3);

        return featureData;
    }

    /// <summary>
    /// The result is a changed clone, not the live model. Null means a version failure, which
    /// IsDataValidForLoading has already reported, or missing items, which are reported here.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (IsDataValidForLoading(data, base.Model.FeatureVersion))
        {
            if (IsDataStructurallyValid(data))
            {
                // Working on a clone keeps a half-loaded file from changing the current model if a
                // cast or lookup below throws.
                LanralinMultiChannelViewModelData lanralinMultiChannelViewModelData = (LanralinMultiChannelViewModelData)Model.Clone();
                if (allowLoadingEnabled)
                {
                    FeatureItemData featureItemData = data.ItemData[FeatureSet.LanralinMultiChannel.Enabled];
                    lanralinMultiChannelViewModelData.FeatureEnabled = (bool)featureItemData.FeatureData.Rows[0][FeatureSet.LanralinMultiChannel.Enabled];
                }
                if (allowLoadingConfiguration)
                {
                    FeatureItemData featureItemData2 = data.ItemData[FeatureSet.LanralinMultiChannel.NumberOfActiveChannels];
                    lanralinMultiChannelViewModelData.NumberOfActiveChannels.Value = (int)featureItemData2.FeatureData.Rows[0][FeatureSet.LanralinMultiChannel.NumberOfActiveChannels];
                    FeatureItemData featureItemData3 = data.ItemData[FeatureSet.LanralinMultiChannel.Channels];
                    lanralinMultiChannelViewModelData.Currents.Copy(GetCurrentsParameter(featureItemData3.FeatureData));
                }
                // This runs even when neither flag allowed loading anything.
                lanralinMultiChannelViewModelData.Validate();
                return lanralinMultiChannelViewModelData;
            }
            base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId), null);
            return null;
        }
        return null;
    }

    /// <summary>
    /// The converter rejects first: for example, data version 2 with target 1 fails
    /// ConversionPossible and is reported as an unsupported version. Any exception raised during
    /// conversion is caught and reported as invalid loaded data.
    /// </summary>
    private bool IsDataValidForLoading(FeatureData data, int targetVersion)
    {
        bool result;
        IFeatureConversion featureConversion = new DefaultFeatureConverter();
        if (featureConversion.ConversionPossible(data, targetVersion))
        {
            var warnings = new List<string>();
            try
            {
                if ((data.FeatureVersion == DefaultFeatureConverter.Version2 && targetVersion == DefaultFeatureConverter.Version1)
                    || (data.FeatureVersion == DefaultFeatureConverter.Version1 && targetVersion == DefaultFeatureConverter.Version2))
                {
                    base.InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                    return false;
                }
                featureConversion.ConvertData(data, targetVersion, warnings);
                result = true;
            }
            catch (Exception)
            {
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                result = false;
            }
            return result;
        }
        base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, base.FeatureId, data.FeatureVersion), null);

        return false;
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(Read, FeatureSet.LanralinMultiChannel.Enabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(Write, FeatureSet.LanralinMultiChannel.Enabled);
    }

    /// <summary>
    /// Configuration uses the Values name for both reading and writing. HandleFeatureDataReceived
    /// matches that same name to pull in both the channel count and the channel table.
    /// </summary>
    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(Read2, FeatureSet.LanralinMultiChannel.Values);
    }

    public override void WriteConfiguration()
    {
        ExecuteReadWriteFunction(Write2, FeatureSet.LanralinMultiChannel.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.LanralinMultiChannel.Enabled)
        {
            // The received value goes into the temporary model; Model keeps its value.
            var data = base.Script.GetData(featureName);
            Model2.FeatureEnabled = data.Rows[0].Field<bool>(FeatureSet.LanralinMultiChannel.Enabled);
        }
        if (featureName == FeatureSet.LanralinMultiChannel.Values)
        {
            var activeChannelsData = base.Script.GetData(FeatureSet.LanralinMultiChannel.NumberOfActiveChannels);
            Model2.NumberOfActiveChannels.Value = activeChannelsData.Rows[0].Field<int>(FeatureSet.LanralinMultiChannel.NumberOfActiveChannels);
            var channelsData = base.Script.GetData(FeatureSet.LanralinMultiChannel.Channels);
            // The loop covers MaxNumberOfChannels rows, so the received channel table needs at
            // least that many rows.
            for (var i = 0; i < Model2.MaxNumberOfChannels; i++)
            {
                Model2.Currents.Parameters[i].Channel.Value = (int)channelsData.Rows[i][0];
            }
        }
    }

    /// <summary>
    /// Only the presence of the three keys is checked, not row counts or column types. The reads in
    /// SetFeatureData can still fail on a table that is present but malformed.
    /// </summary>
    private static bool IsDataStructurallyValid(FeatureData data)
    {
        string[] source = new string[3]
        {
        FeatureSet.LanralinMultiChannel.Enabled,
        FeatureSet.LanralinMultiChannel.NumberOfActiveChannels,
        FeatureSet.LanralinMultiChannel.Channels
        };
        return source.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// Layout is byte 0 for the active count, then two bytes per channel with the high byte first.
    /// For example, 4 channels give 9 bytes, and a current of 300 (0x012C) becomes 0x01, 0x2C. A
    /// count above 255 or a current above 65535 loses its upper bits.
    /// </summary>
    private byte[] ConvertToBytes(LanralinMultiChannelViewModelData model)
    {
        byte[] result = new byte[1 + model.MaxNumberOfChannels * 2];
        result[0] = (byte)model.NumberOfActiveChannels.Value;
        int index = 1;
        for (int channel = 0; channel < model.MaxNumberOfChannels; channel++)
        {
            int value = model.Currents.Parameters[channel].Channel.Value;
            // Shift binds tighter than the mask, so this is (value >> 8) & 0xFF.
            result[index] = (byte)(value >> FIRST_BYTE_SHIFT & 0xFF);
            result[index + 1] = (byte)(value & 0xFF);
            index += 2;
        }
        return result;
    }

    /// <summary>
    /// Cloning the model's Currents gives the right number of channel objects, and row i is copied
    /// into parameter i. If the table has fewer rows than there are parameters, the row lookup
    /// throws.
    /// </summary>
    private ContainerParameter<LanralinChannel> GetCurrentsParameter(DataTable data)
    {
        ContainerParameter<LanralinChannel> containerParameter = (ContainerParameter<LanralinChannel>)Model.Currents.Clone();
        for (int i = 0; i < containerParameter.Parameters.Count; i++)
        {
            containerParameter.Parameters[i].Channel.Value = (int)data.Rows[i][0];
        }
        return containerParameter;
    }

    /// <summary>
    /// Read, Write, Read2 and Write2 are the callbacks passed to ExecuteReadWriteFunction. Each one
    /// forwards to the feature script with the base class's read or write node.
    /// </summary>
    private void Read()
    {
        ((LanralinMultiChannelScript)base.Script).ReadEnabled(base.ReadNode);
    }

    private void Write()
    {
        ((LanralinMultiChannelScript)base.Script).WriteEnabled(base.Model.FeatureEnabled, base.WriteNode);
    }

    private void Read2()
    {
        ((LanralinMultiChannelScript)base.Script).ReadValues(base.ReadNode);
    }

    /// <summary>
    /// The live Model is encoded for writing, not the temporary model filled by device reads.
    /// </summary>
    private void Write2()
    {
        ((LanralinMultiChannelScript)base.Script).WriteValues(ConvertToBytes(Model), base.WriteNode);
    }
}
