/*
 * Moves the coded light injector settings between a view model, saved feature files and a device
 * script. GetFeatureData turns the model into FeatureData made of one-row DataTables, one per
 * setting. SetFeatureData converts loaded FeatureData to the current version, checks that the
 * required keys exist, and copies the values onto a clone of the model, which it returns.
 * ReadEnabled and ReadConfiguration send requests through ExecuteReadWriteFunction, and
 * HandleFeatureDataReceived writes each reply into TempModel rather than Model. WriteEnabled and
 * WriteConfiguration send Model's values to the script, and the configuration write ends with a
 * CRC reset.
 */
using FeatureCodedLightInjector;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using System.Data;
using System.Linq;
using Utility;
using static FeatureGenerics.FeatureGenericStrings;

/// <summary>
/// Links the base class's Model, TempModel and Script to this feature's typed model and script. The
/// casts in this class throw InvalidCastException if the base holds objects of another type.
/// </summary>
internal class CodedLightInjectorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public CodedLightInjectorDataHandler(FeatureViewModel viewModel)
         : base(viewModel, FeatureSet.CodedLightInjector)
    {
    }

    /// <summary>
    /// Typed view of Model. It is the model that is saved, written to the device and cloned on
    /// load.
    /// </summary>
    private CodedLightInjectorViewModelData SourceModel => (CodedLightInjectorViewModelData)Model;

    /// <summary>
    /// Typed view of TempModel. Only HandleFeatureDataReceived writes to it, so values read from
    /// the device stay apart from the edited Model.
    /// </summary>
    private CodedLightInjectorViewModelData TargetModel => (CodedLightInjectorViewModelData)TempModel;

    /// <summary>
    /// Checks the same object that GetFeatureData checks through SourceModel, so a true result here
    /// means GetFeatureData will not take its error branch.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header is built first, so even the error path and the allowSaving == false path
        // return a FeatureData with id, extension and version but no items.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!SourceModel.IsValid)
        {
            // On invalid data the error is reported through InvokeErrorMessage rather than thrown.
            // The caller still gets the item-less data object.
            string format = Error_WhileSavingValuesIntoScript;
            string details = null;

            InvokeErrorMessage(format, details);
            return data;
        }

        // Each setting becomes a table with one column and one row. The table name, the column
        // name and the ItemData key all use the same FeatureSet constant, because SetFeatureData
        // reads Rows[0] by that column name under that key.
        if (allowSaving)
        {
            DataTable crc = new DataTable(FeatureSet.CodedLightInjector.UseCrc);

            // The column types here must match the unboxing casts in SetFeatureData exactly: bool,
            // byte, ushort or string. For example, a byte column read with (ushort) would throw
            // InvalidCastException.
            crc.Columns.Add(FeatureSet.CodedLightInjector.UseCrc, typeof(bool));
            crc.Rows.Add(SourceModel.UseCrc.Value);
            FeatureItemData crcItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.UseCrc, FeatureData = crc };
            data.ItemData.Add(crcItem.ItemName, crcItem);

            DataTable crcPreload = new DataTable(FeatureSet.CodedLightInjector.CrcPreloadValue);

            crcPreload.Columns.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, typeof(byte));
            crcPreload.Rows.Add(SourceModel.CrcPreloadValue.Value);

            FeatureItemData crcPreloadItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.CrcPreloadValue, FeatureData = crcPreload };

            data.ItemData.Add(crcPreloadItem.ItemName, crcPreloadItem);

            DataTable imi = new DataTable(FeatureSet.CodedLightInjector.Imi);

            imi.Columns.Add(FeatureSet.CodedLightInjector.Imi, typeof(byte));
            imi.Rows.Add(SourceModel.Imi.Value);

            FeatureItemData imiItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.Imi, FeatureData = imi };

            data.ItemData.Add(imiItem.ItemName, imiItem);

            DataTable ipi = new DataTable(FeatureSet.CodedLightInjector.Ipi);

            ipi.Columns.Add(FeatureSet.CodedLightInjector.Ipi, typeof(byte));
            ipi.Rows.Add(SourceModel.Ipi.Value);

            FeatureItemData ipiItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.Ipi, FeatureData = ipi };

            data.ItemData.Add(ipiItem.ItemName, ipiItem);

            DataTable useRandomData = new DataTable(FeatureSet.CodedLightInjector.UseRandomData);

            useRandomData.Columns.Add(FeatureSet.CodedLightInjector.UseRandomData, typeof(bool));
            useRandomData.Rows.Add(SourceModel.UseRandomData.Value);

            FeatureItemData useRandomDataItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.UseRandomData, FeatureData = useRandomData };

            data.ItemData.Add(useRandomDataItem.ItemName, useRandomDataItem);

            // Enabled is written only when the model has it, so loading treats the key as
            // optional; see err__IsValidFeatureData.
            if (Model.HasEnabled)
            {
                DataTable featureEnabled = new DataTable(FeatureSet.CodedLightInjector.Enabled);

                featureEnabled.Columns.Add(FeatureSet.CodedLightInjector.Enabled, typeof(bool));
                // FeatureEnabled is a plain value on the model. The other settings are objects
                // whose .Value is stored.
                featureEnabled.Rows.Add(SourceModel.FeatureEnabled);

                FeatureItemData featureEnabledItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.Enabled, FeatureData = featureEnabled };

                data.ItemData.Add(featureEnabledItem.ItemName, featureEnabledItem);
            }

            {
                // The braces only limit the scope of each block's locals. They do not change what
                // is written.
                DataTable symbolRate = new DataTable(FeatureSet.CodedLightInjector.SymbolRate);

                // SymbolRate is the only ushort column, and both SetFeatureData and
                // HandleFeatureDataReceived read it as ushort.
                symbolRate.Columns.Add(FeatureSet.CodedLightInjector.SymbolRate, typeof(ushort));
                symbolRate.Rows.Add(SourceModel.SymbolRate.Value);

                FeatureItemData symbolRateItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.SymbolRate, FeatureData = symbolRate };

                data.ItemData.Add(symbolRateItem.ItemName, symbolRateItem);
            }

            {
                DataTable modulationDepth = new DataTable(FeatureSet.CodedLightInjector.ModulationDepth);

                modulationDepth.Columns.Add(FeatureSet.CodedLightInjector.ModulationDepth, typeof(byte));
                modulationDepth.Rows.Add(SourceModel.ModulationDepth.Value);
                FeatureItemData modulationDepthItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.ModulationDepth, FeatureData = modulationDepth };

                data.ItemData.Add(modulationDepthItem.ItemName, modulationDepthItem);
            }

            {
                DataTable absRel = new DataTable(FeatureSet.CodedLightInjector.AbsRel);

                absRel.Columns.Add(FeatureSet.CodedLightInjector.AbsRel, typeof(byte));
                absRel.Rows.Add(SourceModel.AbsRel.Value);
                FeatureItemData absRelItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.AbsRel, FeatureData = absRel };

                data.ItemData.Add(absRelItem.ItemName, absRelItem);
            }

            {
                DataTable dataLength = new DataTable(FeatureSet.CodedLightInjector.DataLength);

                dataLength.Columns.Add(FeatureSet.CodedLightInjector.DataLength, typeof(byte));
                dataLength.Rows.Add(SourceModel.DataLength.Value);
                FeatureItemData dataLengthItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.DataLength, FeatureData = dataLength };

                data.ItemData.Add(dataLengthItem.ItemName, dataLengthItem);
            }

            {
                DataTable codedLightData = new DataTable(FeatureSet.CodedLightInjector.CodedLightData);

                // CodedLightData is stored as text, and SetFeatureData reads it back with a
                // (string) cast.
                codedLightData.Columns.Add(FeatureSet.CodedLightInjector.CodedLightData, typeof(string));
                codedLightData.Rows.Add(SourceModel.CodedLightData.Value);
                FeatureItemData codedLightDataItem = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.CodedLightData, FeatureData = codedLightData };

                data.ItemData.Add(codedLightDataItem.ItemName, codedLightDataItem);
            }
        }

        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The loaded data is converted toward the model's own version, not toward the version
        // recorded in the file.
        int currentVersion = Model.FeatureVersion;

        IFeatureConversion featureConversion = new FeatureVersionConverter();
        // If no conversion path exists, loading stops with an error that names the loaded feature
        // id and version, and the method returns null.
        bool conversionPossible = featureConversion.ConversionPossible(data, currentVersion);

        if (conversionPossible)
        {
            var logMessages = new System.Collections.Generic.List<string>();

            try
            {
                // Later steps read this same data object, so they see whatever ConvertData changed
                // in it. Any exception from the conversion is reported as invalid loaded data and
                // null is returned.
                featureConversion.ConvertData(data, currentVersion, logMessages);
            }
            catch (System.Exception)
            {
                string error = string.Format(DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
                string details = null;

                InvokeErrorMessage(error, details);
                return null;
            }
        }
        else
        {
            string error = string.Format(DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion);
            string details = null;

            InvokeErrorMessage(error, details);
            return null;
        }

        // The key check runs after conversion, so keys that conversion added or renamed are what
        // get checked.
        if (!err__IsValidFeatureData(data))
        {
            string format = string.Format(DataHandler_Error_LoadedDataIsNotValid, FeatureId);
            string details = null;

            InvokeErrorMessage(format, details);
            return null;
        }

        // Values are applied to a clone, so SourceModel is not changed here. If a cast below
        // throws, the live model is left untouched.
        CodedLightInjectorViewModelData config = (CodedLightInjectorViewModelData)SourceModel.Clone();

        // Enabled is optional in saved data, so it is read only when the caller allows it and the
        // key is present. Otherwise the clone keeps the current model's enabled state.
        if (allowLoadingEnabled && data.ItemData.ContainsKey(FeatureSet.CodedLightInjector.Enabled))
        {
            FeatureItemData enabled = data.ItemData[FeatureSet.CodedLightInjector.Enabled];

            config.FeatureEnabled = (bool)enabled.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Enabled];
        }

        // The direct indexing below relies on err__IsValidFeatureData having confirmed all ten
        // keys. Each cast unboxes and needs the exact column type written by GetFeatureData.
        if (allowLoadingConfiguration)
        {
            FeatureItemData item;

            item = data.ItemData[FeatureSet.CodedLightInjector.UseCrc];
            config.UseCrc.Value = (bool)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.UseCrc];
            item = data.ItemData[FeatureSet.CodedLightInjector.CrcPreloadValue];
            config.CrcPreloadValue.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CrcPreloadValue];
            item = data.ItemData[FeatureSet.CodedLightInjector.Imi];
            config.Imi.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Imi];
            item = data.ItemData[FeatureSet.CodedLightInjector.Ipi];
            config.Ipi.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Ipi];
            item = data.ItemData[FeatureSet.CodedLightInjector.UseRandomData];
            config.UseRandomData.Value = (bool)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.UseRandomData];
            item = data.ItemData[FeatureSet.CodedLightInjector.SymbolRate];
            config.SymbolRate.Value = (ushort)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.SymbolRate];
            item = data.ItemData[FeatureSet.CodedLightInjector.ModulationDepth];
            config.ModulationDepth.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.ModulationDepth];
            item = data.ItemData[FeatureSet.CodedLightInjector.AbsRel];
            config.AbsRel.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.AbsRel];
            item = data.ItemData[FeatureSet.CodedLightInjector.DataLength];
            config.DataLength.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.DataLength];
            item = data.ItemData[FeatureSet.CodedLightInjector.CodedLightData];
            config.CodedLightData.Value = (string)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CodedLightData];
        }

        // Validate runs on every successful load, even when both flags are false and the clone is
        // an unchanged copy.
        config.Validate();

        return config;
    }

    /// <summary>
    /// Only the request is sent here. The value comes back through HandleFeatureDataReceived under
    /// the Enabled name.
    /// </summary>
    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(err__ReadFeatureIsEnabled, FeatureSet.CodedLightInjector.Enabled);
    }

    public override void ReadConfiguration()
    {
        // One request per setting, in the same order as WriteConfiguration. Each is tagged with
        // its item name so that ExecuteReadWriteFunction and the reply handler can match it.
        ExecuteReadWriteFunction(err__ReadUseCrc, FeatureSet.CodedLightInjector.UseCrc);
        ExecuteReadWriteFunction(err__ReadCrcPreloadValue, FeatureSet.CodedLightInjector.CrcPreloadValue);
        ExecuteReadWriteFunction(err__ReadImi, FeatureSet.CodedLightInjector.Imi);
        ExecuteReadWriteFunction(err__ReadIpi, FeatureSet.CodedLightInjector.Ipi);
        ExecuteReadWriteFunction(err__ReadUseRandomData, FeatureSet.CodedLightInjector.UseRandomData);
        ExecuteReadWriteFunction(err__ReadSymbolRate, FeatureSet.CodedLightInjector.SymbolRate);
        ExecuteReadWriteFunction(err__ReadModulationDepth, FeatureSet.CodedLightInjector.ModulationDepth);
        ExecuteReadWriteFunction(err__ReadAbsRel, FeatureSet.CodedLightInjector.AbsRel);
        ExecuteReadWriteFunction(err__ReadDataLength, FeatureSet.CodedLightInjector.DataLength);
        ExecuteReadWriteFunction(err__ReadCodedLightData, FeatureSet.CodedLightInjector.CodedLightData);
    }

    public override void WriteEnabled()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        // Reset is called only before the enabled write. WriteConfiguration does not call it.
        script.Reset();
        // The lambda reads Model.FeatureEnabled when ExecuteReadWriteFunction invokes it, not when
        // the lambda is created.
        ExecuteReadWriteFunction(() => script.DispatchEnabledSet(Model.FeatureEnabled, WriteNode), FeatureSet.CodedLightInjector.Enabled);
    }

    public override void WriteConfiguration()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        // The values come from SourceModel, so whatever is in the edited model is what gets sent,
        // in the same order as the reads.
        ExecuteReadWriteFunction(() => script.DispatchUseCrcSet(SourceModel.UseCrc.Value, WriteNode), FeatureSet.CodedLightInjector.UseCrc);
        ExecuteReadWriteFunction(() => script.DispatchCrcPreloadSet(SourceModel.CrcPreloadValue.Value, WriteNode), FeatureSet.CodedLightInjector.CrcPreloadValue);
        ExecuteReadWriteFunction(() => script.DispatchImiSet(SourceModel.Imi.Value, WriteNode), FeatureSet.CodedLightInjector.Imi);
        ExecuteReadWriteFunction(() => script.DispatchIpiSet(SourceModel.Ipi.Value, WriteNode), FeatureSet.CodedLightInjector.Ipi);
        ExecuteReadWriteFunction(() => script.DispatchUseRandomDataSet(SourceModel.UseRandomData.Value, WriteNode), FeatureSet.CodedLightInjector.UseRandomData);
        ExecuteReadWriteFunction(() => script.DispatchSymbolRateSet(SourceModel.SymbolRate.Value, WriteNode), FeatureSet.CodedLightInjector.SymbolRate);
        ExecuteReadWriteFunction(() => script.DispatchModulationDepthSet(SourceModel.ModulationDepth.Value, WriteNode), FeatureSet.CodedLightInjector.ModulationDepth);
        ExecuteReadWriteFunction(() => script.DispatchAbsRelSet(SourceModel.AbsRel.Value, WriteNode), FeatureSet.CodedLightInjector.AbsRel);
        ExecuteReadWriteFunction(() => script.DispatchDataLengthSet(SourceModel.DataLength.Value, WriteNode), FeatureSet.CodedLightInjector.DataLength);
        ExecuteReadWriteFunction(() => script.DispatchCodedLightDataSet(SourceModel.CodedLightData.Value, WriteNode), FeatureSet.CodedLightInjector.CodedLightData);

        // The CRC reset is dispatched after all ten settings, under the Crc name, which is
        // separate from UseCrc and CrcPreloadValue.
        ExecuteReadWriteFunction(() => script.DispatchCrcReset(WriteNode), FeatureSet.CodedLightInjector.Crc);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // The script returns the table for the named item. Rows[0] below throws on an empty table,
        // and Field<T> throws when the column type differs from T or a value-type column holds
        // DBNull.
        DataTable featureData = Script.GetData(featureName);

        // A name that matches no branch, such as Crc after the CRC reset, leaves TargetModel
        // unchanged.
        if (featureName == FeatureSet.CodedLightInjector.Enabled)
        {
            TargetModel.FeatureEnabled = featureData.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.Enabled);
        }
        else if (featureName == FeatureSet.CodedLightInjector.UseCrc)
        {
            TargetModel.UseCrc.Value = featureData.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.UseCrc);
        }
        else if (featureName == FeatureSet.CodedLightInjector.CrcPreloadValue)
        {
            TargetModel.CrcPreloadValue.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.CrcPreloadValue);
        }
        else if (featureName == FeatureSet.CodedLightInjector.Imi)
        {
            TargetModel.Imi.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.Imi);
        }
        else if (featureName == FeatureSet.CodedLightInjector.Ipi)
        {
            TargetModel.Ipi.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.Ipi);
        }
        else if (featureName == FeatureSet.CodedLightInjector.UseRandomData)
        {
            TargetModel.UseRandomData.Value = featureData.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.UseRandomData);
        }
        else if (featureName == FeatureSet.CodedLightInjector.SymbolRate)
        {
            // Read as ushort to match the column type used for SymbolRate everywhere else in this
            // class.
            TargetModel.SymbolRate.Value = featureData.Rows[0].Field<ushort>(FeatureSet.CodedLightInjector.SymbolRate);
        }
        else if (featureName == FeatureSet.CodedLightInjector.ModulationDepth)
        {
            TargetModel.ModulationDepth.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.ModulationDepth);
        }
        else if (featureName == FeatureSet.CodedLightInjector.AbsRel)
        {
            TargetModel.AbsRel.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.AbsRel);
        }
        else if (featureName == FeatureSet.CodedLightInjector.DataLength)
        {
            TargetModel.DataLength.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.DataLength);
        }
        else if (featureName == FeatureSet.CodedLightInjector.CodedLightData)
        {
            // Field<string> returns null for a DBNull cell rather than throwing, so CodedLightData
            // can become null here.
            TargetModel.CodedLightData.Value = featureData.Rows[0].Field<string>(FeatureSet.CodedLightInjector.CodedLightData);
        }
    }

    /// <summary>
    /// Returns true only when all ten configuration keys exist in data.ItemData. For example, data
    /// that lacks DataLength returns false, and SetFeatureData then reports an error instead of
    /// indexing a missing key.
    /// </summary>
    private static bool err__IsValidFeatureData(FeatureData data)
    {
        // The order of these names has no effect, because All checks each one for presence.
        string[] members =
        {
            FeatureSet.CodedLightInjector.AbsRel,
            FeatureSet.CodedLightInjector.CodedLightData,
            FeatureSet.CodedLightInjector.CrcPreloadValue,
            FeatureSet.CodedLightInjector.DataLength,
            FeatureSet.CodedLightInjector.Imi,
            FeatureSet.CodedLightInjector.Ipi,
            FeatureSet.CodedLightInjector.ModulationDepth,
            FeatureSet.CodedLightInjector.SymbolRate,
            FeatureSet.CodedLightInjector.UseCrc,
            FeatureSet.CodedLightInjector.UseRandomData,
        };

        // Every member must exist because SetFeatureData indexes ItemData directly, and a missing
        // key would throw KeyNotFoundException there. Enabled is not a member because
        // GetFeatureData writes it only when Model.HasEnabled is true, and SetFeatureData reads it
        // only when present.
        return members.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// Each err__Read helper below sends one request to ReadNode and returns nothing. They are
    /// passed as method groups to ExecuteReadWriteFunction, paired with the matching item name.
    /// </summary>
    private void err__ReadFeatureIsEnabled()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchEnabledRequest(ReadNode);
    }

    /// <summary>
    /// The request goes out under the UseCrc item name, and its reply fills TargetModel.UseCrc.
    /// </summary>
    private void err__ReadUseCrc()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchUseCrcRequest(ReadNode);
    }

    private void err__ReadCrcPreloadValue()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchCrcPreloadRequest(ReadNode);
    }

    private void err__ReadImi()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchImiRequest(ReadNode);
    }

    private void err__ReadIpi()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchIpiRequest(ReadNode);
    }

    private void err__ReadUseRandomData()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchUseRandomDataRequest(ReadNode);
    }

    /// <summary>
    /// The reply for this request is read as ushort in HandleFeatureDataReceived.
    /// </summary>
    private void err__ReadSymbolRate()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchSymbolRateRequest(ReadNode);
    }

    private void err__ReadModulationDepth()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchModulationDepthRequest(ReadNode);
    }

    private void err__ReadAbsRel()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchAbsRelRequest(ReadNode);
    }

    private void err__ReadDataLength()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchDataLengthRequest(ReadNode);
    }

    /// <summary>
    /// The last request in ReadConfiguration, and its reply fills TargetModel.CodedLightData as a
    /// string.
    /// </summary>
    private void err__ReadCodedLightData()
    {
        CodedLightInjectorScript script = (CodedLightInjectorScript)Script;

        script.DispatchCodedLightDataRequest(ReadNode);
    }
}
