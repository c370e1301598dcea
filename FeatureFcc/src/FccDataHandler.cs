/*
 * Moves the five FCC test settings (enabled flag, test id, ZigBee channel, TX power and light
 * level) between the shared view model and a device script, and exports or imports them as
 * FeatureData. Export and import pack each setting into its own one-column, one-row DataTable,
 * keyed by the setting's FeatureSet.Fcc name. Read and write methods queue script requests through
 * ExecuteReadWriteFunction. Device replies come back through HandleFeatureDataReceived into
 * TempModel, not Model. Write methods check PrivilegesData and re-read the part they may not
 * write.
 */
using System;
using System.Data;
using System.Linq;
using FeatureFcc;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class FccDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private readonly PrivilegesData _privilegesData;

    public FccDataHandler(FeatureViewModel viewModel, PrivilegesData privilegesData) : base(viewModel, FeatureSet.Fcc)
    {
        _privilegesData = privilegesData;
    }

    /// <summary>
    /// Typed view of the base Model; the cast throws if the model is not FccViewModelData.
    /// </summary>
    private FccViewModelData FccModelData
    {
        get { return (FccViewModelData)Model; }
    }

    /// <summary>
    /// Typed view of TempModel, which receives values read back from the device.
    /// </summary>
    private FccViewModelData FccTempModelData
    {
        get { return (FccViewModelData)TempModel; }
    }

    /// <summary>
    /// When the model is invalid, an error is raised and the FeatureData comes back with its id,
    /// extension and version but no items. When allowSaving is false, it comes back with no items
    /// and no error. Otherwise it holds all five items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!FccModelData.IsValid)
        {
            InvokeErrorMessage(FeatureGenericStrings.DataHandler_Error_InvalidInputSendingData, null);
            return data;
        }

        if (allowSaving)
        {
            // Each item is a DataTable with one column and one row; the table, the column and the
            // dictionary key all use the same FeatureSet.Fcc name, which SetFeatureData relies on.
            var itemEnabled = new DataTable(FeatureSet.Fcc.Enabled);
            itemEnabled.Columns.Add(FeatureSet.Fcc.Enabled, typeof(bool));
            itemEnabled.Rows.Add(FccModelData.FeatureEnabled);
            var featureItemDataEnabled = new FeatureItemData { ItemName = FeatureSet.Fcc.Enabled, FeatureData = itemEnabled };

            var itemTestId = new DataTable(FeatureSet.Fcc.TestId);
            itemTestId.Columns.Add(FeatureSet.Fcc.TestId, typeof(int));
            itemTestId.Rows.Add(FccModelData.TestId.Value);
            var featureItemDataTestId = new FeatureItemData { ItemName = FeatureSet.Fcc.TestId, FeatureData = itemTestId };

            var itemTxPower = new DataTable(FeatureSet.Fcc.TxPower);
            itemTxPower.Columns.Add(FeatureSet.Fcc.TxPower, typeof(int));
            itemTxPower.Rows.Add(FccModelData.TxPower.Value);
            var featureItemDataTxPower = new FeatureItemData { ItemName = FeatureSet.Fcc.TxPower, FeatureData = itemTxPower };

            var itemZBChannel = new DataTable(FeatureSet.Fcc.ZigBeeChannel);
            itemZBChannel.Columns.Add(FeatureSet.Fcc.ZigBeeChannel, typeof(int));
            itemZBChannel.Rows.Add(FccModelData.ZigBeeChannel.Value);
            var featureItemDataZBChannel = new FeatureItemData { ItemName = FeatureSet.Fcc.ZigBeeChannel, FeatureData = itemZBChannel };

            var itemLightLevel = new DataTable(FeatureSet.Fcc.LightLevel);
            itemLightLevel.Columns.Add(FeatureSet.Fcc.LightLevel, typeof(int));
            itemLightLevel.Rows.Add(FccModelData.LightLevel.Value);
            var featureItemDataLightLevel = new FeatureItemData { ItemName = FeatureSet.Fcc.LightLevel, FeatureData = itemLightLevel };

            // ItemData.Add would throw on a repeated key; the five keys here are distinct and the
            // FeatureData is new, so each Add succeeds once.
            data.ItemData.Add(featureItemDataEnabled.ItemName, featureItemDataEnabled);
            data.ItemData.Add(featureItemDataTestId.ItemName, featureItemDataTestId);
            data.ItemData.Add(featureItemDataZBChannel.ItemName, featureItemDataZBChannel);
            data.ItemData.Add(featureItemDataTxPower.ItemName, featureItemDataTxPower);
            data.ItemData.Add(featureItemDataLightLevel.ItemName, featureItemDataLightLevel);

        }

        return data;
    }

    /// <summary>
    /// Null data throws. Missing keys raise an error and return null. Otherwise a validated clone
    /// of the current model is returned, and Model itself is left unchanged.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (data == null)
        {
            throw new ArgumentNullException(nameof(data), $"data must not be null when calling {typeof(FeatureData)}.{nameof(SetFeatureData)}");
        }

        var keys = new[]
        {
            FeatureSet.Fcc.Enabled,
            FeatureSet.Fcc.TestId,
            FeatureSet.Fcc.ZigBeeChannel,
            FeatureSet.Fcc.TxPower,
            FeatureSet.Fcc.LightLevel
        };

        // All five keys must be present, even when both load flags are false; a file lacking any
        // one is rejected as a whole.
        if (!keys.All(key => data.ItemData.ContainsKey(key)))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // The clone keeps the current values for whatever the flags skip, so loading with only
        // allowLoadingEnabled changes just FeatureEnabled.
        FccViewModelData result = (FccViewModelData)FccModelData.Clone();
        if (allowLoadingEnabled)
        {
            FeatureItemData featureItemData = data.ItemData[FeatureSet.Fcc.Enabled];
            // Row 0 must exist and hold a boxed bool, or the cast throws; the int casts below need
            // a boxed int in the same way.
            result.FeatureEnabled = (bool)featureItemData.FeatureData.Rows[0][FeatureSet.Fcc.Enabled];
        }
        if (allowLoadingConfiguration)
        {
            FeatureItemData featureItemData = data.ItemData[FeatureSet.Fcc.TestId];
            result.TestId.Value = (int)featureItemData.FeatureData.Rows[0][FeatureSet.Fcc.TestId];

            featureItemData = data.ItemData[FeatureSet.Fcc.ZigBeeChannel];
            result.ZigBeeChannel.Value = (int)featureItemData.FeatureData.Rows[0][FeatureSet.Fcc.ZigBeeChannel];

            featureItemData = data.ItemData[FeatureSet.Fcc.TxPower];
            result.TxPower.Value = (int)featureItemData.FeatureData.Rows[0][FeatureSet.Fcc.TxPower];
            
            featureItemData = data.ItemData[FeatureSet.Fcc.LightLevel];
            result.LightLevel.Value = (int)featureItemData.FeatureData.Rows[0][FeatureSet.Fcc.LightLevel];
        }
        // Validate runs even when neither flag loaded anything, so the result carries a fresh
        // validation state.
        result.Validate();
        return result;
    }
    
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// GetData is called for every name, but only the five FCC names update TempModel; any other
    /// name is ignored. Field&lt;T&gt; with a non-nullable T throws if the cell is DBNull.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        var data = Script.GetData(featureName);
        if (featureName == FeatureSet.Fcc.Enabled)
        {
            FccTempModelData.FeatureEnabled = data.Rows[0].Field<bool>(FeatureSet.Fcc.Enabled);
        }
        else if (featureName == FeatureSet.Fcc.TestId)
        {
            FccTempModelData.TestId.Value = data.Rows[0].Field<int>(FeatureSet.Fcc.TestId);
        }
        else if (featureName == FeatureSet.Fcc.ZigBeeChannel)
        {
            FccTempModelData.ZigBeeChannel.Value = data.Rows[0].Field<int>(FeatureSet.Fcc.ZigBeeChannel);
        }
        else if (featureName == FeatureSet.Fcc.TxPower)
        {
            FccTempModelData.TxPower.Value = data.Rows[0].Field<int>(FeatureSet.Fcc.TxPower);
        }
        else if (featureName == FeatureSet.Fcc.LightLevel)
        {
            FccTempModelData.LightLevel.Value = data.Rows[0].Field<int>(FeatureSet.Fcc.LightLevel);
        }
    }

    /// <summary>
    /// Requests the four configuration values; the enabled flag is read separately by ReadEnabled.
    /// </summary>
    public override void ReadConfiguration()
    {
        var script = (FccTestScript)Script;
        ExecuteReadWriteFunction(() =>
        {
            script.RequestFccTestId(ReadNode);
        }, FeatureSet.Fcc.TestId);
        ExecuteReadWriteFunction(() =>
        {
            script.RequestZigbeeChannel(ReadNode);
        }, FeatureSet.Fcc.ZigBeeChannel);
        ExecuteReadWriteFunction(() =>
        {
            script.RequestTxPower(ReadNode);
        }, FeatureSet.Fcc.TxPower);
        ExecuteReadWriteFunction(() =>
        {
            script.RequestLightLevel(ReadNode);
        }, FeatureSet.Fcc.LightLevel);
    }

    public override void WriteConfiguration()
    {
        var script = (FccTestScript)Script;
        // A user who may not write the enabled flag must at least be able to read it, or
        // ArgumentException is thrown before anything is queued. The flag is then read so that
        // TempModel still receives it.
        if (!_privilegesData.AllowEnabledWrite)
        {
            if (!_privilegesData.AllowEnabledRead)
            {
                throw new ArgumentException();
            }
            ExecuteReadWriteFunction(() =>
            {
                script.RequestFccEnabled(ReadNode);
            }, FeatureSet.Fcc.Enabled);
        }
        ExecuteReadWriteFunction(() =>
        {
            // The test id is narrowed to a byte. Unless checked arithmetic is on, a value of 300
            // is sent as 44.
            script.SendFccTestId((byte)FccModelData.TestId.Value, WriteNode);
        }, FeatureSet.Fcc.TestId);
        ExecuteReadWriteFunction(() =>
        {
            script.SendZigbeeChannel(FccModelData.ZigBeeChannel.Value, WriteNode);
        }, FeatureSet.Fcc.ZigBeeChannel);
        ExecuteReadWriteFunction(() =>
        {
            script.SendTxPower(FccModelData.TxPower.Value, WriteNode);
        }, FeatureSet.Fcc.TxPower);
        ExecuteReadWriteFunction(() =>
        {
            script.SendLightLevel(FccModelData.LightLevel.Value, WriteNode);
        }, FeatureSet.Fcc.LightLevel);
        // ApplyCrc is queued after all four sends, so it comes after the configuration writes.
        ExecuteReadWriteFunction(() =>
        {
            script.ApplyCrc(WriteNode);
        }, FeatureSet.Fcc.Crc);
    }

    public override void ReadEnabled()
    {
        // Models without an enabled flag skip the request entirely.
        if (Model.HasEnabled)
        {
            var script = (FccTestScript)Script;
            ExecuteReadWriteFunction(() =>
            {
                script.RequestFccEnabled(ReadNode);
            }, FeatureSet.Fcc.Enabled);
        }
    }

    /// <summary>
    /// Mirrors WriteConfiguration: if configuration may not be written, it must be readable, or
    /// ArgumentException is thrown. The four values are then read before the flag is sent.
    /// </summary>
    public override void WriteEnabled()
    {
        if (!Model.HasEnabled)
        {
            return;
        }

        var script = (FccTestScript)Script;
        if (!_privilegesData.AllowConfigurationWrite)
        {
            if (!_privilegesData.AllowConfigurationRead)
            {
                throw new ArgumentException();
            }
            ExecuteReadWriteFunction(() =>
            {
                script.RequestFccTestId(ReadNode);
            }, FeatureSet.Fcc.TestId);
            ExecuteReadWriteFunction(() =>
            {
                script.RequestZigbeeChannel(ReadNode);
            }, FeatureSet.Fcc.ZigBeeChannel);
            ExecuteReadWriteFunction(() =>
            {
                script.RequestTxPower(ReadNode);
            }, FeatureSet.Fcc.TxPower);
            ExecuteReadWriteFunction(() =>
            {
                script.RequestLightLevel(ReadNode);
            }, FeatureSet.Fcc.LightLevel);
        }
        ExecuteReadWriteFunction(() =>
        {
            script.SendFccEnabled(FccModelData.FeatureEnabled, WriteNode);
        }, FeatureSet.Fcc.Enabled);
        // When configuration write is allowed, no CRC is applied here, since WriteConfiguration
        // ends with its own ApplyCrc call. Otherwise the CRC is applied right after the enabled
        // flag is sent.
        if (!_privilegesData.AllowConfigurationWrite)
        {
            ExecuteReadWriteFunction(() =>
            {
                script.ApplyCrc(WriteNode);
            }, FeatureSet.Fcc.Crc);
        }
    }
}
