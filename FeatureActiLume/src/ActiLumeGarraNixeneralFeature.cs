using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;

/// <summary>
/// Feature script for the wireless sensor's general settings and burn-in mode. Results land in two
/// tables, Values and BurnIn, which are cleared before each read or write so stale rows never
/// survive a failed action.
/// </summary>
internal class ActiLumeGarraNixeneralFeature : FeatureGenerics.Scripts.FeatureScript
{
    #region Constants

    private const ushort CONTROLS_CAPABILITIES_MB = 0x643C;
    private const byte CONTROL_FEATURES_CONFIGURATION_3 = 0x09;
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;
    private const byte SET_FEATURE_CMD = 0x01;
    private const byte HUNDRED_HOURS_BURN_IN_CMD_VALUE = 2;
    private const byte AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD = 111;
    
    private const ushort FEATURE_MB = 0x643F;
    private const byte REGION = 4;
    private const byte APPLICATION_MODE = 5;
    private const byte CALIBRATED_SETPOINT = 6;
    private const byte IR_GROUP_ADDR = 9;
    private const byte SETPOINT_CORRECTION_FACTOR = 24;
    private const byte OCCUPANCY_MODE_OVERRIDE = 25;

    #endregion

    #region Fields

    /// <summary>
    /// Filled field by field as replies arrive and turned into a single row. RefreshGeneralData
    /// replaces it before every read so values from an earlier refresh cannot leak into the new
    /// row.
    /// </summary>
    private ActiLumeGarraNixeneralData _generalDataReadBuffer;

    #endregion

    #region Constructor

    internal ActiLumeGarraNixeneralFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable valuesDataTable = new DataTable(FeatureSet.ActiLumeGarraNixeneral.Values);
        DataTable burnInDataTable = new DataTable(FeatureSet.ActiLumeGarraNixeneral.BurnIn);

