using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Utility;

/// <summary>
/// The OEM traceability feature data handler.
/// </summary>
internal class OemTraceabilityDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OemTraceabilityDataHandler"/> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    public OemTraceabilityDataHandler(OemTraceabilityViewModel viewModel)
        : base(viewModel, FeatureSet.OemTraceability)
    {
        // Intentionally left empty.
    }

    /// <summary>
    /// Gets the OEM traceability view model associated with this data handler.
    /// </summary>
    private OemTraceabilityViewModelData Viewmodel => (OemTraceabilityViewModelData)this.Model;

    /// <summary>
    /// Gets the OEM traceability view model of the temporary copy.
    /// </summary>
    private OemTraceabilityViewModelData TempViewmodel => (OemTraceabilityViewModelData)this.TempModel;

    /// <summary>
    /// Check if the feature data is valid and can be written to the device.
    /// </summary>
    /// <returns>True if the data is valid and the write operation should be performed otherwise false.</returns>
    public bool IsDataValidForSaving()
    {
        // Checks the generic model, not the typed view model that GetFeatureData checks; both
        // resolve to the same object.
        return this.Model.IsValid;
    }

    /// <summary>
    /// Takes care of version conversion and protects caller from invalid data.
    /// </summary>
    /// <param name="data">A <see cref="FeatureData"/> object containing all needed data from a ELVABEX file.</param>
    /// <param name="allowLoadingEnabled">In case of a configuration this parameter tells whether or not the <see cref="FeatureViewModel.Enabled"/> flag should be set or not.</param>
    /// <param name="allowLoadingConfiguration">A flag that defines whether the configuration in the passed <see cref="FeatureData"/> should be used or not.</param>
    /// <returns>A new view model object if no errors occurred otherwise null.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The file data is converted up to the version this view model expects before any item is
        // read.
        int currentViewModelVersion = this.Model.FeatureVersion;
        IFeatureConversion converter = new FeatureConverter();
        if (converter.ConversionPossible(data, currentViewModelVersion))
        {
            List<string> conversionWarnings = new List<string>();

            // everything as expected
            try
            {
                // ConvertData works on the passed FeatureData in place, so every read below sees
                // the converted values.
                converter.ConvertData(data, currentViewModelVersion, conversionWarnings);
            }
            catch (Exception)
            {
                // Any conversion failure is reported and ends loading with null, so the caller
                // never receives a partly converted model.
                this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return null;
            }
        }
        else
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);

            // this does not seem to be a file for this very feature or
            // the data is corrupted in a way that makes it unusable
            return null;
        }

        // Version check is done, so we should be fine for now
        if (!data.ItemData.ContainsKey(FeatureSet.OemTraceability.OemGtin) ||
            !data.ItemData.ContainsKey(FeatureSet.OemTraceability.OemIdentificationNumber) ||
            !data.ItemData.ContainsKey(FeatureSet.OemTraceability.AdditionalInfo) ||
            !data.ItemData.ContainsKey(FeatureSet.OemTraceability.FormatIdentifier))
        {
            // UseDynamicDateIndicator and UseDeviceUid are not among the keys checked here, so
            // files lacking them reach the indexer below and throw instead of returning null.
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);

            // something is wrong with this data file so we cannot load it!
            return null;
        }

        // All edits go to a clone; the live view model stays unchanged if loading returns null
        // part way through.
        OemTraceabilityViewModelData model = (OemTraceabilityViewModelData)this.Viewmodel.Clone();

        // With loading of the configuration disabled, the clone is validated and returned
        // unchanged.
        if (allowLoadingConfiguration)
        {
            // Read in the GTIN data
            FeatureItemData gtinData = data.ItemData[FeatureSet.OemTraceability.OemGtin];
            // A null cell means the stored value is unusable, and the whole load is abandoned with
            // null rather than keeping the old value.
            if (gtinData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemGtin] != DBNull.Value)
            {
                model.Gtin.Value = (string)gtinData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemGtin];
            }
            else
            {
                return null;
            }

            // Read in the OEM Identification Number
            FeatureItemData idNumberData = data.ItemData[FeatureSet.OemTraceability.OemIdentificationNumber];
            if (idNumberData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemIdentificationNumber] != DBNull.Value)
            {
                model.IdentificationNumber.Value = (string)idNumberData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemIdentificationNumber];
            }
            else
            {
                return null;
            }

            // Read in the OEM traceability Format identifier, the dynamic date indicator and additional info
            FeatureItemData formatIdData = data.ItemData[FeatureSet.OemTraceability.FormatIdentifier];
            // The cell must hold a boxed ushort; a null or any other numeric type throws here
            // rather than returning null.
            model.FormatIdentifier.Value = (ushort)formatIdData.FeatureData.Rows[0][FeatureSet.OemTraceability.FormatIdentifier];

            FeatureItemData useDynamicDateIndicatorData = data.ItemData[FeatureSet.OemTraceability.UseDynamicDateIndicator];
            // Read before the additional info, so this step throws first when the item is absent.
            model.UseDynamicDateIndicator.Value = (bool)useDynamicDateIndicatorData.FeatureData.Rows[0][FeatureSet.OemTraceability.UseDynamicDateIndicator];

            FeatureItemData addInfoData = data.ItemData[FeatureSet.OemTraceability.AdditionalInfo];

            if (addInfoData.FeatureData.Rows[0][FeatureSet.OemTraceability.AdditionalInfo] != DBNull.Value)
            {
                // The format identifier must be set on the model before this, because the factory
                // picks the codec from it.
                TraceabilityFormat format = TraceabilityFormatFactory.CreateFormat(model.FormatIdentifier.Value);
                // The codec writes the parsed text into the model and may overwrite the format
                // identifier set above.
                format.LoadFromText((string)addInfoData.FeatureData.Rows[0][FeatureSet.OemTraceability.AdditionalInfo], model);
            }
            else
            {
                return null;
            }

            // This is a new feature, old data files may not have this so we need to check if it exists
            if (this.Viewmodel.HasUseDeviceUid && data.ItemData.ContainsKey(FeatureSet.OemTraceability.UseDeviceUid))
            {
                // The device UID flag is read only when the target model supports it and the
                // file contains the item.
                FeatureItemData useDeviceUidData = data.ItemData[FeatureSet.OemTraceability.UseDeviceUid];
                model.UseDeviceUid.Value = (bool)useDeviceUidData.FeatureData.Rows[0][FeatureSet.OemTraceability.UseDeviceUid];
            }
        }

        // Validation runs on every returned model, including an unchanged clone, so IsValid
        // reflects the data handed back.
        model.Validate();
        return model;
    }

    public bool IsAdditionalInfoValid(string additionalInfo)
    {
        // A regex on an empty string would also match; this branch only makes explicit that empty
        // input is accepted.
        if (additionalInfo != string.Empty)
        {
            // Only digits, '-' and '+' are allowed, in any order and count; for example "+12-3"
            // passes and "12 3" fails.
            return Regex.IsMatch(additionalInfo, "^[-0-9+]*$");
        }

        // Nothing entered is still valid (at least on this level)
        return true;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header is filled in even when validation fails, so the caller always gets a
        // FeatureData, possibly with no items.
        FeatureData featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // Check if the Feature data is valid
        if (!this.Viewmodel.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            this.InvokeErrorMessage(errorMessage, null);

            // The Feature data is inValid so we cannot write it
            return featureData;
        }

        // When saving is not allowed, the result holds only the header and no item tables.
        if (allowSaving)
        {
            // Each item becomes a one-row table whose table and column share the item name, the
            // layout SetFeatureData reads back through Rows[0].
            DataTable oemGtinCharacteristicData = new DataTable(FeatureSet.OemTraceability.OemGtin);
            oemGtinCharacteristicData.Columns.Add(FeatureSet.OemTraceability.OemGtin, typeof(string));
            oemGtinCharacteristicData.Rows.Add(this.Viewmodel.Gtin.Value);

            FeatureItemData oemGtinData = new FeatureItemData { ItemName = FeatureSet.OemTraceability.OemGtin, FeatureData = oemGtinCharacteristicData };

            DataTable oemIdCharacteristicData = new DataTable(FeatureSet.OemTraceability.OemIdentificationNumber);
            oemIdCharacteristicData.Columns.Add(FeatureSet.OemTraceability.OemIdentificationNumber, typeof(string));
            oemIdCharacteristicData.Rows.Add(this.Viewmodel.IdentificationNumber.Value);

            FeatureItemData oemIdData = new FeatureItemData { ItemName = FeatureSet.OemTraceability.OemIdentificationNumber, FeatureData = oemIdCharacteristicData };

            DataTable formatIdCharacteristicData = new DataTable(FeatureSet.OemTraceability.FormatIdentifier);
            // Stored as ushort so the cast in SetFeatureData matches on reload.
            formatIdCharacteristicData.Columns.Add(FeatureSet.OemTraceability.FormatIdentifier, typeof(ushort));
            formatIdCharacteristicData.Rows.Add(this.Viewmodel.FormatIdentifier.Value);
            FeatureItemData formatIdData = new FeatureItemData { ItemName = FeatureSet.OemTraceability.FormatIdentifier, FeatureData = formatIdCharacteristicData };

            DataTable additionalInfoCharacteristicData = new DataTable(FeatureSet.OemTraceability.AdditionalInfo);
            additionalInfoCharacteristicData.Columns.Add(FeatureSet.OemTraceability.AdditionalInfo, typeof(string));
            // The codec chosen by the current format identifier turns the model's additional info
            // into text.
            additionalInfoCharacteristicData.Rows.Add(TraceabilityFormatFactory.CreateFormat(this.Viewmodel.FormatIdentifier.Value).SaveToText(this.Viewmodel));

            FeatureItemData additionalInfoData = new FeatureItemData { ItemName = FeatureSet.OemTraceability.AdditionalInfo, FeatureData = additionalInfoCharacteristicData };

            // Add the Data to the FeatureData
            featureData.ItemData.Add(oemGtinData.ItemName, oemGtinData);
            featureData.ItemData.Add(oemIdData.ItemName, oemIdData);
            featureData.ItemData.Add(formatIdData.ItemName, formatIdData);
            featureData.ItemData.Add(additionalInfoData.ItemName, additionalInfoData);

            // This is a new feature, old data files may not have this so we need to check if it exists
            if (this.Viewmodel.HasUseDeviceUid)
            {
                DataTable useDeviceUidData = new DataTable(FeatureSet.OemTraceability.UseDeviceUid);
                useDeviceUidData.Columns.Add(FeatureSet.OemTraceability.UseDeviceUid, typeof(bool));
                useDeviceUidData.Rows.Add(this.Viewmodel.UseDeviceUid.Value);
                FeatureItemData uduData = new FeatureItemData { ItemName = FeatureSet.OemTraceability.UseDeviceUid, FeatureData = useDeviceUidData };

                // Added only for models that support it, so files written for older models never
                // carry this item.
                featureData.ItemData.Add(uduData.ItemName, uduData);
            }

            // Add the Dynamic Date Indicator
            DataTable useDynamicDateIndicatorData = new DataTable(FeatureSet.OemTraceability.UseDynamicDateIndicator);
            useDynamicDateIndicatorData.Columns.Add(FeatureSet.OemTraceability.UseDynamicDateIndicator, typeof(bool));
            useDynamicDateIndicatorData.Rows.Add(this.Viewmodel.UseDynamicDateIndicator.Value);
            FeatureItemData useDynamicDateIndicatorFormatIdData = new FeatureItemData { ItemName = FeatureSet.OemTraceability.UseDynamicDateIndicator, FeatureData = useDynamicDateIndicatorData };

            featureData.ItemData.Add(useDynamicDateIndicatorFormatIdData.ItemName, useDynamicDateIndicatorFormatIdData);
        }

        return featureData;
    }

    /// <summary>
    /// Each call starts a read of one item whose result comes back through
    /// HandleFeatureDataReceived under the same item name.
    /// </summary>
    public override void ReadConfiguration()
    {
        OemTraceabilityScript script = (OemTraceabilityScript)this.Script;
        this.ExecuteReadWriteFunction(() => script.ResetGtin(this.ReadNode), FeatureSet.OemTraceability.OemGtin);
        this.ExecuteReadWriteFunction(() => script.ResetIdentificationNumber(this.ReadNode), FeatureSet.OemTraceability.OemIdentificationNumber);
        // The format identifier is requested before the additional info because decoding the
        // additional info uses the format identifier already held in the temporary model.
        this.ExecuteReadWriteFunction(() => script.ResetFormatIdentifier(this.ReadNode), FeatureSet.OemTraceability.FormatIdentifier);
        this.ExecuteReadWriteFunction(() => script.ResetAdditionalInfo(this.ReadNode), FeatureSet.OemTraceability.AdditionalInfo);

        // Checks the temporary model here, while SetAdditionalScriptRequirements and
        // WriteConfiguration check the live one.
        if (this.TempViewmodel.HasUseDeviceUid)
        {
            this.ExecuteReadWriteFunction(() => ((OemBankTag)script).ReadUseDeviceUid(this.ReadNode), FeatureSet.OemTraceability.UseDeviceUid);
        }
    }

    public override void WriteConfiguration()
    {
        OemTraceabilityScript script = (OemTraceabilityScript)this.Script;
        this.ExecuteReadWriteFunction(() => script.SetGtin(this.Viewmodel.Gtin.Value, this.WriteNode), FeatureSet.OemTraceability.OemGtin);
        this.ExecuteReadWriteFunction(() => script.SetIdentificationNumber(this.Viewmodel.IdentificationNumber.Value, this.WriteNode), FeatureSet.OemTraceability.OemIdentificationNumber);
        this.ExecuteReadWriteFunction(() => script.SetFormatIdentifier(this.Viewmodel.FormatIdentifier.Value, this.WriteNode), FeatureSet.OemTraceability.FormatIdentifier);
        // The codec comes from the live model's format identifier, and the bytes come from
        // the live model.
        this.ExecuteReadWriteFunction(() => script.SetAdditionalInfo(TraceabilityFormatFactory.CreateFormat(this.Viewmodel.FormatIdentifier.Value).SaveToBytes(this.Viewmodel), this.WriteNode), FeatureSet.OemTraceability.AdditionalInfo);

        // Only scripts of type OemBankTag expose the device UID calls, so this cast relies on
        // HasUseDeviceUid being set only for such scripts.
        if (this.Viewmodel.HasUseDeviceUid)
        {
            this.ExecuteReadWriteFunction(() => ((OemBankTag)script).WriteUseDeviceUid(this.Viewmodel.UseDeviceUid.Value, this.WriteNode), FeatureSet.OemTraceability.UseDeviceUid);
        }
    }

    /// <summary>
    /// Stores the received device values in the temporary view model.
    /// </summary>
    /// <param name="featureName">The name of the feature for which the data was received.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Each received item updates only its own field in the temporary model; an unknown name
        // changes nothing.
        DataTable data = this.Script.GetData(featureName);
        if (featureName == FeatureSet.OemTraceability.OemGtin)
        {
            this.TempViewmodel.Gtin.Value = data.Rows[0].Field<string>(FeatureSet.OemTraceability.OemGtin);
        }
        else if (featureName == FeatureSet.OemTraceability.OemIdentificationNumber)
        {
            this.TempViewmodel.IdentificationNumber.Value = data.Rows[0].Field<string>(FeatureSet.OemTraceability.OemIdentificationNumber);
        }
        else if (featureName == FeatureSet.OemTraceability.FormatIdentifier)
        {
            this.TempViewmodel.FormatIdentifier.Value = data.Rows[0].Field<ushort>(FeatureSet.OemTraceability.FormatIdentifier);
        }
        else if (featureName == FeatureSet.OemTraceability.AdditionalInfo)
        {
            TraceabilityFormat format = TraceabilityFormatFactory.CreateFormat(this.TempViewmodel.FormatIdentifier.Value);
            // The additional info is decoded with whatever format identifier is already in the
            // temporary model, so it must have been received first.
            format.LoadFromBytes(data.Rows[0].Field<byte[]>(FeatureSet.OemTraceability.AdditionalInfo), this.TempViewmodel);
        }
        else if (featureName == FeatureSet.OemTraceability.UseDeviceUid)
        {
            this.TempViewmodel.UseDeviceUid.Value = data.Rows[0].Field<bool>(FeatureSet.OemTraceability.UseDeviceUid);
        }
    }

    protected override void SetAdditionalScriptRequirements()
    {
        if (this.Viewmodel.HasUseDeviceUid)
        {
            // The device UID flag is set only when the script is an OemBankTag; other scripts are
            // left as they are.
            if (this.Script is OemBankTag extendedScript)
            {
                extendedScript.UseDeviceUid = true;
            }
        }
    }
}
