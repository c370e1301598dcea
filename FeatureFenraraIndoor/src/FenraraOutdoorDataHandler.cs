/*
 * Converts the outdoor feature's view model to and from a FeatureData made of three one-row
 * DataTables, keyed by the Enabled, Values and SelectedResistance item names, and schedules device
 * reads and writes through the feature script. GetFeatureData builds the tables from Model, and
 * SetFeatureData reads them back into a clone of Model. The Read and Write methods queue script
 * calls, each tagged with one of the three item names. When data arrives,
 * HandleFeatureDataReceived uses that name to copy the script's table into TempViewModel. Model,
 * TempModel, Script and the read and write nodes all come from FeatureDataHandlerBase.
 */
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.Outdoor;
using Utility;

/// <summary>
/// Data Handler for the outdoor feature.
/// </summary>
internal class FenraraOutdoorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FenraraOutdoorDataHandler" /> class.
    /// </summary>
    /// <param name="model">The data Data for feature.</param>
    public FenraraOutdoorDataHandler(FENRARAOutdoorViewModel model) : base(model, FeatureSet.FenraraOutdoor)
    {
    }

    /// <summary>
    /// Gets the view Data from FeatureViewModel as FENRARAOutdoorViewData data type.
    /// </summary>
    private new FENRARAOutdoorViewModelData ViewModel => (FENRARAOutdoorViewModelData)Model;

    /// <summary>
    /// Gets the temporary Data from FeatureViewModel as FENRARAOutdoorViewData data type.
    /// </summary>
    private new FENRARAOutdoorViewModelData TempViewModel => (FENRARAOutdoorViewModelData)TempModel;

    /// <inheritdoc />
    public bool IsDataValidForSaving()
    {
        // Checks the same validity flag that GetFeatureData tests before it adds any items.
        return Model.IsValid;
    }

    /// <inheritdoc />
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The FeatureData is created before any checks, so even an early return carries the
        // feature id, extension and version, just with no item tables.
        FeatureData featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
        if (this.ViewModel.IsValid == false)
        {
            string method = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            // No exception is passed with the error, so only the formatted message for this
            // feature id is reported.
            this.InvokeErrorMessage(method, null);
            return featureData;
        }

        // If saving is not allowed, the header-only FeatureData is returned even when the model is
        // valid.
        if (allowSaving == false)
        {
            return featureData;
        }

        // Each item is stored under its own name, and SetFeatureData later needs all three names
        // present. Dropping any of these additions would make a reload of this output fail with
        // null.
        DataTable enabledData = this.CreateEnabledTable();
        FeatureItemData enabledItem = new FeatureItemData() { ItemName = FeatureSet.FenraraOutdoor.Enabled, FeatureData = enabledData };
        featureData.ItemData.Add(enabledItem.ItemName, enabledItem);

        DataTable ssdHtpData = this.InitSsdHtpDataTable();
        FeatureItemData valuesItem = new FeatureItemData() { ItemName = FeatureSet.FenraraOutdoor.Values, FeatureData = ssdHtpData };
        featureData.ItemData.Add(valuesItem.ItemName, valuesItem);

        DataTable resistanceData = this.CreateSelectedResistanceTable();
        FeatureItemData resistanceItem = new FeatureItemData() { ItemName = FeatureSet.FenraraOutdoor.SelectedResistance, FeatureData = resistanceData };
        featureData.ItemData.Add(resistanceItem.ItemName, resistanceItem);

        return featureData;
    }

    /// <inheritdoc />
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All three items must be present, even when the flags ask to load only the enabled state
        // or nothing at all. A missing item reports an error and returns null instead of a partial
        // model.
        if (data.ItemData.ContainsKey(FeatureSet.FenraraOutdoor.Values) == false
            || data.ItemData.ContainsKey(FeatureSet.FenraraOutdoor.Enabled) == false
            || data.ItemData.ContainsKey(FeatureSet.FenraraOutdoor.SelectedResistance) == false)
        {
            string method = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
            this.InvokeErrorMessage(method, null);
            return null;
        }

        // Maintain the current view Data.
        FENRARAOutdoorViewModelData fenraraViewModel = (FENRARAOutdoorViewModelData)this.Model.Clone();
        // Only row 0 of the Enabled table is read. An empty table throws IndexOutOfRangeException,
        // and a DBNull cell makes the unboxing cast to bool throw.
        if (allowLoadingEnabled == true)
        {
            FeatureItemData itemDataEnabled = data.ItemData[FeatureSet.FenraraOutdoor.Enabled];
            bool enabled = (bool)itemDataEnabled.FeatureData.Rows[0][FeatureSet.FenraraOutdoor.Enabled];
            fenraraViewModel.FeatureEnabled = enabled;
        }


        if (allowLoadingConfiguration == true)
        {
            FeatureItemData itemDataValues = data.ItemData[FeatureSet.FenraraOutdoor.Values];

            DataTable table = itemDataValues.FeatureData;
            // These column names must match the literals in InitSsdHtpDataTable, and each cell
            // must hold a boxed int for the cast to succeed.
            fenraraViewModel.Schedule.DimLevel.Value = (int)table.Rows[0]["DimLevel"];
            fenraraViewModel.Schedule.TempStartDim.Value = (int)table.Rows[0]["TempStartDim"];
            fenraraViewModel.Schedule.TempStopDim.Value = (int)table.Rows[0]["TempStopDim"];

            FeatureItemData dataSsdThermResistance = data.ItemData[FeatureSet.FenraraOutdoor.SelectedResistance];
            table = dataSsdThermResistance.FeatureData;
            // The SelectedResistance table uses the item name as its column name, the same way
            // CreateSelectedResistanceTable builds it.
            int potMeterResistanceNominal = (int)table.Rows[0][FeatureSet.FenraraOutdoor.SelectedResistance];
            fenraraViewModel.SelectedResistance.Value = potMeterResistanceNominal;
            // InitSelectedResistance runs after Value is assigned, in the same order
            // HandleFeatureDataReceived uses.
            fenraraViewModel.InitSelectedResistance();
        }

        // Validation runs on the clone, so Model itself is left as it was, and the caller receives
        // the loaded and validated copy.
        fenraraViewModel.Validate();
        return fenraraViewModel;
    }

    /// <inheritdoc />
    public override void ReadEnabled()
    {
        // The Enabled tag ties the scheduled read to the Enabled branch of
        // HandleFeatureDataReceived.
        this.ExecuteReadWriteFunction(this.HandleFeatureReadEnabled, FeatureSet.FenraraOutdoor.Enabled);
    }

    /// <inheritdoc />
    public override void ReadConfiguration()
    {
        FenraraOutdoorFeatureScript fenraraScript = (FenraraOutdoorFeatureScript)this.Script;

        // The Values and SelectedResistance reads are queued as separate operations, each with its
        // own tag. HasFENRARAExtend is read when the lambda runs, not when ReadConfiguration is
        // called.
        this.ExecuteReadWriteFunction(() => fenraraScript.ScheduleValues(this.ReadNode), FeatureSet.FenraraOutdoor.Values);

        this.ExecuteReadWriteFunction(() => fenraraScript.ScheduleExtend(this.ViewModel.HasFENRARAExtend, this.ReadNode), FeatureSet.FenraraOutdoor.SelectedResistance);
    }

    /// <inheritdoc />
    public override void WriteEnabled()
    {
        FenraraOutdoorFeatureScript script = (FenraraOutdoorFeatureScript)this.Script;
        // FeatureEnabled is read from Model when the lambda runs.
        this.ExecuteReadWriteFunction(() => script.ScheduleEnabledState(this.Model.FeatureEnabled, this.WriteNode), FeatureSet.FenraraOutdoor.Enabled);
    }

    /// <inheritdoc />
    public override void WriteConfiguration()
    {
        // The three schedule values are copied into locals here, so the high-temperature write
        // uses the values as they were at this point. The resistance write below reads ViewModel
        // only when its lambda executes.
        int highTempPerc = this.ViewModel.Schedule.DimLevel.Value;
        int dimStart = this.ViewModel.Schedule.TempStartDim.Value;
        int dimStop = this.ViewModel.Schedule.TempStopDim.Value;
        FenraraOutdoorFeatureScript script = (FenraraOutdoorFeatureScript)this.Script;

        this.ExecuteReadWriteFunction(
            () => script.ScheduleHighTemp(highTempPerc, dimStart, dimStop, this.WriteNode),
            FeatureSet.FenraraOutdoor.Values);

        this.ExecuteReadWriteFunction(
            () => script.ScheduleResistance(this.ViewModel.SelectedResistance.Value, this.ViewModel.HasFENRARAExtend, this.WriteNode),
            FeatureSet.FenraraOutdoor.SelectedResistance);
    }

    /// <inheritdoc />
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Received data goes into TempViewModel, not Model. A feature name that matches none of
        // the three items is ignored.
        if (featureName == FeatureSet.FenraraOutdoor.Values)
        {
            DataTable table = this.Script.GetData(featureName);
            // The same column names and int casts are used as in SetFeatureData, and only row 0 is
            // read.
            this.TempViewModel.Schedule.DimLevel.Value = (int)table.Rows[0]["DimLevel"];
            this.TempViewModel.Schedule.TempStartDim.Value = (int)table.Rows[0]["TempStartDim"];
            this.TempViewModel.Schedule.TempStopDim.Value = (int)table.Rows[0]["TempStopDim"];
        }
        else if (featureName == FeatureSet.FenraraOutdoor.Enabled)
        {
            DataTable table = this.Script.GetData(featureName);
            this.TempViewModel.FeatureEnabled = (bool)table.Rows[0][FeatureSet.FenraraOutdoor.Enabled];
        }
        else if (featureName == FeatureSet.FenraraOutdoor.SelectedResistance)
        {
            DataTable table = this.Script.GetData(featureName);
            this.TempViewModel.SelectedResistance.Value = (int)table.Rows[0][FeatureSet.FenraraOutdoor.SelectedResistance];
            // As in SetFeatureData, InitSelectedResistance follows the Value assignment.
            this.TempViewModel.InitSelectedResistance();
        }
    }

    /// <summary>
    /// Init the selected resistance data table.
    /// </summary>
    /// <returns>Feature selected resistance Data table.</returns>
    public DataTable CreateSelectedResistanceTable()
    {
        // Builds a single int column named after the SelectedResistance item, holding one row with
        // the model's current value.
        DataTable configTable = new DataTable();

        configTable.Columns.Add(FeatureSet.FenraraOutdoor.SelectedResistance, typeof(int));

        int selectedResistance = ((FENRARAOutdoorViewModel)this.Model).SelectedResistance.Value;

        configTable.Rows.Add(selectedResistance);

        return configTable;
    }

    /// <summary>
    /// Init all fields of enabled data table.
    /// </summary>
    /// <returns>Feature enabled Data table.</returns>
    public DataTable CreateEnabledTable()
    {
        // Builds one bool column with one row. SetFeatureData and HandleFeatureDataReceived read
        // it back by this same column name.
        DataTable enabledDataTable = new DataTable();
        enabledDataTable.Columns.Add(FeatureSet.FenraraOutdoor.Enabled, typeof(bool));
        enabledDataTable.Rows.Add(this.Model.FeatureEnabled);
        return enabledDataTable;
    }

    /// <summary>
    /// Init all fields of configuration data table.
    /// </summary>
    /// <returns>Feature configuration Data table.</returns>
    private DataTable InitSsdHtpDataTable()
    {
        // The column order here must match the positional arguments in FillConfigTable: DimLevel,
        // then TempStartDim, then TempStopDim.
        DataTable configTable = new DataTable();
        configTable.Columns.Add("DimLevel", typeof(int));
        configTable.Columns.Add("TempStartDim", typeof(int));
        configTable.Columns.Add("TempStopDim", typeof(int));

        this.FillConfigTable(configTable);
        return configTable;
    }

    /// <summary>
    /// Fill Data to configuration data table.
    /// </summary>
    /// <param name="table">Feature configuration Data table.</param>
    private void FillConfigTable(DataTable table)
    {
        // Values are matched to columns by position, so reordering these arguments would silently
        // swap the values between columns.
        table.Rows.Add(this.ViewModel.Schedule.DimLevel.Value, this.ViewModel.Schedule.TempStartDim.Value, this.ViewModel.Schedule.TempStopDim.Value);
    }

    /// <summary>
    /// Schedules reading the enabled state from the read node.
    /// </summary>
    private void HandleFeatureReadEnabled()
    {
        ((FenraraOutdoorFeatureScript)this.Script).ScheduleEnabled(this.ReadNode);
    }
}