        // Column order here defines the positional order used by AppendGeneralDataRow; keep the
        // two in step.
        valuesDataTable.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.Region, typeof(int));
        valuesDataTable.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.Mode, typeof(int));

        valuesDataTable.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.CalibratedSetpoint, typeof(int));

        valuesDataTable.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.IrChannel, typeof(int));

        valuesDataTable.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.SetpointCorrectionFactor, typeof(int));

        valuesDataTable.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.OccupancyModeOverride, typeof(int));

        burnInDataTable.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.BurnIn, typeof(bool));

        FeatureData.Add(FeatureSet.ActiLumeGarraNixeneral.Values, valuesDataTable);

        FeatureData.Add(FeatureSet.ActiLumeGarraNixeneral.BurnIn, burnInDataTable);
    }

    #endregion

    public override List<ushort> UsedMemoryBanks()
    {
        // Lists only FEATURE_MB; the burn-in code also uses CONTROLS_CAPABILITIES_MB and
        // CONTROLS_COMMAND_ENTRY_MB.
        return new List<ushort> { FEATURE_MB };
    }
    #region External Interface
    /// <summary>
    /// Reads the General Data
    /// </summary>
    /// <param name="node">The node to read the General Data from</param>
    internal void RefreshGeneralData(NetworkNode node)
    {
        // Clear the data tables so as to ensure stale data isn't leftover if reads fail
        FeatureData[FeatureSet.ActiLumeGarraNixeneral.Values].Clear();

        // Reset the buffers before passing them to the messaging action, if we don't all of the data will be appended
        _generalDataReadBuffer = new ActiLumeGarraNixeneralData();

        // Wire a QueueAction for the messaging action
        QueueAction(() => ReadGeneralDataBanks(node), FeatureSet.ActiLumeGarraNixeneral.Values, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Reads the Burn-In data
    /// </summary>
    /// <param name="node">The node to read from</param>
    internal void RefreshExtendedData(NetworkNode node)
    {
        // Cleared first so a failed read leaves no burn-in row rather than an old one.
        FeatureData[FeatureSet.ActiLumeGarraNixeneral.BurnIn].Clear();

        // Read the Burn-In States
        QueueAction(() => ReadExtendedDataBanks(node), FeatureSet.ActiLumeGarraNixeneral.BurnIn, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Writes the ActiLume Wireless General Data
    /// </summary>
    /// <param name="generalData">The properties filled in from user inputs</param>
    /// <param name="node">The node to write the values back to</param>
    internal void WriteGeneralData(ActiLumeGarraNixeneralData generalData, NetworkNode node)
    {
        // A null argument is rejected before any validation or table change, so the Values table
        // keeps its rows.
        if (generalData == null)
            throw new ArgumentNullException("Values cannot be null");

        // Mode is range-checked only when the read-only flag is clear, from 1 up to the daylight
        // replication mode.
        if (!generalData.BaudRateReadOnly)
            FeatureActiLumeUtility.ValidateValueIsWithinRange("Baud Rate", generalData.Mode, 1, FeatureActiLumeUtility.APPLICATION_MODE_DAYLIGHT_REPLICATION);

        // IrChannel must be 0 to MAXIMUM_IR_CHANNEL, SetpointCorrectionFactor must be
        // MINIMUM_SETPOINT_VALUE to DISABLED_SETPOINT_VALUE, and OccupancyModeOverride must be 0
        // to 2. These checks run before anything is queued, so out-of-range input throws and no
        // write reaches the device.
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Mode", generalData.IrChannel, 0, FeatureActiLumeUtility.MAXIMUM_IR_CHANNEL);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Calculated Setpoint", generalData.SetpointCorrectionFactor, FeatureActiLumeUtility.MINIMUM_SETPOINT_VALUE, FeatureActiLumeUtility.DISABLED_SETPOINT_VALUE);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Occupancy Override Mode", generalData.OccupancyModeOverride, 0, 2);

        // Clear the Values table, forcing a read
        FeatureData[FeatureSet.ActiLumeGarraNixeneral.Values].Clear();

        // Region and calibrated setpoint are read but never written here; WriteGeneralDataBanks
        // writes only mode, IR channel, correction factor and occupancy override.
        QueueAction(() => WriteGeneralDataBanks(generalData, node), FeatureSet.ActiLumeGarraNixeneral.Values, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Sets the ActiLume Sensor Burn-In Mode
    /// </summary>
    /// <param name="burnIn">The burn-in value</param>
    /// <param name="node">The node to write the new Burn-In value back to</param>
    internal void WriteBurnIn(Boolean burnIn, NetworkNode node)
    {
        // Clearing here means the table stays empty after the write until RefreshExtendedData is
        // called again.
        FeatureData[FeatureSet.ActiLumeGarraNixeneral.BurnIn].Clear();

        QueueAction(() => WriteBurnInCommand(burnIn, node), FeatureSet.ActiLumeGarraNixeneral.BurnIn, ReadWriteStatus.Write, node);
    }

    protected void AppendGeneralDataRow(ActiLumeGarraNixeneralData actiLumeGarraNixeneralData)
    {
        var rows = FeatureData[FeatureSet.ActiLumeGarraNixeneral.Values].Rows;
        // Argument order must match the column order added in the constructor, because
        // DataRowCollection.Add maps values by position.
        rows.Add
        (
            actiLumeGarraNixeneralData.Region,
            actiLumeGarraNixeneralData.Mode,
            actiLumeGarraNixeneralData.CalibratedSetpoint,
            actiLumeGarraNixeneralData.IrChannel,
            actiLumeGarraNixeneralData.SetpointCorrectionFactor,
            actiLumeGarraNixeneralData.OccupancyModeOverride
        );
    }

    protected void AppendBurnInRow(Boolean burnIn)
    {
        var rows = FeatureData[FeatureSet.ActiLumeGarraNixeneral.BurnIn].Rows;
        rows.Add
        (
            burnIn
        );
    }

    #endregion Populating

    #region Reading / Writing

    /// <summary>
    /// Gets the ActiLume General Data
    /// </summary>
    /// <param name="node">The node to read the General Data from</param>
    protected void ReadGeneralDataBanks(NetworkNode node)
    {
        // Read out Region
        ReadMemoryBank(FEATURE_MB, REGION, 1, ParseGeneralDataMessage, node);

        // Read out Application Mode
        ReadMemoryBank(FEATURE_MB, APPLICATION_MODE, 1, ParseGeneralDataMessage, node);

        // Read out Calibrated Setpoint
        ReadMemoryBank(FEATURE_MB, CALIBRATED_SETPOINT, 2, ParseGeneralDataMessage, node);

        // Read out IR Channel
        ReadMemoryBank(FEATURE_MB, IR_GROUP_ADDR, 1, ParseGeneralDataMessage, node);

        // Read out Setpoint Correction Factor
        ReadMemoryBank(FEATURE_MB, SETPOINT_CORRECTION_FACTOR, 1, ParseGeneralDataMessage, node);

        // Read out Occupancy Mode Override
        ReadMemoryBank(FEATURE_MB, OCCUPANCY_MODE_OVERRIDE, 1, ParseGeneralDataMessage, node);
    }

    /// <summary>
    /// Gets the ActiLume Burn In Data States
    /// </summary>
    /// <param name="node">The node to read the Burn-In Mode Data from</param>
    protected void ReadExtendedDataBanks(NetworkNode node)
    {
        // Reads the single configuration byte that holds the burn-in bit from the capabilities
        // bank, not from FEATURE_MB.
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB, CONTROL_FEATURES_CONFIGURATION_3, 1, message => ParseBurnInMessage(message), node);
    }

    /// <summary>
    /// Writes the ActiLume Sensor Settings to the device
    /// </summary>
    /// <param name="actiLumeGarraNixeneralData">ActiLume Sensor state</param>
    /// <param name="node">The node to write the Settings to</param>
    protected void WriteGeneralDataBanks(ActiLumeGarraNixeneralData actiLumeGarraNixeneralData, NetworkNode node)
    {
        // Unlock the Memory Bank for writing
        UnlockMemoryBank(FEATURE_MB, node);

        // Write the Application Mode
        WriteMemoryBank(FEATURE_MB, APPLICATION_MODE, new[] { (byte)actiLumeGarraNixeneralData.Mode }, node);

        // Write the IR Channel Number
        WriteMemoryBank(FEATURE_MB, IR_GROUP_ADDR, new[] { (byte)actiLumeGarraNixeneralData.IrChannel }, node);

        // Write the Setpoint Correction Factor
        WriteMemoryBank(FEATURE_MB, SETPOINT_CORRECTION_FACTOR, new[] { (byte)actiLumeGarraNixeneralData.SetpointCorrectionFactor }, node);

        // Write the Occupancy Mode Override Mode
        WriteMemoryBank(FEATURE_MB, OCCUPANCY_MODE_OVERRIDE, new[] { (byte)actiLumeGarraNixeneralData.OccupancyModeOverride }, node);

        // Apply the Area Lighting Control System Settings
        var commandValue = new byte[] { 1 };
        // The settings command is sent after all field writes and before the bank is locked, so
        // the device applies the complete set of new values.
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD, commandValue, node, true);

        // Lock the Memory Bank from writing
        LockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// Writes the ActiLume Sensor Burn-In mode to the device
    /// </summary>
    /// <param name="burnIn">The ActiLume Sensor Burn-In state</param>
    /// <param name="node">The node to write the Settings to</param>
    protected void WriteBurnInCommand(Boolean burnIn, NetworkNode node)
    {
        // Encodes the flag as 1 for on and 0 for off, matching the first payload byte the device
        // expects.
        byte value = burnIn ? (byte)1 : (byte)0;
        // Two-byte payload: the on/off state first, then the fixed burn-in value.
        var commandValue = new byte[] { value, HUNDRED_HOURS_BURN_IN_CMD_VALUE };

        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, SET_FEATURE_CMD, commandValue, node, true);
    }

    #endregion

    #region Message Handling
    /// <summary>
    /// Processes the General Data Communication Message
    /// </summary>
    /// <param name="message">The message to Process</param>
    protected void ParseGeneralDataMessage(CommunicationMessage message)
    {
        // The General Data addresses
        switch (message.Addr)
        {
            // Replies whose address matches none of these cases are ignored and leave the buffer
            // unchanged.
            case REGION:
                _generalDataReadBuffer.Region = message.Data[0];
                break;

            case APPLICATION_MODE:
                _generalDataReadBuffer.Mode = message.Data[0];
                break;

            case CALIBRATED_SETPOINT:
                // The calibrated setpoint is two bytes, high byte first. For example, Data {0x01,
                // 0x2C} gives (1 << 8) + 44 = 300.
                _generalDataReadBuffer.CalibratedSetpoint = (message.Data[0] << 8) + message.Data[1];
                break;

            case IR_GROUP_ADDR:
                _generalDataReadBuffer.IrChannel = message.Data[0];
                break;

            case SETPOINT_CORRECTION_FACTOR:
                _generalDataReadBuffer.SetpointCorrectionFactor = message.Data[0];
                break;

            case OCCUPANCY_MODE_OVERRIDE:
                // Occupancy mode override is the last address read in ReadGeneralDataBanks, so its
                // reply completes the buffer. If that read fails, or replies come back in another
                // order, no row is appended.
                _generalDataReadBuffer.OccupancyModeOverride = message.Data[0];

                // Only populate once all the data has been read
                AppendGeneralDataRow(_generalDataReadBuffer);
                break;
        }
    }

    /// <summary>
    /// Processes the Burn-In Data Communication Message
    /// </summary>
    /// <param name="message">The message to Process</param>
    protected void ParseBurnInMessage(CommunicationMessage message)
    {
        bool value;

        // The main Memory banks to receive data from
        switch (message.Addr)
        {
            case CONTROL_FEATURES_CONFIGURATION_3:

                // Read out Burn-In mode from the feature configuration
                value = (message.Data[0] & 0x04) >> 2 == 1;

                AppendBurnInRow(value);
                break;

            // Addresses other than the configuration byte add no row, so the BurnIn table stays
            // empty.
            default:
                break;
        }
    }
    #endregion
}
