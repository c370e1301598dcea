/*
 * Moves an energy meter's settings and readings between stored feature data, a device script and
 * two view models. LoadViewModel and BuildFeatureData turn the ResetEnabled flag into a one-row
 * DataTable and back, working on Model. ReadConfiguration picks its requests from the runtime type
 * of Script: either one combined values request, or separate reads that grow with the extra types
 * the script matches. Received data goes through HandleFeatureDataReceived into per-item handlers
 * that fill TempModel, after which TempModel.Values is rebuilt. WriteConfiguration sends a reset
 * only when automatic reset is on and the flag is set, then zeroes the local energy and clears the
 * flag.
 */
using System.Data;
using FeatureEnergyMeter;
using Utility;

internal partial class EnergyMeterFeature : FeatureBase
{
    public EnergyMeterFeature(EnergyMeterViewModel viewModel, int scriptVersion) : base(viewModel, FeatureSet.EnergyMeter, scriptVersion)
    {
    }
    /// <summary>
    /// Both properties hide the base members with typed casts, so an InvalidCastException is thrown
    /// if the base model is some other type.
    /// </summary>
    private new EnergyMeterViewModelData Model => (EnergyMeterViewModelData)base.Model;

    /// <summary>
    /// Device readings are written here, while loading, saving and writing use Model.
    /// </summary>
    private new EnergyMeterViewModelData TempModel => (EnergyMeterViewModelData)base.TempModel;

    /// <summary>
    /// Gets a value indicating whether the data is valid.
    /// </summary>
    public bool IsModelValid()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Gets the view model from local data. The view model must be initialized with the given data.
    /// </summary>
    /// <param name="data">The data with that the view model will be initialized.</param>
    /// <param name="allowLoadingEnabled">If enabled properties are allowed to be loaded from the local data.</param>
    /// <param name="allowLoadingConfiguration">If configuration properties are allowed to be loaded from the local data.</param>
    public FeatureGenerics.ViewModel.FeatureViewModel LoadViewModel(FeatureGenerics.DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Without the ResetEnabled item nothing can be loaded, so an error naming FeatureId is
        // raised and callers must handle a null result.
        if (!data.ItemData.ContainsKey(FeatureSet.EnergyMeter.ResetEnabled))
        {
            var errorText = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorText, null);

            return null;
        }

        // The clone keeps Model unchanged; the copy keeps Model's values for anything that is not
        // loaded below.
        var viewModel = (EnergyMeterViewModelData)Model.Clone();

        if (allowLoadingConfiguration)
        {
            // Reads row 0 of the item's table from a column that has the item's name; this throws
            // if the table has no row or the cell is not a boxed bool.
            viewModel.ResetEnabled.Value = (bool)data.ItemData[FeatureSet.EnergyMeter.ResetEnabled].FeatureData.Rows[0][FeatureSet.EnergyMeter.ResetEnabled];
        }

        // Validation runs on the copy, so the caller gets the validity of the loaded value and
        // Model is untouched.
        viewModel.Validate();

