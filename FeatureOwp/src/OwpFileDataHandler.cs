/*
 * Converts the OWP feature's view model to and from file data tables, and drives device reads and
 * writes through a versioned script. On saving, GetFeatureData builds either a single Enabled flag
 * table (feature version 2 or lower) or a list of selected feature ids, plus a password table. On
 * loading, SetFeatureData converts incoming data forward to the model's version, then fills a
 * clone of the model and validates it. Device calls go through ExecuteReadWriteFunction, and their
 * results arrive in HandleFeatureDataReceived, which copies them into TempModel. The
 * _validateBeforeWriteAction flag links a read started by WriteConfiguration to the later write of
 * the enabled features.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureOwp;
using ConversionWrapper;
using Utility;

#endregion

internal class OwpFileDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Private fields

    /// <summary>
    /// Both write paths read flags from this object, and it defaults to null, so a handler built
    /// without privileges must not be asked to write.
    /// </summary>
    private readonly PrivilegesData _privilegesData;
    /// <summary>
    /// Set when WriteConfiguration starts a device read before writing. HandleFeatureDataReceived
    /// clears it and routes that one response into WriteEnabledFeatures instead of the normal load
    /// path. ReadEnabled also clears it.
    /// </summary>
    private bool _validateBeforeWriteAction;

    #endregion

    #region Constructors

    public OwpFileDataHandler(OwpViewModel model,
        PrivilegesData privilegesData = null) :
            base(model, FeatureSet.Owp)
    {
        _privilegesData = privilegesData;
    }

    #endregion

    #region Properties

    private OwpViewModelData Model =>
        (OwpViewModelData)base.Model;

    /// <summary>
    /// In this handler, device responses are stored in TempModel, while writes and saves are built
    /// from Model.
    /// </summary>
    private OwpViewModelData TempModel =>
        (OwpViewModelData)base.TempModel;

    #endregion

    #region IDataHandler methods

    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    /// <summary>
    /// The returned FeatureData always carries id, extension and version. When the model is
    /// invalid, an error is reported and it comes back with no items. When allowSaving is false, it
    /// also has no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureItemData enabledFeaturesList;
        FeatureData featureData;

        featureData = new FeatureData(this.FeatureId,
            this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        if (!this.Model.IsValid)
        {
            var message = string.Format(
                FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                this.FeatureId);
            this.InvokeErrorMessage(message, null);
            return featureData;
        }

        if (allowSaving)
        {
            // Versions up to 2 store one boolean row, and the password item is added only when
            // enabled. For example, version 2 with FeatureEnabled false yields just the Enabled
            // item.
            if (this.Model.FeatureVersion <= 2)
            {
                #region Version 1

                var enabledTable = new DataTable(FeatureSet.Owp.Enabled);
                enabledTable.Columns.Add(FeatureSet.Owp.Enabled, typeof(bool));
                enabledTable.Rows.Add(this.Model.FeatureEnabled);

                var enabledItem = new FeatureItemData
                {
                    ItemName = FeatureSet.Owp.Enabled,
                    FeatureData = enabledTable
                };
                featureData.ItemData.Add(enabledItem.ItemName, enabledItem);

                if (this.Model.FeatureEnabled)
                {
                    GetPasswordFeatureItemData(featureData);
                }

                #endregion
            }
            else
            {
                #region Version 2

                // Create data list
                var enabledListTable = new DataTable(FeatureSet.Owp.EnabledFeatures);
                // One row is added per selected feature id. With none selected, the table stays
                // empty, but the item and the password item are still added.
                enabledListTable.Columns.Add(FeatureSet.Owp.EnabledFeatures, typeof(string));

                foreach (var feature in this.Model.Features)
                {
                    if (feature.Selected)
                    {
                        enabledListTable.Rows.Add(feature.FeatureId);
                    }
                }

                // Add FeatureItemData to the feature data
                enabledFeaturesList = new FeatureItemData
                {
                    ItemName = FeatureSet.Owp.EnabledFeatures,
                    FeatureData = enabledListTable
                };
                featureData.ItemData.Add(enabledFeaturesList.ItemName, enabledFeaturesList);

                // Unlike the older layout, the password item is written here whether or not any
                // feature is selected.
                GetPasswordFeatureItemData(featureData);

                #endregion
            }
        }

        return featureData;
    }

    /// <summary>
    /// Returns a validated clone, or null after reporting an error when conversion or item loading
    /// fails. The live Model is only read here, never assigned.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        // Version update must be done by forward transformation

        // Perform forward transformation
        IFeatureConversion fc = new FeatureVersionConverter();
        var version = this.Model.FeatureVersion;
        // Data the converter cannot bring to the model's version is rejected before any item is
        // read.
        if (fc.ConversionPossible(data, version))
        {
            var conversionMessages = new List<string>();

            // Convert data
            try
            {
                // Any exception thrown during conversion is reported as invalid loaded data and
                // ends the load with null.
                fc.ConvertData(data, version, conversionMessages);
            }
            catch (Exception)
            {
                this.InvokeErrorMessage(
                    string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return null;
            }
        }
        else
        {
            this.InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return null;
        }

        // Cloning means a failed load below leaves Model untouched.
        var tempModel = (OwpViewModelData)this.Model.Clone();

        // The layout is chosen by data.FeatureVersion as it stands after conversion, not by the
        // model's version.
        if (data.FeatureVersion <= 2)
        {
            #region Version 1

            if (!this.GetModelDataVersion1(tempModel, data,
                allowLoadingEnabled, allowLoadingConfiguration))
                return null;

            #endregion
        }
        else
        {
            #region Version 2

            if (!this.GetModelDataVersion2(tempModel, data, allowLoadingConfiguration))
                return null;

            #endregion
        }

        // Checking states and validations
        tempModel.Validate();
        return tempModel;
    }

    #endregion

    #region Read / Write commands

    public override void ReadEnabled()
    {
        // Clearing the flag makes the coming Enabled response take the ordinary load path in
        // HandleFeatureDataReceived.
        _validateBeforeWriteAction = false;

        // Only a V1 script has a separate enabled read. For any other script, nothing is
        // requested.
        if (base.Script is OwpScriptV1 owpScriptV1)
        {
            // Assign Action to the desired read commands
            base.ExecuteReadWriteFunction(() =>
                    owpScriptV1.ReadEnabled(this.ReadNode),
                Utility.FeatureSet.Owp.Enabled);
        }
    }

    public override void ReadConfiguration()
    {
        // Only a V2 script reads the feature list, and it receives the model's feature collection
        // along with the read node.
        if (base.Script is OwpScriptV2 owpScriptV2)
        {
            // Assign Action to the desired read commands
            base.ExecuteReadWriteFunction(() =>
                    owpScriptV2.ReadEnabledFeatures(this.ReadNode,
                        this.Model.Features),
                Utility.FeatureSet.Owp.EnabledFeatures);
        }
    }

    public override void WriteEnabled()
    {
        // With a V2 script, nothing is written here, since WriteConfiguration sends the feature
        // list.
        if (base.Script is OwpScriptV1 owpScriptV1)
        {
            // Assign Action to the desired write commands
            base.ExecuteReadWriteFunction(() =>
                    owpScriptV1.WriteEnabled(this.Model.FeatureEnabled,
                        this.WriteNode,
                        this._privilegesData.AllowConfigurationWrite),
                Utility.FeatureSet.Owp.Enabled);
        }
    }

    public override void WriteConfiguration()
    {
        var concreteModel = (OwpViewModel) this.Model;

        // For V1, the password goes out only while the feature is enabled in the model.
        if (base.Script is OwpScriptV1 &&
            concreteModel.FeatureEnabled)
            WritePassword(concreteModel);

        if (base.Script is OwpScriptV2 owpScriptV2)
        {
            // The device is read first when its state is not yet known, the four passwords are not
            // all filled, and some feature is selected. For example, Password0 "12" with the
            // others empty and one feature selected triggers the read. The write then resumes in
            // HandleFeatureDataReceived.
            if (!concreteModel.EnabledIsRead &&
                !AllPasswordsSet(concreteModel) &&
                concreteModel.Features.Any(f => f.Selected))
            {
                _validateBeforeWriteAction = true;
                // Read the device state before the write commands
                base.ExecuteReadWriteFunction(() =>
                        owpScriptV2.ReadEnabledFeatures(this.ReadNode, concreteModel.Features),
                    Utility.FeatureSet.Owp.EnabledFeatures);
            }
            else
            {
                WriteEnabledFeatures(concreteModel);
            }
        }
    }

    #endregion

    #region IFileDataHandler methods

    public override void HandleFeatureDataReceived(string featureName)
    {
        var featureData = Script.GetData(featureName);

        // A pending pre-write read consumes this response. Any name other than EnabledFeatures is
        // dropped, and no write follows.
        if (_validateBeforeWriteAction)
        {
            _validateBeforeWriteAction = false;

            if (featureName == FeatureSet.Owp.EnabledFeatures)
            {
                var readFeatures = new List<string>();
                for (int i = 0; i < featureData.Rows.Count; i++)
                {
                    // Each row holds a List<string> of ids in the EnabledFeatures column, so the
                    // rows are flattened. Any id at all marks the driver as enabled.
                    readFeatures.AddRange((List<string>)featureData.Rows[i][FeatureSet.Owp.EnabledFeatures]);
                }

                // SetEnabled updates TempModel only on a successful read. Model is then
                // revalidated so WriteEnabledFeatures checks its current IsValid.
                this.SetEnabled(readFeatures.Any());
                this.Model.Validate();
                this.WriteEnabledFeatures(this.Model);
            }

            return;
        }

        if (featureName == FeatureSet.Owp.Enabled)
        {
            var enabled = (bool)featureData.Rows[0][FeatureSet.Owp.Enabled];
            this.TempModel.FeatureEnabled = enabled;
            this.SetEnabled(enabled);
            return;
        }

        if (featureName == FeatureSet.Owp.EnabledFeatures)
        {
            var lists = new List<string>();
            for (int i = 0; i < featureData.Rows.Count; i++)
            {
                lists.AddRange((List<string>)featureData.Rows[i][FeatureSet.Owp.EnabledFeatures]);
            }

            // The flag here is true, while loading from file passes false. Its effect lies inside
            // SetEnabledFeatures.
            TempModel.SetEnabledFeatures(lists, true);
            this.SetEnabled(lists.Any());
            return;
        }

        // Responses for names other than the four handled here are ignored.
        if (featureName != FeatureSet.Owp.Password)
            return;

        // The first four bytes become decimal strings, so byte 7 becomes "7". An array shorter
        // than four throws.
        var passwordBytes = (byte[])featureData.Rows[0][FeatureSet.Owp.Password];
        this.TempModel.Password0.Value = passwordBytes[0].ToString(CultureInfo.InvariantCulture);
        this.TempModel.Password1.Value = passwordBytes[1].ToString(CultureInfo.InvariantCulture);
        this.TempModel.Password2.Value = passwordBytes[2].ToString(CultureInfo.InvariantCulture);
        this.TempModel.Password3.Value = passwordBytes[3].ToString(CultureInfo.InvariantCulture);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// True only when all four parts have text, with null counting as unset.
    /// </summary>
    private static bool AllPasswordsSet(OwpViewModelData model)
    {
        if (string.IsNullOrEmpty(model.Password0.Value) ||
            string.IsNullOrEmpty(model.Password1.Value) ||
            string.IsNullOrEmpty(model.Password2.Value) ||
            string.IsNullOrEmpty(model.Password3.Value))
            return false;

        return true;
    }

    /// <summary>
    /// False only when all four are exactly string.Empty. A null part compares unequal, so "", "",
    /// "", null gives true.
    /// </summary>
    private static bool PasswordsNotEmpty(OwpViewModelData model)
    {
        if (model.Password0.Value == string.Empty &&
            model.Password1.Value == string.Empty &&
            model.Password2.Value == string.Empty &&
            model.Password3.Value == string.Empty)
            return false;

        return true;
    }

    /// <summary>
    /// Nothing is written while Model is invalid. The parameter only decides whether the password
    /// goes out, and every other check reads this.Model.
    /// </summary>
    private void WriteEnabledFeatures(OwpViewModelData concreteModel)
    {
        if (!this.Model.IsValid)
            return;

        // A script of another type makes this cast throw, so only a null script reaches the check
        // below.
        var owpScriptV2 = (OwpScriptV2) base.Script;
        if (owpScriptV2 == null)
            return;

        // The password is sent before the list when a feature is selected and either all four
        // passwords are filled or the driver reports the feature off. Otherwise EnabledIsRead is
        // reset, so the next WriteConfiguration reads the device again. The feature list is
        // written in both cases.
        if (this.Model.Features.Any(f => f.Selected) &&
            (AllPasswordsSet(this.Model) || !this.Model.IsEnabledInDriver))
        {
            if (PasswordsNotEmpty(concreteModel))
                WritePassword(this.Model);
        }
        else
        {
            this.Model.EnabledIsRead = false;
        }

        // Assign Action to the desired write commands
        base.ExecuteReadWriteFunction(() =>
                owpScriptV2.WriteEnabledFeatures(this.Model.Features, this.WriteNode),
            FeatureSet.Owp.EnabledFeatures);
    }

    /// <summary>
    /// Empty or null parts become 0, and other parts must parse as 0–255. For example, "10", "",
    /// "3", null gives {10, 0, 3, 0}, while "300" makes byte.Parse throw.
    /// </summary>
    private void WritePassword(OwpViewModelData viewModel)
    {
        var passwordList = new byte[4];

        passwordList[0] = (!string.IsNullOrEmpty(viewModel.Password0.Value)) ?
            byte.Parse(viewModel.Password0.Value) : (byte) 0;

        passwordList[1] = (!string.IsNullOrEmpty(viewModel.Password1.Value)) ?
            byte.Parse(viewModel.Password1.Value) : (byte)0;

        passwordList[2] = (!string.IsNullOrEmpty(viewModel.Password2.Value)) ?
            byte.Parse(viewModel.Password2.Value) : (byte)0;

        passwordList[3] = (!string.IsNullOrEmpty(viewModel.Password3.Value)) ?
            byte.Parse(viewModel.Password3.Value) : (byte)0;

        // Assign Action to the desired write commands
        base.ExecuteReadWriteFunction(() =>
                ((OwpScript) this.Script).WritePassword(passwordList, this.WriteNode,
                    this._privilegesData.AllowEnabledWrite),
            FeatureSet.Owp.Password);
    }

    /// <summary>
    /// When all four parts are empty, the row holds an empty string, which GetModelDataVersion2
    /// reads back as cleared passwords. Otherwise every part must hold a byte value for byte.Parse,
    /// and the four bytes are stored as the string returned by ConversionDllWrapper.Convert.
    /// </summary>
    private void GetPasswordFeatureItemData(FeatureData data)
    {
        var passwordTable = new DataTable(FeatureSet.Owp.Password);
        passwordTable.Columns.Add(FeatureSet.Owp.Password, typeof(string));

        if (this.Model.Password0.Value.Equals(string.Empty) &&
            this.Model.Password1.Value.Equals(string.Empty) &&
            this.Model.Password2.Value.Equals(string.Empty) &&
            this.Model.Password3.Value.Equals(string.Empty))
        {
            passwordTable.Rows.Add(string.Empty);
        }
        else
        {
            byte[] passwordValue = new byte[4];
            passwordValue[0] = byte.Parse(this.Model.Password0.Value);
            passwordValue[1] = byte.Parse(this.Model.Password1.Value);
            passwordValue[2] = byte.Parse(this.Model.Password2.Value);
            passwordValue[3] = byte.Parse(this.Model.Password3.Value);

            passwordTable.Rows.Add(ConversionDllWrapper.Convert(passwordValue));
        }

        var passwordItem = new FeatureItemData
        {
            ItemName = FeatureSet.Owp.Password,
            FeatureData = passwordTable,
        };
        data.ItemData.Add(passwordItem.ItemName, passwordItem);
    }

    /// <summary>
    /// Only a successful read/write result updates the driver state, so after a failed read
    /// EnabledIsRead keeps its previous value.
    /// </summary>
    private void SetEnabled(bool isEnabled)
    {
        if (this.ReadWriteResult)
        {
            TempModel.IsEnabledInDriver = isEnabled;
            this.TempModel.EnabledIsRead = true;
        }
    }

    /// <summary>
    /// Fails when the Enabled item is missing. Loading the enabled state clears all password and
    /// verify fields, and loading configuration then needs a Password item only if the feature ends
    /// up enabled.
    /// </summary>
    private bool GetModelDataVersion1(OwpViewModelData tempModel, FeatureData data,
        bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.Owp.Enabled))
        {
            var errorMessage = string.Format(
                FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                this.FeatureId);
            this.InvokeErrorMessage(errorMessage, null);
            return false;
        }

        if (allowLoadingEnabled)
        {
            var enabled = data.ItemData[FeatureSet.Owp.Enabled];
            tempModel.FeatureEnabled = (bool)enabled.FeatureData.Rows[0][FeatureSet.Owp.Enabled];
            tempModel.Password0.Value = string.Empty;
            tempModel.Password1.Value = string.Empty;
            tempModel.Password2.Value = string.Empty;
            tempModel.Password3.Value = string.Empty;
            tempModel.Verify0.Value = string.Empty;
            tempModel.Verify1.Value = string.Empty;
            tempModel.Verify2.Value = string.Empty;
            tempModel.Verify3.Value = string.Empty;
        }

        // FeatureEnabled here is the file's value if allowLoadingEnabled was set, otherwise the
        // value cloned from Model.
        if (allowLoadingConfiguration && tempModel.FeatureEnabled)
        {
            if (!data.ItemData.ContainsKey(FeatureSet.Owp.Password))
            {
                this.InvokeErrorMessage(
                    string.Format(
                        FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                        this.FeatureId),
                    null);
                return false;
            }

            var passwordItem = data.ItemData[FeatureSet.Owp.Password];

            // The stored string goes through ConversionDllWrapper.DeConvert, and its first four
            // elements fill both the password and verify fields, so the loaded password matches
            // its confirmation.
            var passwordArray = ConversionDllWrapper.DeConvert((string)passwordItem.FeatureData
                .Rows[0][FeatureSet.Owp.Password]);
            tempModel.Password0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
            tempModel.Password1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
            tempModel.Password2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
            tempModel.Password3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);
            tempModel.Verify0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
            tempModel.Verify1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
            tempModel.Verify2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
            tempModel.Verify3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);
        }

        return true;
    }

    /// <summary>
    /// Leaves tempModel unchanged and succeeds when configuration loading is off.
    /// </summary>
    private bool GetModelDataVersion2(OwpViewModelData tempModel, FeatureData data,
        bool allowLoadingConfiguration)
    {
        if (allowLoadingConfiguration)
        {
            // With no features in the model there is nothing to map, so the load succeeds
            // unchanged.
            if (!tempModel.Features.Any())
                return true;

            if (!data.ItemData.ContainsKey(FeatureSet.Owp.Password))
            {
                this.InvokeErrorMessage(
                    string.Format(
                        FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                        this.FeatureId),
                    null);
                return false;
            }

            var enabledFeaturesItem = data.ItemData[FeatureSet.Owp.EnabledFeatures];
            // Each row's EnabledFeatures string is one selected id. A file saved with none
            // selected gives an empty list.
            var enabledFeatures =
                enabledFeaturesItem.FeatureData.Rows.Cast<DataRow>().Select(row =>
                    row.Field<string>(FeatureSet.Owp.EnabledFeatures)).ToList();
            tempModel.SetEnabledFeatures(enabledFeatures, false);

            string passwordString = (string)data.ItemData[FeatureSet.Owp.Password]
                .FeatureData.Rows[0][FeatureSet.Owp.Password];
            // An empty string is the marker GetPasswordFeatureItemData writes when all four parts
            // were empty, so it clears the fields instead of being deconverted.
            if (passwordString == string.Empty)
            {
                tempModel.Password0.Value = string.Empty;
                tempModel.Password1.Value = string.Empty;
                tempModel.Password2.Value = string.Empty;
                tempModel.Password3.Value = string.Empty;
                tempModel.Verify0.Value = string.Empty;
                tempModel.Verify1.Value = string.Empty;
                tempModel.Verify2.Value = string.Empty;
                tempModel.Verify3.Value = string.Empty;
            }
            else
            {
                var passwordArray = ConversionDllWrapper.DeConvert(passwordString);

                tempModel.Password0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
                tempModel.Password1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
                tempModel.Password2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
                tempModel.Password3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);
                tempModel.Verify0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
                tempModel.Verify1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
                tempModel.Verify2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
                tempModel.Verify3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);
            }
        }

        return true;
    }

    #endregion
}
