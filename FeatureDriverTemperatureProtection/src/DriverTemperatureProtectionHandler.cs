/*
 * Moves the driver temperature protection settings between a saved feature file, the device and
 * the view model. SetFeatureData checks that the file's items match the model's optional parts,
 * copies the values into the object returned by the model's Clone, and returns that object.
 * GetFeatureData writes the current model as one single-row table per setting. Device reads and
 * writes are queued on the script through ExecuteReadWriteFunction, tagged Enabled, Values or
 * TemperatureValues. HandleFeatureDataReceived copies the Values and TemperatureValues sets from
 * the script into the temporary model.
 */
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using FeatureDriverTemperatureProtection;
using FeatureGenerics.DataHandler;
using Utility;

/// <summary>
/// Acts as both the file handler (the IFileDataHandler members) and the device handler (the
/// FeatureViewModel overrides) for one feature, built with FeatureSet.DriverTemperatureProtection
/// as its feature set.
/// </summary>
internal class DriverTemperatureProtectionHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DriverTemperatureProtectionHandler(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.DriverTemperatureProtection)
    {
    }

    /// <summary>
    /// Model cast to this feature's type; the cast throws InvalidCastException if the base holds a
    /// model of another type.
    /// </summary>
    private DriverTemperatureProtectionViewModelData ThisViewModel
    {
        get { return (DriverTemperatureProtectionViewModelData)this.Model; }
    }

    /// <summary>
    /// TempModel seen as this feature's type; device reads handled in HandleFeatureDataReceived
    /// write into this object, not into Model.
    /// </summary>
    private DriverTemperatureProtectionViewModelData TemporaryModel
    {
        get
        {
            return (DriverTemperatureProtectionViewModelData)this.TempModel;
        }
    }

    /// <summary>
    /// Checks only the model's IsValid flag; GetFeatureData applies the same flag before it writes
    /// any item.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    #region IFileDataHandler

    /// <summary>
    /// Returns a model filled from the file, or null when the file layout does not fit this model.
    /// All writes go to the object returned by Clone, not to Model. The two flags choose whether
    /// the enabled state and the configuration values are copied; the layout checks run in either
    /// case.
    /// </summary>
    public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Rejects the file up front unless both mandatory items, StartDim and DimLevel, are
        // present.
        if (!ValidateFileData(data))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return null;
        }

        // Get data storage
        var clone = (DriverTemperatureProtectionViewModelData)this.ThisViewModel.Clone();
        var tempModel = clone;

        // Reused for each item lookup below.
        FeatureItemData itemData;
        // Each optional item must be present exactly when the model reports the matching part
        // (HasEnabled, HasShutdown, HasStopDim), so a file holding a different set of optional
        // items fails here.
        if (!this.ValidateFileDataEnabled(data, tempModel))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return null;
        }
        else if (!this.ValidateFileDataShutDown(data, tempModel))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return null;
        }
        else if (!this.ValidateFileDataStopDim(data, tempModel))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return null;
        }
        else
        {
            // Import enabled
            if (allowLoadingEnabled)
            {
                if (tempModel.HasEnabled)
                {
                    itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.Enabled];
                    // The unboxing cast needs the stored cell to be a bool, as GetFeatureData
                    // writes it; a cell of any other type throws InvalidCastException.
                    tempModel.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.Enabled];
                }
            }

            // Import configuration
            if (allowLoadingConfiguration)
            {
                // Events stay suspended while the values are set one by one and resume after
                // DimLevel, so listeners do not react to a partly loaded set.
                tempModel.SuspendEvents();

                // StartDim
                itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.StartDim];
                // Cells are unboxed to byte, matching the byte columns GetFeatureData creates; a
                // boxed int or other number type throws even when its value would fit in a byte.
                tempModel.StartDim.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.StartDim];

                // StopDim
                if (tempModel.HasStopDim)
                {
                    itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.StopDim];
                    tempModel.StopDim.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.StopDim];
                }

                // Shutdown
                if (tempModel.HasShutdown)
                {
                    itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.ShutDown];
                    tempModel.ShutDown.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.ShutDown];
                }

                // DimLevel
                itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.DimLevel];
                tempModel.DimLevel.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.DimLevel];
                tempModel.ResumeEvents();
            }

            // Update error vector
            tempModel.Validate();

            // Validate runs after the import, so the returned model carries an error state for the
            // loaded values, even when neither flag allowed any loading.
            return tempModel;
        }
    }

    /// <summary>
    /// Builds the file form of the model: one item per setting, each a DataTable named after the
    /// setting with one column of the same name and one row. That is the shape SetFeatureData reads
    /// back through Rows[0][name]. With allowSaving false, or with an invalid model, the result
    /// holds only the id, extension and version, with no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // An invalid model is reported and returned without items rather than with its values.
        if (!this.ThisViewModel.IsValid)
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
            return data;
        }

        // Save configuration
        if (allowSaving)
        {
            // Save enabled
            if (this.Model.HasEnabled)
            {
                // Save activation
                var dtActivate = new DataTable(FeatureSet.DriverTemperatureProtection.Enabled);
                // The bool column here and the byte columns below fix the types that
                // SetFeatureData unboxes to when loading.
                dtActivate.Columns.Add(FeatureSet.DriverTemperatureProtection.Enabled, typeof(bool));
                dtActivate.Rows.Add(this.ThisViewModel.FeatureEnabled);
                var itData = new FeatureItemData()
                {
                    ItemName = FeatureSet.DriverTemperatureProtection.Enabled,
                    FeatureData = dtActivate
                };
                // Each key is added once into a FeatureData created at the start of this call, so
                // no key is added twice.
                data.ItemData.Add(itData.ItemName, itData);
            }

            // StartDim
            var dtStartDim = new DataTable(FeatureSet.DriverTemperatureProtection.StartDim);
            dtStartDim.Columns.Add(FeatureSet.DriverTemperatureProtection.StartDim, typeof(byte));
            dtStartDim.Rows.Add(this.ThisViewModel.StartDim.Value);
            var itemData = new FeatureItemData() { ItemName = FeatureSet.DriverTemperatureProtection.StartDim, FeatureData = dtStartDim };
            data.ItemData.Add(itemData.ItemName, itemData);

            // StopDim
            if (this.ThisViewModel.HasStopDim)
            {
                // StopDim and ShutDown are written only for models that have them, which keeps the
                // file in line with the presence checks in ValidateFileDataStopDim and
                // ValidateFileDataShutDown.
                var dtStopDim = new DataTable(FeatureSet.DriverTemperatureProtection.StopDim);
                dtStopDim.Columns.Add(FeatureSet.DriverTemperatureProtection.StopDim, typeof(byte));
                dtStopDim.Rows.Add(this.ThisViewModel.StopDim.Value);
                var dim = new FeatureItemData() { ItemName = FeatureSet.DriverTemperatureProtection.StopDim, FeatureData = dtStopDim };
                data.ItemData.Add(dim.ItemName, dim);
            }

            // ShutDown
            if (this.ThisViewModel.HasShutdown)
            {
                var dtShutDown = new DataTable(FeatureSet.DriverTemperatureProtection.ShutDown);
                dtShutDown.Columns.Add(FeatureSet.DriverTemperatureProtection.ShutDown, typeof(byte));
                dtShutDown.Rows.Add(this.ThisViewModel.ShutDown.Value);
                var shutDown = new FeatureItemData() { ItemName = FeatureSet.DriverTemperatureProtection.ShutDown, FeatureData = dtShutDown };
                data.ItemData.Add(shutDown.ItemName, shutDown);
            }

            // DimLevel
            var dtDimLevel = new DataTable(FeatureSet.DriverTemperatureProtection.DimLevel);
            dtDimLevel.Columns.Add(FeatureSet.DriverTemperatureProtection.DimLevel, typeof(byte));
            dtDimLevel.Rows.Add(this.ThisViewModel.DimLevel.Value);
            var cloudSave = new FeatureItemData() { ItemName = FeatureSet.DriverTemperatureProtection.DimLevel, FeatureData = dtDimLevel };
            data.ItemData.Add(cloudSave.ItemName, cloudSave);
        }

        return data;
    }

    #endregion IFileDataHandler

    #region FeatureViewModel

    /// <summary>
    /// Handles Data Received events.
    /// </summary>
    /// <param name="featureName">Feature that raised event.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Values
        if (featureName == FeatureSet.DriverTemperatureProtection.Values)
        {
            // Enabled is read only for models that have it. StartDim, StopDim, ShutDown and
            // DimLevel are read from the script without checking HasStopDim or HasShutdown, so the
            // script must supply a table with at least one row for each of them.
            if (this.TemporaryModel.HasEnabled)
            {
                // Get parameter
                var dt = this.Script.GetData(FeatureSet.DriverTemperatureProtection.Enabled);
                // Field<bool> throws InvalidCastException on a null cell or a cell of another
                // type, and Rows[0] throws if the table is empty.
                this.TemporaryModel.FeatureEnabled = dt.Rows[0].Field<bool>(FeatureSet.DriverTemperatureProtection.Enabled);
            }

            // StartDimm
            DataTable dataTable = this.Script.GetData(FeatureSet.DriverTemperatureProtection.StartDim);
            this.TemporaryModel.StartDim.Value = dataTable.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.StartDim);

            // StopDim
            dataTable = this.Script.GetData(FeatureSet.DriverTemperatureProtection.StopDim);
            this.TemporaryModel.StopDim.Value = dataTable.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.StopDim);

            // Shutdown
            dataTable = this.Script.GetData(FeatureSet.DriverTemperatureProtection.ShutDown);
            this.TemporaryModel.ShutDown.Value = dataTable.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.ShutDown);

            // Dim level
            dataTable = this.Script.GetData(FeatureSet.DriverTemperatureProtection.DimLevel);
            this.TemporaryModel.DimLevel.Value = dataTable.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.DimLevel);
        }

        // Temperature values
        if (featureName == FeatureSet.DriverTemperatureProtection.TemperatureValues)
        {
            // Temperature limits from the TemperatureValues set go into the TMax values of the
            // temporary model; they are not part of the file data.
            DataTable table = this.Script.GetData(FeatureSet.DriverTemperatureProtection.TMaxStart);
            this.TemporaryModel.TMaxStartValue = table.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.TMaxStart);
            table = this.Script.GetData(FeatureSet.DriverTemperatureProtection.TMaxStop);
            this.TemporaryModel.TMaxStopValue = table.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.TMaxStop);
            table = this.Script.GetData(FeatureSet.DriverTemperatureProtection.TMaxShutdown);
            this.TemporaryModel.TMaxShutdownValue = table.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.TMaxShutdown);
        }
    }

    /// <summary>
    /// Read enabled state from device.
    /// </summary>
    public override void ReadEnabled()
    {
        // Models without the enabled part skip the read completely.
        if (this.Model.HasEnabled)
        {
            // A direct cast, so a script of another type throws InvalidCastException before
            // anything is queued.
            var driverTemperatureProtectionScript = (TemperatureProtectionPrimary)this.Script;
            // The Enabled tag names this operation for ExecuteReadWriteFunction, which wraps the
            // queueing of the read against ReadNode.
            this.ExecuteReadWriteFunction(() =>
            {
                // Read data from Device
                driverTemperatureProtectionScript.QueueEnabledRead(this.ReadNode);
            }, FeatureSet.DriverTemperatureProtection.Enabled);
        }
    }

    /// <summary>
    /// Write enabled state to device.
    /// </summary>
    public override void WriteEnabled()
    {
        if (this.Model.HasEnabled)
        {
            var driverTemperatureProtectionScript = (TemperatureProtectionPrimary)this.Script;
            // Sends the enabled state held in Model, not in TemporaryModel.
            this.ExecuteReadWriteFunction(() =>
            {
                //  Write data to Device
                driverTemperatureProtectionScript.QueueEnabledApply(this.Model.FeatureEnabled, this.WriteNode);
            }, FeatureSet.DriverTemperatureProtection.Enabled);
        }
    }

    /// <summary>
    /// Read configuration from device.
    /// </summary>
    public override void ReadConfiguration()
    {
        // The as-cast leaves script null for a script that is not a TemperatureProtectionPrimary,
        // so this branch is skipped instead of throwing. The Values tag is the same constant that
        // HandleFeatureDataReceived checks before copying the four settings.
        DriverTemperatureProtectionScript script = this.Script as TemperatureProtectionPrimary;
        if (script != null)
        {
            this.ExecuteReadWriteFunction(() =>
            {
                // Read data from Device
                script.RefreshValues(this.ReadNode);
            }, FeatureSet.DriverTemperatureProtection.Values);
        }

        // This check runs independently of the block above. A secondary script queues a
        // temperature table reset under the TemperatureValues tag, which is the same constant as
        // the branch that fills the TMax values.
        if (this.Script is TemperatureProtectionSecondary)
        {
            script = (TemperatureProtectionSecondary)this.Script;
            this.ExecuteReadWriteFunction(() =>
            {
                // Read data from Device
                script.ResetTemperatureTables(this.ReadNode);
            }, FeatureSet.DriverTemperatureProtection.TemperatureValues);
        }
    }

    /// <summary>
    /// Write configuration to device.
    /// </summary>
    public override void WriteConfiguration()
    {
        // Configuration data
        var valuesCollection = new Dictionary<string, byte>()
        {
            { FeatureSet.DriverTemperatureProtection.StartDim, this.ThisViewModel.StartDim.Value },
            { FeatureSet.DriverTemperatureProtection.StopDim, this.ThisViewModel.StopDim.Value },
            { FeatureSet.DriverTemperatureProtection.ShutDown, this.ThisViewModel.ShutDown.Value },
            { FeatureSet.DriverTemperatureProtection.DimLevel, this.ThisViewModel.DimLevel.Value }
        };

        // All four values, StopDim and ShutDown included whatever HasStopDim and HasShutdown say,
        // go to the device in one value map under the Values tag. The direct cast throws for a
        // script that is not a TemperatureProtectionPrimary.
        var script = (TemperatureProtectionPrimary)this.Script;
        this.ExecuteReadWriteFunction(() =>
        {
            // Write data to Device
            script.QueueValueMapApply(valuesCollection, this.WriteNode);
        }, FeatureSet.DriverTemperatureProtection.Values);
    }

    #endregion FeatureViewModel

    #region private

    /// <summary>
    /// Verify structure of file data.
    /// </summary>
    /// <param name="data">Data to verify.</param>
    /// <returns>True if data is compatible, otherwise false.</returns>
    private static bool ValidateFileData(FeatureData data)
    {
        // Only the two items present in every file written by GetFeatureData are required here;
        // the optional items are checked by the three helpers below against the model's Has flags.
        return
            data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.StartDim) &&
            data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.DimLevel);
    }

    /// <summary>
    /// Verify structure of file data. Specific to enabled functionality. 
    /// </summary>
    /// <param name="data">Data to verify.</param>
    /// <param name="tempModel">Stores a duplicate model.</param>
    /// <returns>True if data is compatible, otherwise false.</returns>
    private bool ValidateFileDataEnabled(FeatureData data, DriverTemperatureProtectionViewModelData tempModel)
    {
        // Fails when the model has the enabled part but the file lacks the item, and also when the
        // file carries the item for a model without that part. For example, HasEnabled false with
        // an Enabled item present is rejected.
        if ((tempModel.HasEnabled && !data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.Enabled)) ||
            (!tempModel.HasEnabled && data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.Enabled)))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Verify structure of file data. Specific to shutdown functionality.. 
    /// </summary>
    /// <param name="data">Data to verify.</param>
    /// <param name="tempModel">Stores a duplicate model.</param>
    /// <returns>True if data is compatible, otherwise false.</returns>
    private bool ValidateFileDataShutDown(FeatureData data, DriverTemperatureProtectionViewModelData tempModel)
    {
        // The same two-way rule for the ShutDown item against HasShutdown.
        if ((tempModel.HasShutdown && !data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.ShutDown)) ||
            (!tempModel.HasShutdown && data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.ShutDown)))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Verify structure of file data. Specific to StopDim functionality. 
    /// </summary>
    /// <param name="data">Data to verify.</param>
    /// <param name="tempModel">Stores a duplicate model.</param>
    /// <returns>True if data is compatible, otherwise false.</returns>
    private bool ValidateFileDataStopDim(FeatureData data, DriverTemperatureProtectionViewModelData tempModel)
    {
        // The same two-way rule for the StopDim item against HasStopDim.
        if ((tempModel.HasStopDim && !data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.StopDim)) ||
            (!tempModel.HasStopDim && data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.StopDim)))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return false;
        }

        return true;
    }

    #endregion private
}
