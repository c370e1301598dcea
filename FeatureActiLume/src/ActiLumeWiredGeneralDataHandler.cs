/*
 * Moves the ActiLume wired general settings between the view model, a saved file format and the
 * device. GetFeatureData turns the current Model into two single-row DataTables, one for the main
 * values and one for night mode, and SetFeatureData reads those tables back into a validated copy
 * of the model. ReadConfiguration queues one device read per table, and HandleFeatureDataReceived
 * fills TempData from each result by matching the table name. WriteConfiguration sends the current
 * Model values in two write calls built by GetWriteData and GetNightModeWriteData.
 * CalibratedSetpoint travels to and from the device but is not part of the file tables.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using System.Data;
using Utility;

class ActiLumeWiredGeneralDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Typed view of Model. `as` yields null if Model is another type, so every Data access below
    /// depends on the constructor's view model supplying this data class.
    /// </summary>
    private ActiLumeWiredGeneralViewModelData Data => Model as ActiLumeWiredGeneralViewModelData;
    /// <summary>
    /// Typed view of TempModel, which receives the values read from the device in
    /// HandleFeatureDataReceived rather than overwriting Data directly.
    /// </summary>
    private ActiLumeWiredGeneralViewModelData TempData => TempModel as ActiLumeWiredGeneralViewModelData;

    public ActiLumeWiredGeneralDataHandler(ActiLumeWiredGeneralViewModel viewModel) : base(viewModel, FeatureSet.ActiLumeWiredGeneral) { }

    #region Validation

    /// <summary>
    /// Saving is allowed exactly when the model's own validation state says so. No separate checks
    /// are done here.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    #endregion

    #region FeatureDataHandler Overrides

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Created before the validity check, so an invalid model still returns a container
        // carrying the id, extension and version but with no item tables.
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
            return featureData;
        }

        FeatureItemData featureItemData = new FeatureItemData();
        {
            // Rows.Add assigns values by position, so the column order here must match the
            // argument order of the Rows.Add call below. The bool and int column types must also
            // match the Field<T> reads in SetFeatureData.
            featureItemData.FeatureData = new DataTable(FeatureSet.ActiLumeWiredGeneral.Values);
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Configuration, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Mode, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.IrChannel, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Region, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.OccupancySharing, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing, typeof(bool));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing, typeof(bool));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.SendHvacMessages, typeof(bool));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting, typeof(bool));
            featureItemData.FeatureData.Rows.Add(
                Data.Configuration.Value,
                Data.Mode.Value,
                Data.IrChannel.Value,
                Data.Region.Value,
                Data.OccupancySharing.Value,
                Data.LocalDaylightSensing.Value,
                Data.LocalPresenceSensing.Value,
                Data.PresenceSensorSensitivity.Value,
                Data.SendHvacMessages.Value,
                Data.DaliOccupancyReporting.Value);
            // The item key equals the table name. SetFeatureData looks the table up by this same
            // key.
            featureItemData.ItemName = FeatureSet.ActiLumeWiredGeneral.Values;
            featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
        }

        featureItemData = new FeatureItemData();
        {
            // A second table keeps the night mode values separate, matching the separate device
            // read and write for night mode.
            featureItemData.FeatureData = new DataTable(FeatureSet.ActiLumeWiredGeneral.NightModeValues);
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeHoldTime, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeBackgroundLevel, typeof(int));
            featureItemData.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeProlongTime, typeof(int));
            featureItemData.FeatureData.Rows.Add(
                Data.NightModeHoldTime.Value,
                Data.NightModeBackgroundLevel.Value,
                Data.NightModeProlongTime.Value);
            featureItemData.ItemName = FeatureSet.ActiLumeWiredGeneral.NightModeValues;
            featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Only the main table's presence is checked. A file without it returns null after raising
        // the error message, and no model change takes place.
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredGeneral.Values))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        // Values are loaded into a clone, so the live Model stays unchanged and the caller
        // receives the loaded copy.
        ActiLumeWiredGeneralViewModelData modelData = Model.Clone() as ActiLumeWiredGeneralViewModelData;

        FeatureItemData itemData = data.ItemData[FeatureSet.ActiLumeWiredGeneral.Values];
        {
            // Only the first row is read. Field<int> and Field<bool> throw if the column is
            // missing or the cell is DBNull, so a file must contain every column that
            // GetFeatureData writes.
            modelData.Configuration.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Configuration);
            modelData.Mode.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Mode);
            modelData.IrChannel.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.IrChannel);
            modelData.Region.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Region);
            modelData.OccupancySharing.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.OccupancySharing);
            modelData.LocalDaylightSensing.Value = itemData.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing);
            modelData.LocalPresenceSensing.Value = itemData.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing);
            modelData.PresenceSensorSensitivity.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity);
            modelData.SendHvacMessages.Value = itemData.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.SendHvacMessages);
            modelData.DaliOccupancyReporting.Value = itemData.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting);

        }

        // Looked up without a presence check, unlike the main table above.
        itemData = data.ItemData[FeatureSet.ActiLumeWiredGeneral.NightModeValues];
        {
                modelData.NightModeHoldTime.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeHoldTime);
                modelData.NightModeBackgroundLevel.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeBackgroundLevel);
                modelData.NightModeProlongTime.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeProlongTime);
        }

        // Validation runs after all fields are set, so the returned model's IsValid reflects the
        // loaded values as a whole.
        modelData.Validate();

        return modelData;
    }

    public override void ReadConfiguration()
    {
        ActiLumeWiredFeatureScript s = Script as ActiLumeWiredFeatureScript;

        // Each read is tagged with the same table name that HandleFeatureDataReceived compares
        // against, which routes each result to the matching block.
        ExecuteReadWriteFunction(() => s.QueueGeneralRead(ReadNode), FeatureSet.ActiLumeWiredGeneral.Values);
        ExecuteReadWriteFunction(() => s.QueueNightModeRead(ReadNode), FeatureSet.ActiLumeWiredGeneral.NightModeValues);

       
    }

    public override void WriteConfiguration()
    {
        ActiLumeWiredFeatureScript s = Script as ActiLumeWiredFeatureScript;

        // GetWriteData runs inside the lambda, so the values are taken from Data at the moment
        // ExecuteReadWriteFunction invokes it, not when this line is reached.
        ExecuteReadWriteFunction(() => s.WriteGeneralSettings(GetWriteData(), WriteNode), FeatureSet.ActiLumeWiredGeneral.Values);

        ExecuteReadWriteFunction(() => s.WriteNightModeSettings(GetNightModeWriteData(), WriteNode), FeatureSet.ActiLumeWiredGeneral.NightModeValues);
               
    }


    /// <summary>
    /// Script.GetData is called for any name, but only the two known table names change TempData.
    /// Any other name leaves TempData untouched.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable table = Script.GetData(featureName);

        if (featureName == FeatureSet.ActiLumeWiredGeneral.Values)
        {
            TempData.Configuration.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Configuration);
            TempData.Mode.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Mode);
            TempData.IrChannel.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.IrChannel);
            TempData.Region.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Region);
            TempData.OccupancySharing.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.OccupancySharing);
            TempData.LocalDaylightSensing.Value = table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing);
            TempData.LocalPresenceSensing.Value = table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing);
            TempData.PresenceSensorSensitivity.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity);
            // CalibratedSetpoint comes only from the device. The file tables have no column for
            // it, so loading a file keeps the setpoint already held in the cloned model.
            TempData.CalibratedSetpoint.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.CalibratedSetpoint);
            TempData.SendHvacMessages.Value = table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.SendHvacMessages);
            TempData.DaliOccupancyReporting.Value = table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting);

        }

        // A separate if, not an else, but the two names are compared independently, so at most one
        // block runs if the constants differ.
        if (featureName == FeatureSet.ActiLumeWiredGeneral.NightModeValues)
        {
            ReadNightModeData(table, TempData);
        }

    }

    /// <summary>
    /// Copies the main settings from Data into the write object, including CalibratedSetpoint,
    /// which the file format leaves out.
    /// </summary>
    private ActiLumeWiredGeneralData GetWriteData()
    {

        ActiLumeWiredGeneralData wgData = new ActiLumeWiredGeneralData();
        wgData.Configuration = Data.Configuration.Value;
        wgData.Mode = Data.Mode.Value;
        wgData.IrChannel = Data.IrChannel.Value;
        wgData.Region = Data.Region.Value;
        wgData.OccupancySharing = Data.OccupancySharing.Value;
        wgData.LocalDaylightSensing = Data.LocalDaylightSensing.Value;
        wgData.LocalPresenceSensing = Data.LocalPresenceSensing.Value;
        wgData.PresenceSensorSensitivity = Data.PresenceSensorSensitivity.Value;
        wgData.CalibratedSetpoint = Data.CalibratedSetpoint.Value;
        wgData.SendHvacMessages = Data.SendHvacMessages.Value;
        wgData.DaliOccupancyReporting = Data.DaliOccupancyReporting.Value;

        return wgData;
    }
    /// <summary>
    /// The write object uses shorter field names, for example HoldTime for NightModeHoldTime, so
    /// the mapping is done here field by field.
    /// </summary>
    private ActiLumeWiredNightModeData GetNightModeWriteData()
    {
        ActiLumeWiredNightModeData wgNightData = new ActiLumeWiredNightModeData();
        wgNightData.HoldTime = Data.NightModeHoldTime.Value;
        wgNightData.BackgroundLevel = Data.NightModeBackgroundLevel.Value;
        wgNightData.ProlongTime = Data.NightModeProlongTime.Value;

        return wgNightData;
    }

    /// <summary>
    /// Fills the night mode fields of the given model from the first row. HandleFeatureDataReceived
    /// passes TempData, while SetFeatureData performs the same three reads inline.
    /// </summary>
    private void ReadNightModeData(DataTable table, ActiLumeWiredGeneralViewModelData model)
    {
        {
            model.NightModeHoldTime.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeHoldTime);
            model.NightModeBackgroundLevel.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeBackgroundLevel);
            model.NightModeProlongTime.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeProlongTime);
        }
    }


    #endregion

}
