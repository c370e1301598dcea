/*
 * Moves ActiLume wired mode settings between the view-model data, DataTables used for reporting
 * and loading, and device read/write scripts. GetFeatureData turns the model into a general table,
 * a per-group table and a group-based linking table. It adds a mode-based linking table when full
 * functionality is on. SetFeatureData reads those tables back into a clone of the model and
 * validates it. Read, Write and Reset queue script operations through ExecuteReadWriteFunction,
 * each tagged with a FeatureSet item name, and HandleFeatureDataReceived routes each received
 * table by that name into TempModel. An infinite prolong time travels as 255 in tables and writes
 * and is decoded back into the flag on load.
 */
using Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ViewModel = FeatureActiLume.ViewModel;
using Scripts = FeatureActiLume.Scripts;

/// <summary>
/// Data handler of the ActiLume wired mode feature.
/// </summary>
internal class ActiLumeWiredModeDataHandler : FeatureGenerics.DataHandler.FeatureDataHandlerBase, FeatureGenerics.DataHandler.IFileDataHandler
{
    #region PrivateConstants

    /// <summary>
    /// Sentinel placed in the prolong timer slot when ProlongTimeInfinite is set, in place of the
    /// ProlongTimer value. On load, any prolong value equal to 255 is read back as infinite with
    /// the timer set to 0, so a plain timer of 255 cannot round-trip as a number.
    /// </summary>
    private const int PROLONG_TIME_INFINITE_VALUE = 255;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ActiLumeWiredModeDataHandler"/> class.
    /// </summary>
    /// <param name="viewModel">Entire ViewModel used in the Feature.</param>
    public ActiLumeWiredModeDataHandler(ViewModel.ActiLumeWiredModeViewModel viewModel)
        : base(viewModel, FeatureSet.ActiLumeWiredMode)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Casts the base model to the wired mode data type; an explicit cast like this throws
    /// InvalidCastException if the base holds a different type.
    /// </summary>
    private ViewModel.ActiLumeWiredModeViewModelData Model
    {
        get { return (ViewModel.ActiLumeWiredModeViewModelData)base.Model; }
    }

    /// <summary>
    /// Target that HandleFeatureDataReceived fills from device reads, kept apart from Model, which
    /// the report, write and reset paths read.
    /// </summary>
    private ViewModel.ActiLumeWiredModeViewModelData TempModel
    {
        get { return (ViewModel.ActiLumeWiredModeViewModelData)base.TempModel; }
    }

    #endregion

    #region PublicMethods

    /// <summary>
    /// This method checks whether model data is valid for saving.
    /// </summary>
    /// <returns>True if ViewModel is valid and can be used for saving, false if ViewModel is invalid.</returns>
    public bool IsDataValidForSaving()
    {
        // No checks of its own; the answer is whatever the model's IsValid currently holds.
        return this.Model.IsValid;
    }

    /// <summary>
    /// Report ActiLume mode feature settings
    /// </summary>
    /// <param name="allowSaving">Should saving be enabled after report.</param>
    /// <returns>Feature data to be reported.</returns>
    public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureGenerics.DataHandler.FeatureItemData generalData, groupData, linkingData;
        DataTable generalTable, groupTable, linkTable;

        // The same base model is cast here to ActiLumeWiredModeViewModel to reach the linking
        // value containers and FullFunctionality.
        ViewModel.ActiLumeWiredModeViewModel viewModel = (ViewModel.ActiLumeWiredModeViewModel)base.Model;

        // All three tables are built before the validity check, so they are created even when the
        // method goes on to return empty data.
        generalTable = this.CreateGeneralDataTableToReport();

        groupTable = this.CreateGroupDataTableToReport();

        linkTable = this.CreateLinkGroupTableToReport(viewModel.GroupBasedLinkingValues);  

        // An invalid model raises the stored-data-invalid error and returns a FeatureData that
        // carries only the id, extension and version, with no items.
        if (!this.Model.IsValid)
        {
            this.InvokeErrorMessage(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureStoredInDeviceIsInvalid, null);

            // Return empty data because it can't be reported
            return new FeatureGenerics.DataHandler.FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
        }                             

