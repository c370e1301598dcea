using FeatureAmpDim;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
///     Feature handler for the AmpDim feature
/// </summary>
internal class AmpDimDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region constructors and destructor

    /// <summary>
    ///     Standard c'tor
    /// </summary>
    /// <param name="model">The view model of the feature</param>
    public AmpDimDataHandler(AmpDimViewModel model)
        : base(model, FeatureSet.AmpDim)
    {
    }

    #endregion

    #region private properties

    /// <summary>
    ///     The actual model of the feature
    /// </summary>
    private AmpDimViewModelData ActualModel
    {
        // Model must be an AmpDimViewModelData, or this cast throws InvalidCastException.
        get { return (AmpDimViewModelData) Model; }
    }

    /// <summary>
    ///     The temporary model of the feature handler
    /// </summary>
    private AmpDimViewModelData TempModel
    {
        get { return (AmpDimViewModelData) base.TempModel; }
    }

    #endregion

    #region public methods

    /// <summary>
    ///     Checks if the feature data is valid for saving in configuration file.
    ///     Should return true if no validation is needed.
    /// </summary>
    /// <returns>True if valid, false if not</returns>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    ///     Returns all current data from feature
    /// </summary>
    /// <param name="allowSaving">
    ///     If true, feature data will be returned as it is in store mode
    /// </param>
    /// <returns>
    ///     Feature data
    /// </returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!ActualModel.IsValid)
        {
            string errorMessage =
                string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                    FeatureId);
            InvokeErrorMessage(errorMessage, null);
            // An invalid model yields a FeatureData with only id, extension and version and no
            // items, so nothing invalid reaches the file.
            return featureData;
        }

        // Without allowSaving the result also carries no items.
        if (allowSaving)
        {
            if (Model.HasEnabled)
            {
                DataTable dt = new DataTable(FeatureSet.AmpDim.Enabled);
                dt.Columns.Add(FeatureSet.AmpDim.Enabled, typeof (bool));
                dt.Rows.Add(Model.FeatureEnabled);

                FeatureItemData itemData = new FeatureItemData {ItemName = FeatureSet.AmpDim.Enabled, FeatureData = dt};
                featureData.ItemData.Add(itemData.ItemName, itemData);
            }

            DataTable dt2 = new DataTable(FeatureSet.AmpDim.Values);
            dt2.Columns.Add(FeatureSet.AmpDim.StopVoltage, typeof(int));
            dt2.Columns.Add(FeatureSet.AmpDim.StopLevel, typeof(int)); 
            dt2.Columns.Add(FeatureSet.AmpDim.StartLevel, typeof(int));
            dt2.Columns.Add(FeatureSet.AmpDim.StartVoltage, typeof(int));

            // DataRow values are matched to columns by position, so this argument order must
            // follow the column order above: stop voltage, stop level, start level, start voltage.
            dt2.Rows.Add(ActualModel.Values.StopVoltage.Value, ActualModel.Values.StopLevel.Value, ActualModel.Values.StartLevel.Value, ActualModel.Values.StartVoltage.Value);

            FeatureItemData itemData2 = new FeatureItemData { ItemName = FeatureSet.AmpDim.Values, FeatureData = dt2 };
            featureData.ItemData.Add(itemData2.ItemName, itemData2);
        }

        return featureData;
    }

    /// <summary>
    ///     Sets all feature data in the feature
    /// </summary>
    /// <param name="data">New feature data</param>
    /// <param name="allowLoadingEnabled">True if a changed enabled value is allowed</param>
    /// <param name="allowLoadingConfiguration">True if a changed feature data is allowed</param>
    /// <returns>
    ///     New feature model
    /// </returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The Values item is required even when allowLoadingConfiguration is false; without it
        // null is returned and no model is built.
        if (!data.ItemData.ContainsKey(FeatureSet.AmpDim.Values))
        {
            string errorMessage =
                string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return null;
        }

        // Changes go to a clone, so the current model stays untouched until the caller takes the
        // returned model.
        AmpDimViewModelData newModel = (AmpDimViewModelData) Model.Clone();

        if (allowLoadingEnabled)
        {
            if (Model.HasEnabled)
            {
                if (data.ItemData.ContainsKey(FeatureSet.AmpDim.Enabled))
                {
                    FeatureItemData itemData = data.ItemData[FeatureSet.AmpDim.Enabled];

                    // Only a single-row table is read; any other row count leaves the flag as
                    // cloned.
                    if (itemData.FeatureData.Rows.Count == 1)
                    {
                        newModel.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.AmpDim.Enabled];
                    }
                }   
            }
        }

        if (allowLoadingConfiguration)
        {
            FeatureItemData itemData2 = data.ItemData[FeatureSet.AmpDim.Values];

            // With any row count other than one, all four values keep their cloned state.
            if (itemData2.FeatureData.Rows.Count == 1)
            {
                // Unboxing with (int) needs the stored cell to be an int; any other type throws
                // InvalidCastException.
                int stopLevel = (int)itemData2.FeatureData.Rows[0][FeatureSet.AmpDim.StopLevel];
                int stopVoltage = (int)itemData2.FeatureData.Rows[0][FeatureSet.AmpDim.StopVoltage];
                int startLevel = (int)itemData2.FeatureData.Rows[0][FeatureSet.AmpDim.StartLevel];
                int startVoltage = (int)itemData2.FeatureData.Rows[0][FeatureSet.AmpDim.StartVoltage];       

                newModel.Values.StopVoltage.Value = stopVoltage;
                newModel.Values.StopLevel.Value = stopLevel;
                newModel.Values.StartVoltage.Value = startVoltage;
                newModel.Values.StartLevel.Value = startLevel;
            }
        }

        // The model is validated here but returned whatever the outcome.
        newModel.Validate();

        return newModel;
    }

    #endregion

    #region protected/private methodes

    /// <summary>
    ///     Calls the script function to read the "Enabled" flag.
    /// </summary>
    public override void ReadEnabled()
    {
        // Devices without an Enabled flag are not queried.
        if (Model.HasEnabled)
        {
            MemoryBankDevice ampdimScript = (MemoryBankDevice)Script;

            ExecuteReadWriteFunction(() => ampdimScript.RequestEnabledRead(ReadNode), FeatureSet.AmpDim.Enabled);
        }
    }

    /// <summary>
    ///     Calls the script function to read the complete feature configuration.
    /// </summary>
    public override void ReadConfiguration()
    {
        MemoryBankDevice ampdimScript = (MemoryBankDevice)Script;
       
        ExecuteReadWriteFunction(() => ampdimScript.ProcessNode(ReadNode), FeatureSet.AmpDim.Values);
    }

    /// <summary>
    ///     Calls the script function to write the "Enabled" flag.
    /// </summary>
    public override void WriteEnabled()
    {
        if (Model.HasEnabled)
        {
            // The flag is copied before the lambda, so the write sends the value from the time of
            // the call even if the model changes later.
            bool enabled = Model.FeatureEnabled;
            MemoryBankDevice ampdimScript = (MemoryBankDevice)Script;

            ExecuteReadWriteFunction(() => ampdimScript.SetEnabled(enabled, WriteNode), FeatureSet.AmpDim.Enabled);
        }
    }

    /// <summary>
    ///     Calls the script function to write the complete feature configuration.
    /// </summary>
    public override void WriteConfiguration()
    {
        // Values are copied into locals for the same reason: the delegate must send the state as
        // it was when the write was requested.
        int startVoltage = ActualModel.Values.StartVoltage.Value;
        int stopvoltage = ActualModel.Values.StopVoltage.Value;      
        int startLevel = ActualModel.Values.StartLevel.Value;
        int stopLevel = ActualModel.Values.StopLevel.Value;
        MemoryBankDevice ampdimScript = (MemoryBankDevice)Script;

        // The script takes both voltages first, then both levels, unlike the file column order.
        ExecuteReadWriteFunction(() => ampdimScript.ProcessNodeWithLevels(startVoltage, stopvoltage, startLevel, stopLevel, WriteNode), FeatureSet.AmpDim.Values);
    }

    #endregion

    #region handle data received

    /// <summary>
    ///     This method is called every time a device has sent a new data as reaction on
    ///     a read or write access.
    /// </summary>
    /// <param name="featureName">The name of the feature that has received a data</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Device replies update TempModel, not the actual model.
        DataTable dataTable = Script.GetData(featureName);

        // Map dotnet script value to view model of the feature
        if (featureName == FeatureSet.AmpDim.Enabled)
        {
            // Expects at least one row; an empty table throws here.
            TempModel.FeatureEnabled = (bool)dataTable.Rows[0][FeatureSet.AmpDim.Enabled];
            return;
        }

        // Feature names other than Enabled and Values are ignored.
        if (featureName == FeatureSet.AmpDim.Values)
        {
            int stopLevel = (int)dataTable.Rows[0][FeatureSet.AmpDim.StopLevel];
            int startVoltage = (int)dataTable.Rows[0][FeatureSet.AmpDim.StartVoltage];
            int startLevel = (int)dataTable.Rows[0][FeatureSet.AmpDim.StartLevel];
            int stopVoltage = (int)dataTable.Rows[0][FeatureSet.AmpDim.StopVoltage];

            TempModel.Values.StartVoltage.Value = startVoltage;
            TempModel.Values.StopVoltage.Value = stopVoltage;
            TempModel.Values.StopLevel.Value = stopLevel;
            TempModel.Values.StartLevel.Value = startLevel;
        }
    }
    #endregion
}