        return viewModel;
    }

    /// <summary>
    /// Gets the local data. If allowed all fields of the data that are marked for saving in the view model are inserted into the local data.
    /// If one field of the data is invalid the whole data cannot be saved. An error message will be fired.
    /// </summary>
    /// <param name="allowSaving">If savable fields are allowed to be inserted into the local data.</param>
    public FeatureGenerics.DataHandler.FeatureData BuildFeatureData(bool allowSaving)
    {
        FeatureGenerics.DataHandler.FeatureItemData resetEnabledItemData;

        // Built before the validity check so that even the invalid path returns an object with the
        // feature's identity but no items.
        var featureData = new FeatureGenerics.DataHandler.FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            var errorText = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorText, null);

            // Unlike LoadViewModel, failure gives back an empty ItemData rather than null.
            return featureData;
        }

        if (allowSaving)
        {
            // Table name, column name and item key are all ResetEnabled, which is the name
            // LoadViewModel looks up; for example, true saved here comes back from row 0 of that
            // column as true.
            var data = new DataTable(FeatureSet.EnergyMeter.ResetEnabled);

            data.Columns.Add(FeatureSet.EnergyMeter.ResetEnabled, typeof(bool));
            data.Rows.Add(Model.ResetEnabled.Value);

            resetEnabledItemData = new FeatureGenerics.DataHandler.FeatureItemData { ItemName = FeatureSet.EnergyMeter.ResetEnabled, FeatureData = data };

            // Dictionary Add throws on a duplicate key, but featureData is new, so this single
            // item cannot collide.
            featureData.ItemData.Add(resetEnabledItemData.ItemName, resetEnabledItemData);
        }

        return featureData;
    }

    /// <summary>
    /// Reads the configuration.
    /// </summary>
    public override void ReadConfiguration()
    {
        // Any EnergyValuesScript returns here, so one that is not also IEnergyScriptV5 requests
        // nothing at all.
        if (Script is EnergyValuesScript valuesScript)
        {
            if (valuesScript is IEnergyScriptV5 energyScriptV5)
            {
                ExecuteReadWriteFunction(() => energyScriptV5.RequestValues(ReadNode), FeatureSet.EnergyMeter.Values);
            }
            return;
        }

        // This cast throws if Script is neither an EnergyValuesScript nor an EnergyMeterScript.
        var script = (EnergyMeterScript)Script;

        ExecuteReadWriteFunction(() => script.RequestEnergyConsumed(ReadNode), FeatureSet.EnergyMeter.EnergyConsumed);
        ExecuteReadWriteFunction(() => script.RequestEnergyConsumedTotal(ReadNode), FeatureSet.EnergyMeter.EnergyConsumedTotal);
        // Power and unit reads are added only when the script also matches these types; each
        // result arrives later under the feature name passed here.
        if (script is PowerConsumptionStore energyScriptV2)
        {
            ExecuteReadWriteFunction(() => energyScriptV2.ReadPowerConsumption(ReadNode), FeatureSet.EnergyMeter.ActualPowerConsumption);
        }
        if (script is EnergyConsumptionStore energyScriptV4)
        {
            ExecuteReadWriteFunction(() => energyScriptV4.ReadUnitOfEnergyConsumed(ReadNode), FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
            ExecuteReadWriteFunction(() => energyScriptV4.ReadUnitOfEnergyConsumedTotal(ReadNode), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
        }
    }

    /// <summary>
    /// Writes the configuration.
    /// </summary>
    public override void WriteConfiguration()
    {
        // Both conditions must hold; with automatic reset off, a set ResetEnabled flag sends
        // nothing.
        if (Model.AutoResetEnergy)
        {
            if (Model.ResetEnabled.Value)
            {
                ExecuteReadWriteFunction(() => ((EnergyMeterScript)Script).RefreshEnergyConsumed(WriteNode), FeatureSet.EnergyMeter.EnergyConsumed);
                // The local energy is zeroed at once instead of waiting for a new reading, and
                // clearing the flag stops the next write from resetting again.
                Model.Energy.Value = 0;
                Model.ResetEnabled.Value = false;
            }
        }
    }

    /// <summary>
    /// Handles the event when feature data has been received.
    /// </summary>
    /// <param name="featureName">Feature data with the given feature was received.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Fetched for the single-value handlers; HandleEnergyMeterValuesData fetches the same name
        // again itself.
        var data = Script.GetData(featureName);

        // Each handler checks the script type and the feature name itself, so both are called for
        // every feature without dispatching here.
        HandleSingleFeatureData(featureName, data);
        HandleEnergyMeterValuesData(featureName);

        // Values is rebuilt from TempModel after every received item, using the factory for this
        // ScriptVersion.
        TempModel.Values = ScriptFactory.GetFeatureValues(ScriptVersion).DeepClone(TempModel);
    }

    private void HandleEnergyMeterValuesData(string featureName)
    {
        if (!(Script is EnergyValuesScript)) return;
        if (featureName != FeatureSet.EnergyMeter.Values) return;

        // One Values table carries all twelve readings as columns of row 0. A missing column makes
        // the DataRow indexer throw partway, leaving the fields handled before it already updated.
        var data = Script.GetData(featureName);

        HandleActiveEnergyData(data);
        HandleActiveEnergyResettableData(data);
        HandleUnitForPowerData(data);
        HandleActivePowerData(data);
        HandleUnitForEnergyData(data);
        HandleUnitForEnergyResettableData(data);
        HandleApparentEnergyData(data);
        HandleApparentEnergyResettableData(data);
        HandleApparentPowerData(data);
        HandleActiveEnergyLoadsideData(data);
        HandleActiveEnergyLoadsideResettableData(data);
        HandleActivePowerLoadsideData(data);
    }

    /// <summary>
    /// Every handler gets the same name and ignores names other than its own, so only the matching
    /// one reads featureData.
    /// </summary>
    private void HandleSingleFeatureData(string featureName, DataTable featureData)
    {
        if (!(Script is EnergyMeterScript)) return;

        HandleEnergyConsumedTotalData(featureName, featureData);
        HandleEnergyConsumedData(featureName, featureData);
        HandleActualPowerConsumptionData(featureName, featureData);
        HandleUnitOfEnergyConsumedTotalData(featureName, featureData);
        HandleUnitOfEnergyConsumedData(featureName, featureData);
    }

    private void HandleEnergyConsumedTotalData(string featureName, DataTable data)
    {
        if (featureName == FeatureSet.EnergyMeter.EnergyConsumedTotal)
        {
            // Unboxing needs the cell to hold exactly a ulong; a boxed int or long throws
            // InvalidCastException.
            var energyTotal = (ulong)data.Rows[0][FeatureSet.EnergyMeter.EnergyConsumedTotal];

            TempModel.EnergyTotal.Value = energyTotal;
            // Receiving a total or energy reading clears ResetEnabled in TempModel.
            TempModel.ResetEnabled.Value = false;
        }
    }

    private void HandleEnergyConsumedData(string featureName, DataTable data)
    {
        if (featureName == FeatureSet.EnergyMeter.EnergyConsumed)
        {
            var energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.EnergyConsumed];

            TempModel.Energy.Value = energy;
            TempModel.ResetEnabled.Value = false;
        }
    }

    private void HandleActualPowerConsumptionData(string featureName, DataTable data)
    {
        if (featureName != FeatureSet.EnergyMeter.ActualPowerConsumption) return;

        // Power readings do not touch ResetEnabled, unlike the energy handlers above.
        var actualPower = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActualPowerConsumption];

        TempModel.ActualPowerConsumption.Value = actualPower;
    }

    private void HandleUnitOfEnergyConsumedData(string featureName, DataTable data)
    {
        if (featureName != FeatureSet.EnergyMeter.UnitOfEnergyConsumed) return;

        // The raw sbyte code goes to the model setter unchanged; what it means is left to that
        // setter.
        var unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitOfEnergyConsumed];

        TempModel.SetEnergyConsumedUnit(unit);
    }

    private void HandleUnitOfEnergyConsumedTotalData(string featureName, DataTable data)
    {
        if (featureName != FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal) return;

        // Same unboxing rule as the readings: the cell must be a boxed sbyte.
        var unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal];

        TempModel.SetEnergyConsumedTotalUnit(unit);
    }

    private void HandleActiveEnergyData(DataTable data)
    {
        // No name check is made here, because the caller has already confirmed the Values feature.
        var energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergy];
        TempModel.ActiveEnergyConsumption.Value = energy;
        TempModel.ResetEnabled.Value = false;
    }

    private void HandleActiveEnergyResettableData(DataTable data)
    {
        var energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergyResettable];
        // The resettable counters leave ResetEnabled as it is, while the matching non-resettable
        // readings clear it.
        TempModel.ActiveEnergyResettableConsumption.Value = energy;
    }

    private void HandleUnitForPowerData(DataTable data)
    {
        var unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitForPower];
        TempModel.SetUnitForPower(unit);
    }

    private void HandleActivePowerData(DataTable data)
    {
        // Active power, unlike actual power in the single-value path, does clear ResetEnabled.
        var power = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActivePower];
        TempModel.ActivePowerConsumption.Value = power;
        TempModel.ResetEnabled.Value = false;
    }

    private void HandleUnitForEnergyData(DataTable data)
    {
        var unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitForEnergy];
        TempModel.SetUnitForEnergy(unit);
    }

    private void HandleUnitForEnergyResettableData(DataTable data)
    {
        var unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitForEnergyResettable];
        TempModel.SetUnitForEnergyResettable(unit);
    }

    private void HandleApparentEnergyData(DataTable data)
    {
        // Apparent energy follows the same pattern: store the ulong cell, then clear the flag.
        var energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ApparentEnergy];
        TempModel.ApparentEnergyConsumption.Value = energy;
        TempModel.ResetEnabled.Value = false;
    }

    private void HandleApparentEnergyResettableData(DataTable data)
    {
        var energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ApparentEnergyResettable];
        TempModel.ApparentEnergyResettableConsumption.Value = energy;
    }

    private void HandleApparentPowerData(DataTable data)
    {
        var power = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ApparentPower];
        TempModel.ApparentPowerConsumption.Value = power;
        TempModel.ResetEnabled.Value = false;
    }

    private void HandleActiveEnergyLoadsideData(DataTable data)
    {
        // Loadside readings use their own columns of the same row 0 and the same flag rule.
        var energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergyLoadside];
        TempModel.ActiveEnergyLoadsideConsumption.Value = energy;
        TempModel.ResetEnabled.Value = false;
    }

    private void HandleActiveEnergyLoadsideResettableData(DataTable data)
    {
        var energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergyLoadsideResettable];
        TempModel.ActiveEnergyLoadsideResettableConsumption.Value = energy;
    }

    private void HandleActivePowerLoadsideData(DataTable data)
    {
        // Last of the twelve reads in the order HandleEnergyMeterValuesData calls them, so an
        // exception earlier in that order skips this one.
        var power = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActivePowerLoadside];
        TempModel.ActivePowerLoadsideConsumption.Value = power;
        TempModel.ResetEnabled.Value = false;
    }
}