        FeatureGenerics.DataHandler.FeatureData data = new FeatureGenerics.DataHandler.FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // Add general data for all groups
        generalData = new FeatureGenerics.DataHandler.FeatureItemData();
        // The item names used as keys here are the ones SetFeatureData looks up, so renaming one
        // breaks loading of saved data.
        generalData.ItemName = FeatureSet.ActiLumeWiredMode.GeneralValues;
        generalData.FeatureData = generalTable;
        data.ItemData.Add(generalData.ItemName, generalData);

        // Add group data for all groups
        groupData = new FeatureGenerics.DataHandler.FeatureItemData();
        groupData.ItemName = FeatureSet.ActiLumeWiredMode.GroupValues;
        groupData.FeatureData = groupTable;
        data.ItemData.Add(groupData.ItemName, groupData);

        // Add link configurations
        linkingData = new FeatureGenerics.DataHandler.FeatureItemData();
        // The variable is reused for the mode-based item below, but a new FeatureItemData is
        // created first, so the group-based item already added stays unchanged.
        linkingData.ItemName = FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        linkingData.FeatureData = linkTable;
        data.ItemData.Add(linkingData.ItemName, linkingData);

        // Mode-based linking is reported only with full functionality; this check does not look at
        // HasModeBasedLinking.
        if (viewModel.FullFunctionality)
        {
            DataTable modeTable;
            modeTable = this.CreateLinkGroupTableToReport(viewModel.ModeBasedLinkingValues);                    

            linkingData = new FeatureGenerics.DataHandler.FeatureItemData();
            linkingData.ItemName = FeatureSet.ActiLumeWiredMode.ModeBasedLinking;
            linkingData.FeatureData = modeTable;
            data.ItemData.Add(linkingData.ItemName, linkingData);
        }

        return data;
    }

    /// <summary>
    /// Load Configurations of ActiLume mode Feature from feature data.
    /// </summary>
    /// <param name="data">Data from which configurations will be read.</param>
    /// <param name="allowLoadingEnabled">If loading is allowed enabled.</param>
    /// <param name="allowLoadingConfiguration">If loading is allowed configuration.</param>
    /// <returns>Loaded ViewModel.</returns>
    public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureGenerics.DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both the general and group items are required; if either is missing, a formatted error
        // naming FeatureId is raised and null is returned without touching Model. Linking items
        // are optional.
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredMode.GeneralValues) || !data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredMode.GroupValues))
        {
            string errorMessage = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            string errorDetails = null;

            this.InvokeErrorMessage(errorMessage, errorDetails);

            return null;
        }

        FeatureGenerics.DataHandler.FeatureItemData generalData, groupData;
        generalData = data.ItemData[FeatureSet.ActiLumeWiredMode.GeneralValues];
        groupData = data.ItemData[FeatureSet.ActiLumeWiredMode.GroupValues];

        // Loading works on a clone, so Model keeps its values and the caller receives the filled
        // copy. Any part not present in the data keeps the value copied from Model.
        ViewModel.ActiLumeWiredModeViewModelData modelData = (ViewModel.ActiLumeWiredModeViewModelData)this.Model.Clone();

        this.GetGeneralModeParameters(generalData.FeatureData, modelData);

        // Group rows are written by index into the model's existing group list, so the table must
        // not have more rows than the model has groups.
        this.GetGroupParameters(groupData.FeatureData, modelData);

        // Support is checked on the current Model, while presence is checked in the data; without
        // both, the clone keeps Model's group linking values.
        if (this.Model.HasGroupBasedLinking)
        {
            if (data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredMode.GroupBasedLinking))
            {
                FeatureGenerics.DataHandler.FeatureItemData linkData = data.ItemData[FeatureSet.ActiLumeWiredMode.GroupBasedLinking];
                this.GetGroupBasedLinkingParameters(linkData.FeatureData, modelData);
            }
        }

        // FullFunctionality is taken from the clone but HasModeBasedLinking from Model; both must
        // hold, and the item must be present, for mode links to load.
        if (modelData.FullFunctionality && this.Model.HasModeBasedLinking)
        {
            if (data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredMode.ModeBasedLinking))
            {
                FeatureGenerics.DataHandler.FeatureItemData linkData = data.ItemData[FeatureSet.ActiLumeWiredMode.ModeBasedLinking];
                this.GetModeBasedLinkingParameters(linkData.FeatureData, modelData);
            }
        }

        // Validate is called only after every part is loaded, so it sees the complete combined set
        // of values.
        modelData.Validate();

        return modelData;
    }

    #endregion

    #region From AsyncReadWriteHandlerBase

    /// <summary>
    /// Reset Configurations of ActiLume mode Feature to Factory Settings.
    /// </summary>
    public override void ResetConfiguration()
    {
        // Reset queues the script's Entry variants in the same order, and under the same
        // conditions, as reading and writing, always targeting WriteNode.
        ActiLumeWiredModeFeature modeScript = (ActiLumeWiredModeFeature)this.Script;

        // The lambda captures this, so Model.Mode is read when ExecuteReadWriteFunction invokes
        // it, not when this line runs.
        base.ExecuteReadWriteFunction(() => modeScript.QueueModeSettingsEntry(this.Model.Mode, this.WriteNode), FeatureSet.ActiLumeWiredMode.GeneralValues);

        base.ExecuteReadWriteFunction(() => modeScript.QueueChannelSettingsEntry(this.Model.Mode, this.WriteNode), FeatureSet.ActiLumeWiredMode.GroupValues);

        if (this.Model.HasGroupBasedLinking)
        {
            base.ExecuteReadWriteFunction(() => modeScript.QueueGroupLinkingEntry(this.Model.Mode, this.WriteNode), FeatureSet.ActiLumeWiredMode.GroupBasedLinking);
        }

        if (this.Model.FullFunctionality)
        {
            if (this.Model.HasModeBasedLinking)
            {
                base.ExecuteReadWriteFunction(() => modeScript.QueueModeLinkingEntry(this.Model.Mode, this.WriteNode), FeatureSet.ActiLumeWiredMode.ModeBasedLinking);
            }
        }
    }

    /// <summary>
    /// Read Configurations of ActiLume mode Feature from device.
    /// </summary>
    public override void ReadConfiguration()
    {
        ActiLumeWiredModeFeature modeScript = (ActiLumeWiredModeFeature)this.Script;

        // Group count is computed once, 4 or 5, and shared by the group read below; the general
        // read does not need it.
        int numberOfGroups = this.CheckNumberOfGroups(this.Model);

        // Read general mode data
        base.ExecuteReadWriteFunction(() => modeScript.QueueModeSettings(this.Model.Mode, this.ReadNode), FeatureSet.ActiLumeWiredMode.GeneralValues);

        // Read group data
        base.ExecuteReadWriteFunction(() => modeScript.QueueChannelSettings(this.Model.Mode, numberOfGroups, this.ReadNode), FeatureSet.ActiLumeWiredMode.GroupValues);

        // Read group mode links
        if (this.Model.HasGroupBasedLinking)
        {
            // Group links are queued only when the model supports them; otherwise TempModel never
            // receives that item.
            base.ExecuteReadWriteFunction(() => modeScript.QueueGroupBasedLinking(this.Model.Mode, this.ReadNode), FeatureSet.ActiLumeWiredMode.GroupBasedLinking);
        }

        // Mode links need both full functionality and mode-based linking support; either one false
        // skips the read.
        if (this.Model.FullFunctionality)
        {
            if (this.Model.HasModeBasedLinking)
            {
                // Read mode links with full functionality
                base.ExecuteReadWriteFunction(() => modeScript.QueueModeBasedLinking(this.Model.Mode, this.ReadNode), FeatureSet.ActiLumeWiredMode.ModeBasedLinking);
            }
        }
    }

    /// <summary>
    /// Write Configurations of ActiLume mode Feature to device.
    /// </summary>
    public override void WriteConfiguration()
    {
        ActiLumeWiredModeFeature modeScript = (ActiLumeWiredModeFeature)this.Script;

        // The general data object is built inside the lambda, so it reflects Model at the moment
        // the lambda runs.
        base.ExecuteReadWriteFunction(() => modeScript.QueueGeneralSettings(this.CreateGeneralDataTableFromModelToWrite(), this.Model.Mode, this.WriteNode), FeatureSet.ActiLumeWiredMode.GeneralValues);

        int numberOfGroups = this.CheckNumberOfGroups(this.Model);
        // numberOfGroups is passed alongside a list that has one entry per item in
        // Model.GroupData.Parameters; this method does not tie the list length to the count.
        base.ExecuteReadWriteFunction(() => modeScript.QueueGroupSettings(this.CreateGroupDataFromModelToWrite(), this.Model.Mode, numberOfGroups, this.WriteNode), FeatureSet.ActiLumeWiredMode.GroupValues);

        if (this.Model.HasGroupBasedLinking)
        {
            // Links are flattened to plain ints in container order before being handed to the
            // script.
            base.ExecuteReadWriteFunction(() => modeScript.QueueGroupLinkingData(this.CreateLinkGroupValueListFromModel(this.Model.GroupBasedLinkingValues), this.Model.Mode, this.WriteNode), FeatureSet.ActiLumeWiredMode.GroupBasedLinking);
        }

        if (this.Model.FullFunctionality)
        {
            if (this.Model.HasModeBasedLinking)
            {
                base.ExecuteReadWriteFunction(() => modeScript.QueueModeLinkingData(this.CreateLinkGroupValueListFromModel(this.Model.ModeBasedLinkingValues), this.Model.Mode, this.WriteNode), FeatureSet.ActiLumeWiredMode.ModeBasedLinking);
            }
        }
    }

    /// <summary>
    /// Handle Feature data received from device.
    /// </summary>
    /// <param name="featureName">Feature data name which has been received.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // The table is fetched for any name; each name is compared independently, and a name
        // matching none of the four leaves TempModel unchanged.
        DataTable data = this.Script.GetData(featureName);

        if (featureName == FeatureSet.ActiLumeWiredMode.GeneralValues)
        {
            this.GetGeneralModeParameters(data, this.TempModel);
        }

        if (featureName == FeatureSet.ActiLumeWiredMode.GroupValues)
        {
            this.GetGroupParameters(data, this.TempModel);
        }

        if (featureName == FeatureSet.ActiLumeWiredMode.GroupBasedLinking)
        {
            this.GetGroupBasedLinkingParameters(data, this.TempModel);
        }

        if (featureName == FeatureSet.ActiLumeWiredMode.ModeBasedLinking)
        {
            this.GetModeBasedLinkingParameters(data, this.TempModel);
        }
    }

	/// <summary>
	/// Builds the script's general settings object from Model; the grace, fading and retention
	/// fields are set only with full functionality and otherwise keep the object's own defaults.
	/// </summary>
	private FeatureActiLume.Scripts.ActiLumeWiredModeGeneralData CreateGeneralDataTableFromModelToWrite()
	{
		var generalData = new FeatureActiLume.Scripts.ActiLumeWiredModeGeneralData();

		generalData.HoldTime = Model.HoldTimer.Value;
		// Example: with ProlongTimeInfinite true the value is 255 whatever ProlongTimer holds;
		// with it false and ProlongTimer 30, the value is 30.
		generalData.ProlongTime = (this.Model.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : Model.ProlongTimer.Value);
		generalData.SmartTime = Model.SmartTimer.Value;
		generalData.LightStatusOnPowerUp = Model.LightStatus.Value;
		generalData.BackGroundLevel = Model.BackgroundLevel.Value;
		generalData.DwellTime = Model.DwellTime.Value;
		generalData.CalibratedSetpoint = Model.CalibratedSetpoint.Value;
		generalData.DaylightRegulationCutoff = Model.DaylightRegulationCutoff.Value;
		if (Model.FullFunctionality)
		{
			generalData.GraceTime = Model.GraceTimer.Value;
			generalData.GraceFadingToOff = Model.GraceFading.Value;
			generalData.RetentionTime = Model.RetentionTime.Value;
		}

		return generalData;
	}

    /// <summary>
    /// Create the general data table where feature values will be loaded
    /// </summary>
    /// <returns>The data table</returns>
    private DataTable CreateGeneralDataTableToReport()
    {
        // Rows.Add assigns values by position, so the column order here must match the value order
        // in both Rows.Add calls below.
        DataTable generalData = new DataTable(FeatureSet.ActiLumeWiredMode.GeneralValues);

        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.HoldTimer, typeof(int));
        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.ProlongTimer, typeof(int));
        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.SmartTimer, typeof(int));
        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.LightStatusOnPowerUp, typeof(int));
        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.BackgroundLevel, typeof(int));
        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.DwellTime, typeof(int));
        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.CalibratedSetpoint, typeof(int));
        // This column is typed byte, unlike its neighbours, and GetGeneralModeParameters reads it
        // back with Field<byte>.
        generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff, typeof(byte));

        // With full functionality the table has 11 columns, otherwise 8; the loader checks for the
        // three extra columns before reading them.
        if (this.Model.FullFunctionality)
        {
            generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.GraceTimer, typeof(int));
            generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.GraceFading, typeof(bool));
            generalData.Columns.Add(FeatureSet.ActiLumeWiredMode.RetentionTime, typeof(int));

            // A single row holds all general values; loaders read only Rows[0].
            generalData.Rows.Add(
                this.Model.HoldTimer.Value,
                (this.Model.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : this.Model.ProlongTimer.Value),
                this.Model.SmartTimer.Value,
                this.Model.LightStatus.Value,
                this.Model.BackgroundLevel.Value,
                this.Model.DwellTime.Value,
                this.Model.CalibratedSetpoint.Value,
                this.Model.DaylightRegulationCutoff.Value,
                this.Model.GraceTimer.Value,
                this.Model.GraceFading.Value,
                this.Model.RetentionTime.Value);
        }
        else
        {
            generalData.Rows.Add(
                this.Model.HoldTimer.Value,
                (this.Model.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : this.Model.ProlongTimer.Value),
                this.Model.SmartTimer.Value,
                this.Model.LightStatus.Value,
                this.Model.BackgroundLevel.Value,
                this.Model.DwellTime.Value,
                this.Model.CalibratedSetpoint.Value,
                this.Model.DaylightRegulationCutoff.Value);
        }

        return generalData;
    }		

    /// <summary>
    /// Create the group data table to report.
    /// </summary>
    /// <returns>The data table</returns>
    private DataTable CreateGroupDataTableToReport()
    {
        // One row per group in model order; GetGroupParameters treats row i as group i, so order
        // is the only link between a row and its group.
        DataTable groupData = new DataTable();

        groupData.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupOccupancyMode, typeof(int));
        groupData.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightOverride, typeof(bool));
        groupData.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightSwitching, typeof(bool));
        groupData.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightRegulation, typeof(bool));
        groupData.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightOffset, typeof(int));
        groupData.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupLocalOccupancySwitchOnLevel, typeof(int));

        foreach (ViewModel.ActiLumeWiredModeGroupData groupParameters in this.Model.GroupData.Parameters)
        {
            groupData.Rows.Add(
                groupParameters.OccupancyMode.Value,
                groupParameters.DaylightOverride.Value,
                groupParameters.DaylightSwitching.Value,
                groupParameters.DaylightRegulation.Value,
                groupParameters.DaylightOffset.Value,
                groupParameters.SwitchOnLevel.Value);
        }

        return groupData;
    }

    /// <summary>
    /// Script-side counterpart of the group report table, with one item per model group in the same
    /// order.
    /// </summary>
    private List<Scripts.ActiLumeWiredModeGroupData> CreateGroupDataFromModelToWrite()
    {
        var groupData = new List<Scripts.ActiLumeWiredModeGroupData>();

        foreach (ViewModel.ActiLumeWiredModeGroupData groupParameters in Model.GroupData.Parameters)
        {
            var groupItem = new Scripts.ActiLumeWiredModeGroupData();

			groupItem.GroupOccupancyMode = groupParameters.OccupancyMode.Value;
			groupItem.GroupDaylightOverride = groupParameters.DaylightOverride.Value;
			groupItem.GroupDaylightSwitching = groupParameters.DaylightSwitching.Value;
			groupItem.GroupDaylightRegulation = groupParameters.DaylightRegulation.Value;
			groupItem.GroupDaylightOffset = groupParameters.DaylightOffset.Value;
			groupItem.GroupLocalOccupancySwitchOnLevel = groupParameters.SwitchOnLevel.Value;

            groupData.Add(groupItem);
        }

        return groupData;
    }

    /// <summary>
    /// Load the general data table into the feature settings
    /// </summary>
    /// <param name="generalData">Data table loaded</param>
    /// <param name="model">View model data to load</param>
    private void GetGeneralModeParameters(DataTable generalData, ViewModel.ActiLumeWiredModeViewModelData model)
    {
        int prolongTimeValue;

        // Only the first row is read; an empty table makes Rows[0] throw, and Field<int> throws
        // InvalidCastException on a DBNull cell.
        model.HoldTimer.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.HoldTimer);

        prolongTimeValue = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.ProlongTimer);
        // Example: a stored 255 gives timer 0 with the infinite flag on; a stored 120 gives timer
        // 120 with the flag off.
        if (prolongTimeValue == PROLONG_TIME_INFINITE_VALUE)
        {
            model.ProlongTimer.Value = 0;
            model.ProlongTimeInfinite.Value = true;
        }
        else
        {
            model.ProlongTimer.Value = prolongTimeValue;
            model.ProlongTimeInfinite.Value = false;
        }
        model.SmartTimer.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.SmartTimer);
        model.LightStatus.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.LightStatusOnPowerUp);
        model.BackgroundLevel.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.BackgroundLevel);
        model.DwellTime.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.DwellTime);
        model.CalibratedSetpoint.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.CalibratedSetpoint);
        model.DaylightRegulationCutoff.Value = generalData.Rows[0].Field<byte>(FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff);

        // The extra values are loaded only when the target model has full functionality; otherwise
        // any such columns in the table are ignored.
        if (model.FullFunctionality)
        {
            // Each of the three values is first taken from the FeatureSet.ActiLumeMode column if
            // present, or else from the device defaults for the model's mode.
            model.GraceTimer.Value = generalData.Columns.Contains(FeatureSet.ActiLumeMode.GraceTimer) ? generalData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.GraceTimer) : model.DeviceRealDefaults.GetGraceTimer(model.Mode);
            model.GraceFading.Value = generalData.Columns.Contains(FeatureSet.ActiLumeMode.GraceFading) ? generalData.Rows[0].Field<bool>(FeatureSet.ActiLumeMode.GraceFading) : model.DeviceRealDefaults.GetGraceFading(model.Mode);
            model.RetentionTime.Value = generalData.Columns.Contains(FeatureSet.ActiLumeMode.RetentionTime) ? generalData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.RetentionTime) : model.DeviceRealDefaults.GetRetentionTime(model.Mode);

            // A FeatureSet.ActiLumeWiredMode column, when present, then overrides the value chosen
            // above, so the wired mode column wins when both exist.
            if (generalData.Columns.Contains(FeatureSet.ActiLumeWiredMode.GraceTimer))
            {
                model.GraceTimer.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.GraceTimer);
            }
            if (generalData.Columns.Contains(FeatureSet.ActiLumeWiredMode.GraceFading))
            {
                model.GraceFading.Value = generalData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredMode.GraceFading);
            }
            if (generalData.Columns.Contains(FeatureSet.ActiLumeWiredMode.RetentionTime))
            {
                model.RetentionTime.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.RetentionTime);
            }
        }
    }

    /// <summary>
    /// Load the group data table into the feature settings
    /// </summary>
    /// <param name="groupData">Data table loaded</param>
    /// <param name="model">View model data to load</param>
    private void GetGroupParameters(DataTable groupData, ViewModel.ActiLumeWiredModeViewModelData model)
    {
        // The loop runs over table rows, not model groups: a 4-row table loaded into a 5-group
        // model leaves the fifth group unchanged.
        for (int groupNumber = 0; groupNumber < groupData.Rows.Count; groupNumber++)
        {
            model.GroupData.Parameters[groupNumber].OccupancyMode.Value = groupData.Rows[groupNumber].Field<int>(FeatureSet.ActiLumeWiredMode.GroupOccupancyMode);
            model.GroupData.Parameters[groupNumber].DaylightOverride.Value = groupData.Rows[groupNumber].Field<bool>(FeatureSet.ActiLumeWiredMode.GroupDaylightOverride);
            model.GroupData.Parameters[groupNumber].DaylightSwitching.Value = groupData.Rows[groupNumber].Field<bool>(FeatureSet.ActiLumeWiredMode.GroupDaylightSwitching);
            model.GroupData.Parameters[groupNumber].DaylightRegulation.Value = groupData.Rows[groupNumber].Field<bool>(FeatureSet.ActiLumeWiredMode.GroupDaylightRegulation);
            model.GroupData.Parameters[groupNumber].DaylightOffset.Value = groupData.Rows[groupNumber].Field<int>(FeatureSet.ActiLumeWiredMode.GroupDaylightOffset);
            model.GroupData.Parameters[groupNumber].SwitchOnLevel.Value = groupData.Rows[groupNumber].Field<int>(FeatureSet.ActiLumeWiredMode.GroupLocalOccupancySwitchOnLevel);
        }
    }

    /// <summary>
    /// Create link data table to report.
    /// </summary>
    /// <param name="linkValues">All the parameters of the link values to create datatable.</param>
    /// <returns>Data table created.</returns>
    private DataTable CreateLinkGroupTableToReport(FeatureGenerics.ViewModel.ContainerParameter<FeatureGenerics.ViewModel.Parameter<int>> linkValues)
    {
        // Group-based and mode-based tables both use this single column name; the linking loaders
        // read by position with row[0], so the name is not used on load.
        DataTable data = new DataTable();
        data.Columns.Add(FeatureSet.ActiLumeWiredMode.ModeBasedLinking, typeof(int));

        foreach (FeatureGenerics.ViewModel.Parameter<int> link in linkValues.Parameters)
        {
            // One row per link in container order, so row i maps back to link i.
            data.Rows.Add(link.Value);
        }

        return data;
    }

    private List<int> CreateLinkGroupValueListFromModel(FeatureGenerics.ViewModel.ContainerParameter<FeatureGenerics.ViewModel.Parameter<int>> linkValues)
    {
        // Projects each link parameter to its value, keeping container order.
        return linkValues.Parameters.Select(value => value.Value).ToList();
    }

    /// <summary>
    /// Decode link data from the script to be shown in the UI.
    /// </summary>
    /// <param name="linkValues">Link data from the script.</param>
    /// <param name="model">Link data to be shown in the UI.</param>
    private void GetGroupBasedLinkingParameters(DataTable linkValues, ViewModel.ActiLumeWiredModeViewModelData model)
    {
        // Row i fills GroupBasedLinkingValues.Parameters[i]; the (int) cast unboxes the cell, so
        // the stored value must be exactly an int.
        int link = 0;
        foreach (DataRow row in linkValues.Rows)
        {
            // A table with more rows than the container has links would index past the container.
            model.GroupBasedLinkingValues.Parameters[link].Value = (int)row[0];

            link += 1;
        }
    }

    /// <summary>
    /// Decode link data from the script to be shown in the UI.
    /// </summary>
    /// <param name="linkValues">Link data from the script.</param>
    /// <param name="model">Link data to be shown in the UI.</param>
    private void GetModeBasedLinkingParameters(DataTable linkValues, ViewModel.ActiLumeWiredModeViewModelData model)
    {
        // Same positional mapping as group-based links, into ModeBasedLinkingValues.
        int link = 0;
        foreach (DataRow row in linkValues.Rows)
        {
            model.ModeBasedLinkingValues.Parameters[link].Value = (int)row[0];

            link += 1;
        }
    }

    /// <summary>
    /// Group count for read and write: 4 when HasGroup5 is false, 5 when it is true.
    /// </summary>
    private int CheckNumberOfGroups(ViewModel.ActiLumeWiredModeViewModelData viewModel)
    {
        if (!viewModel.HasGroup5)
        {
            return 4;
        }
        return 5;
    }        

    #endregion        
}
