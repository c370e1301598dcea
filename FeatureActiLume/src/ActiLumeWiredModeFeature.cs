/*
 * Reads and writes per-mode lighting-control settings on a network node through four memory banks,
 * each reached by first writing a selection command to a shared command-entry bank. Reads and
 * writes both follow the same two-step pattern: queue a command entry naming the mode (and, for
 * channel data, the channel), then either read the bank's fields or write them. Replies arrive
 * through callback overloads that switch on the reply address, and they fill a buffer or unpack
 * packed bits into rows of one of four DataTables kept in FeatureData. The constructor's
 * `fullFunctionality` flag decides whether grace and retention settings are validated and written,
 * and whether channels past the fourth are written. The Queue*Entry methods send a single command
 * entry whose second header byte is 2, where the write sequences use 1 and the select commands
 * leave it 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature script whose public surface is the Queue* methods; every device access goes through the
/// base class's queue, memory-bank and command-entry helpers.
/// </summary>
internal class ActiLumeWiredModeFeature : FeatureScript
{
    /// <summary>
    /// Memory bank holding the general per-mode values; the byte constants that follow are field
    /// addresses inside this bank.
    /// </summary>
    private const ushort CONTROLS_APPLICATION_MODE_SETTINGS_MB = 0x6440;

    private const byte HOLD_TIME = 4;

    private const byte SMART_TIME = 5;

    private const byte DWELL_TIME = 6;

    private const byte PROLONG_TIME = 7;

    private const byte POWER_UP = 9;

    private const byte BACKGROUND_LEVEL = 10;

    private const byte TASK_LEVEL = 14;

    /// <summary>
    /// Address shared by grace time (bits 0-2) and the grace-fading flag (bit 3) when read and
    /// written.
    /// </summary>
    private const byte GRACE = 8;

    private const byte MAN_OVERRIDE_BEHAVIOUR = 0x0D;

    private const byte DAYLIGHT_REG_CUTOFF = 0x13;

    /// <summary>
    /// Memory bank holding per-channel values; the next three constants are addresses inside it,
    /// and each addresses the channel chosen by the preceding channel-settings command.
    /// </summary>
    private const ushort CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB = 0x6441;

    private const byte BASIC_CONTROL_CONFIGURATION = 4;

    private const byte EXTENDED_CONTROL_CONFIGURATION = 5;

    private const byte LOCAL_OCCUPANCY_SWITCH_ON_LEVEL = 6;

    /// <summary>
    /// Both linking banks store their data at address 4: one byte for group-based linking, four
    /// bytes for mode-based linking.
    /// </summary>
    private const ushort GROUP_BASED_LINKING_MB = 0x6443;

    private const byte GROUP_BASED_LINKING_ADDR = 4;

    private const ushort MODE_BASED_LINKING_MB = 0x6442;

    private const byte MODE_BASED_LINKING_ADDR = 4;

    /// <summary>
    /// Bank to which every command entry is written; the four command codes below pick which data
    /// bank a command entry selects or commits.
    /// </summary>
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;

    private const byte APPLICATION_MODE_SETTINGS_CMD = 0x70;

    private const byte APPLICATION_MODE_CHANNEL_SETTINGS_CMD = 0x71;

    private const byte APPLICATION_MODE_GROUPBASED_LINKING_CMD = 0x73;

    private const byte APPLICATION_MODE_MODEBASED_LINKING_CMD = 0x72;

    /// <summary>
    /// Set once in the constructor; when false, grace and retention are neither validated nor
    /// written, and group writes stop after the fourth channel.
    /// </summary>
    private readonly bool _fullFunctionality;

    /// <summary>
    /// Collects general values one reply at a time; a new instance is made in QueueModeSettings,
    /// and it becomes a table row only when the daylight-cutoff reply arrives.
    /// </summary>
    private ActiLumeWiredModeGeneralData _generalDataReadBuffer;

    /// <summary>
    /// Collects one channel's values across three replies; it is replaced with a fresh instance
    /// after each channel's row is added.
    /// </summary>
    private ActiLumeWiredModeGroupData _groupDataReadBuffer;

    /// <summary>
    /// Builds the four result tables and registers them in FeatureData; the column order set here
    /// must match the value order in AddGeneralDataRow and AddGroupDataRow, because rows are added
    /// positionally.
    /// </summary>
    internal ActiLumeWiredModeFeature(ICommunicationManager commManager, bool fullFunctionality)
        : base(commManager)
    {
        _fullFunctionality = fullFunctionality;
        // Only this table gets a name; the other three are created unnamed and are reached only
        // through their FeatureData keys.
        var dataTable = new DataTable(Utility.FeatureSet.ActiLumeWiredMode.GeneralValues);
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.HoldTimer, typeof (int));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.ProlongTimer, typeof (int));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.SmartTimer, typeof (int));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.LightStatusOnPowerUp, typeof (int));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.BackgroundLevel, typeof (int));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.DwellTime, typeof (int));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.CalibratedSetpoint, typeof (int));
        // Unlike the other integer columns this one is typed byte, matching the byte-typed value
        // that the cutoff reply and the write both use.
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff, typeof(byte));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GraceTimer, typeof (int));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GraceFading, typeof (bool));
        dataTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.RetentionTime, typeof (int));
        // One row per channel, with the packed control bits split into separate occupancy, flag,
        // offset and level columns.
        var groupValuesTable = new DataTable();
        groupValuesTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupOccupancyMode, typeof (int));
        groupValuesTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupDaylightOverride, typeof (bool));
        groupValuesTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupDaylightSwitching, typeof (bool));
        groupValuesTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupDaylightRegulation, typeof (bool));
        groupValuesTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupDaylightOffset, typeof (int));
        groupValuesTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupLocalOccupancySwitchOnLevel, typeof (int));
        // Linking tables hold one integer per row: two rows for group-based linking and sixteen
        // for mode-based linking when a full reply arrives.
        var groupBasedLinkingTable = new DataTable();
        groupBasedLinkingTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupBasedLinking, typeof (int));
        var modeBasedLinkingTable = new DataTable();
        modeBasedLinkingTable.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.ModeBasedLinking, typeof (int));
        FeatureData.Add(Utility.FeatureSet.ActiLumeWiredMode.GeneralValues, dataTable);
        FeatureData.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupValues, groupValuesTable);
        FeatureData.Add(Utility.FeatureSet.ActiLumeWiredMode.GroupBasedLinking, groupBasedLinkingTable);
        FeatureData.Add(Utility.FeatureSet.ActiLumeWiredMode.ModeBasedLinking, modeBasedLinkingTable);
    }

    /// <summary>
    /// Lists the four data banks this feature reads and writes; the command-entry bank is not in
    /// the list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            CONTROLS_APPLICATION_MODE_SETTINGS_MB,
            CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB,
            GROUP_BASED_LINKING_MB,
            MODE_BASED_LINKING_MB
        };
    }

    /// <summary>
    /// Queues a read of the general values for one mode: the select command runs first so the ten
    /// following field reads return that mode's values.
    /// </summary>
    internal void QueueModeSettings(int modeNumber, NetworkNode node)
    {
        var featureName1 = Utility.FeatureSet.ActiLumeWiredMode.GeneralValues;
        // Clears earlier results so the table holds only rows from this request; a fresh buffer
        // keeps values from an earlier read out of the new row.
        FeatureData[featureName1].Clear();
        _generalDataReadBuffer = new ActiLumeWiredModeGeneralData();
        var stack1 = new List<Action>
        {
            () => WriteModeSettingsCommand(modeNumber, node),
            () => ReadControlsApplicationModeSetting(node)
        };
        QueueActions(stack1, featureName1, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queues, for each channel numbered 1 to numberOfChannels, a select command followed by the
    /// three per-channel reads, so each channel yields one row in GroupValues; with zero channels
    /// nothing but an empty action list is queued.
    /// </summary>
    internal void QueueChannelSettings(int modeNumber, int numberOfChannels, NetworkNode node)
    {
        var featureName = Utility.FeatureSet.ActiLumeWiredMode.GroupValues;
        FeatureData[featureName].Clear();
        _groupDataReadBuffer = new ActiLumeWiredModeGroupData();
        var actions = new List<Action>();
        for (int index = 0; index < numberOfChannels; index++)
        {
            // A fresh local per iteration is needed because a C# for-loop variable is shared by
            // all iterations; capturing index directly would make every lambda see
            // numberOfChannels when the actions finally run.
            var ch = index + 1;
            actions.Add(() => WriteChannelSettingsCommand(ch, modeNumber, node));
            actions.Add(() => ReadControlsApplicationModeChannelSetting(node));
        }
        QueueActions(actions, featureName, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queues a select for group-based linking of the given mode, then a one-byte read that is
    /// unpacked into two rows.
    /// </summary>
    internal void QueueGroupBasedLinking(int modeNumber, NetworkNode node)
    {
        var featureName = Utility.FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        FeatureData[featureName].Clear();
        var actions = new List<Action>
        {
            () => WriteGroupBasedLinkingCommand(modeNumber, node),
            () => ReadControlsGroupBasedLinkingConfiguration(node)
        };
        QueueActions(actions, featureName, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queues a select for mode-based linking of the given mode, then a four-byte read that is
    /// unpacked into sixteen 2-bit rows.
    /// </summary>
    internal void QueueModeBasedLinking(int modeNumber, NetworkNode node)
    {
        var featureName1 = Utility.FeatureSet.ActiLumeWiredMode.ModeBasedLinking;
        FeatureData[featureName1].Clear();
        var stack1 = new List<Action>
        {
            () => WriteModeBasedLinkingCommand(modeNumber, node),
            () => ReadControlsModeBasedLinkingConfiguration(node)
        };
        QueueActions(stack1, featureName1, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Validates every general value before anything is queued, so an out-of-range value throws at
    /// once and leaves the table and device untouched; a null argument throws
    /// ArgumentNullException.
    /// </summary>
    internal void QueueGeneralSettings(ActiLumeWiredModeGeneralData generalData, int modeNumber, NetworkNode node)
    {
        if (generalData == null)
        {
            throw new ArgumentNullException(Strings.ActiLumeWiredModeFeatureScript_Write_generalData_value_cannot_be_null);
        }
        // Each check gives a lower bound of 0 and an upper bound taken from a literal or a table
        // constant; the helper is given the field's display name for its message.
        FeatureActiLumeUtility.ValidateValueIsWithinRange(
            Strings.ActiLumeWiredModeFeatureScript_Write_HoldTime, generalData.HoldTime, 0, ConstantTable.arr(22));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(
            Strings.ActiLumeWiredModeFeatureScript_Write_SmartTime, generalData.SmartTime, 0, ConstantTable.arr(22));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(
            Strings.ActiLumeWiredModeFeatureScript_Write_BackgroundLevel, generalData.BackGroundLevel, 0,
            ConstantTable.arr(21));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(
            Strings.ActiLumeWiredModeFeatureScript_Write_DwellTime, generalData.DwellTime, 0, 15);
        FeatureActiLumeUtility.ValidateValueIsWithinRange(
            Strings.ActiLumeWiredModeFeatureScript_Write_CalibratedSetpoint,
            generalData.CalibratedSetpoint, 0, ConstantTable.arr(19));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(
            Strings.ActiLumeWiredModeFeatureScript_Write_LightStatusOnPowerUp, generalData.LightStatusOnPowerUp, 0, 1);
        FeatureActiLumeUtility.ValidateValueIsWithinRange(
            StringTable.aro(22360), generalData.DaylightRegulationCutoff, 0, ConstantTable.arr(24));
        // Grace and retention are only range-checked when they will actually be written.
        if (_fullFunctionality)
        {
            FeatureActiLumeUtility.ValidateValueIsWithinRange(
                Strings.ActiLumeWiredModeFeatureScript_Write_GraceTime, generalData.GraceTime, 0, 7);
            FeatureActiLumeUtility.ValidateValueIsWithinRange(
                Strings.ActiLumeWiredModeFeatureScript_Write_RetentionTime, generalData.RetentionTime, 0, 7);
        }
        // Prolong time accepts a contiguous range from 0 up to one table bound, or else exactly
        // the value of a second bound; anything negative, anything between the two bounds, or
        // anything above the second bound is rejected.
        if (generalData.ProlongTime < 0 ||
            (generalData.ProlongTime > ConstantTable.arr(23) && generalData.ProlongTime < ConstantTable.arr(20)) ||
            generalData.ProlongTime > ConstantTable.arr(20))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Strings.ActiLumeWiredModeFeatureScript_Write_ProlongTime,
                Strings.ActiLumeWiredModeFeatureScript_Write_0__2_can_be_used__255_used_to_select_default_value));
        }
        // The table is cleared even though this is a write, so that no stale rows from an earlier
        // read remain beside the new write.
        string featureName = Utility.FeatureSet.ActiLumeWiredMode.GeneralValues;
        FeatureData[featureName].Clear();
        // The same select command used for reading precedes the field writes, so the writes land
        // on this mode.
        var actions = new List<Action>
        {
            () => WriteModeSettingsCommand(modeNumber, node),
            () => WriteControlsApplicationModeSetting(generalData, modeNumber, node)
        };
        QueueActions(actions, featureName, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Writes channel data for channels 1 to numberOfChannels, using list index channel-1 for each;
    /// groupData must have at least numberOfChannels entries, or validation throws an out-of-range
    /// error from the list indexer.
    /// </summary>
    internal void QueueGroupSettings(List<ActiLumeWiredModeGroupData> groupData, int modeNumber, int numberOfChannels,
        NetworkNode node)
    {
        // Every requested channel is validated, including those that the loop below then skips.
        ValidateChannelSet(groupData, numberOfChannels);
        FeatureData[Utility.FeatureSet.ActiLumeWiredMode.GroupValues].Clear();
        var actions = new List<Action>();
        for (int thisChannel = 0; thisChannel < numberOfChannels; thisChannel++)
        {
            // Without full functionality only indices 0 to 3 (channels 1 to 4) are written; a
            // request for 6 channels writes four and silently skips two.
            if (thisChannel > 3 && !_fullFunctionality)
            {
                continue;
            }
            var channel = thisChannel + 1;
            actions.Add(() => WriteChannelSettingsCommand(channel, modeNumber, node));
            // Read into a local now so that each write lambda keeps its own channel's data rather
            // than looking up the list when the action later runs.
            var thisGroupData = groupData[thisChannel];
            actions.Add(
                () =>
                    WriteControlsApplicationModeChannelSetting(thisGroupData, channel, modeNumber, node));
        }
        QueueActions(actions, Utility.FeatureSet.ActiLumeWiredMode.GroupValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Accepts exactly two linking values, each 0, 1 or 2, so that each fits in the 2-bit field
    /// that WriteGroupBasedLinkingSettings packs; null, a different count or an out-of-range value
    /// throws before anything is queued.
    /// </summary>
    internal void QueueGroupLinkingData(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
    {
        if (groupBasedLinkingData == null)
        {
            throw new ArgumentNullException(
                Strings
                    .ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_cannot_be_null);
        }
        if (groupBasedLinkingData.Count != 2)
        {
            throw new ArgumentException(Strings.ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_invalid_element_count);
        }
        if (groupBasedLinkingData.Any(d => d > 2 || d < 0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Strings.ActiLumeWiredModeFeatureScript_Write_Groupbasedlinkingdata_element_, Strings.ActiLumeWiredModeFeatureScript_Write_0_15));
        }
        string featureName = Utility.FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        FeatureData[featureName].Clear();
        var actions = new List<Action>
        {
            () => WriteGroupBasedLinkingCommand(modeNumber, node),
            () => WriteGroupBasedLinkingSettings(groupBasedLinkingData, modeNumber, node)
        };
        QueueActions(actions, featureName, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Checks that the list is non-null and that every value is 0, 1 or 2; the write step later
    /// indexes entries 0 through 15, so the list must hold at least sixteen values by the time it
    /// runs.
    /// </summary>
    internal void QueueModeLinkingData(List<int> modeBasedLinkingData, int modeNumber, NetworkNode node)
    {
        if (modeBasedLinkingData == null)
        {
            throw new ArgumentNullException(Strings.ActiLumeWiredModeFeatureScript_Write_Mode_based_linking_data_cannot_be_null);
        }
        if (modeBasedLinkingData.Any(d => d > 2 || d < 0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.ActiLumeWiredModeFeatureScript_Write_Mode_based_linking_data_element_, Strings.ActiLumeWiredModeFeatureScript_Write_0_15));
        }
        string featureName = Utility.FeatureSet.ActiLumeWiredMode.ModeBasedLinking;
        FeatureData[featureName].Clear();
        var actions = new List<Action>
        {
            () => WriteModeBasedLinkingCommand(modeNumber, node),
            () => WriteControlsModeBasedLinkingConfiguration(modeBasedLinkingData, modeNumber, node)
        };
        QueueActions(actions, featureName, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The four Queue*Entry methods each queue one command entry with header [mode, 2] under the
    /// Reset status, and none of them clears a table; Convert.ToByte throws OverflowException if
    /// modeNumber is outside 0-255.
    /// </summary>
    internal void QueueModeSettingsEntry(int modeNumber, NetworkNode node)
    {
        string featureName = Utility.FeatureSet.ActiLumeWiredMode.GeneralValues;
        var parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, parameters, node, true),
            featureName, ReadWriteStatus.Reset, node);
    }

    /// <summary>
    /// Same shape as QueueModeSettingsEntry, but it uses the channel-settings command and sends no
    /// channel byte, so the header stays two bytes long.
    /// </summary>
    internal void QueueChannelSettingsEntry(int modeNumber, NetworkNode node)
    {
        string featureName = Utility.FeatureSet.ActiLumeWiredMode.GroupValues;
        var parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, parameters, node, true),
            featureName, ReadWriteStatus.Reset, node);
    }

    /// <summary>
    /// Same shape as the other entry methods, but it uses the mode-based linking command.
    /// </summary>
    internal void QueueModeLinkingEntry(int modeNumber, NetworkNode node)
    {
        string featureName = Utility.FeatureSet.ActiLumeWiredMode.ModeBasedLinking;
        var parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, parameters, node, true),
            featureName, ReadWriteStatus.Reset, node);
    }

    /// <summary>
    /// Same shape as the other entry methods, but it uses the group-based linking command.
    /// </summary>
    internal void QueueGroupLinkingEntry(int modeNumber, NetworkNode node)
    {
        string featureName = Utility.FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        var parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, parameters, node, true),
            featureName, ReadWriteStatus.Reset, node);
    }

    /// <summary>
    /// Values are listed in the same order as the GeneralValues columns defined in the constructor;
    /// reordering either side would put values under the wrong column or fail the type conversion.
    /// </summary>
    private void AddGeneralDataRow(ActiLumeWiredModeGeneralData generalData)
    {
        FeatureData[Utility.FeatureSet.ActiLumeWiredMode.GeneralValues].Rows.Add(new object[]
        {
            generalData.HoldTime,
            generalData.ProlongTime,
            generalData.SmartTime,
            generalData.LightStatusOnPowerUp,
            generalData.BackGroundLevel,
            generalData.DwellTime,
            generalData.CalibratedSetpoint,
            generalData.DaylightRegulationCutoff,
            generalData.GraceTime,
            generalData.GraceFadingToOff,
            generalData.RetentionTime
        });
    }

    /// <summary>
    /// Order matches the GroupValues columns: occupancy mode, the three daylight flags, offset,
    /// then switch-on level.
    /// </summary>
    private void AddGroupDataRow(ActiLumeWiredModeGroupData groupData)
    {
        FeatureData[Utility.FeatureSet.ActiLumeWiredMode.GroupValues].Rows.Add(new object[]
        {
            groupData.GroupOccupancyMode,
            groupData.GroupDaylightOverride,
            groupData.GroupDaylightSwitching,
            groupData.GroupDaylightRegulation,
            groupData.GroupDaylightOffset,
            groupData.GroupLocalOccupancySwitchOnLevel
        });
    }

    /// <summary>
    /// Adds one row per value in enumeration order, so row index equals the position within the
    /// packed byte.
    /// </summary>
    private void AddGroupBasedLinkingRows(IEnumerable<int> groupBasedLinkingData)
    {
        foreach (var value in groupBasedLinkingData)
        {
            FeatureData[Utility.FeatureSet.ActiLumeWiredMode.GroupBasedLinking].Rows.Add(new object[] {value});
        }
    }

    private void AddModeBasedLinkingRows(IEnumerable<int> modeBasedLinkingData)
    {
        foreach (var value in modeBasedLinkingData)
        {
            FeatureData[Utility.FeatureSet.ActiLumeWiredMode.ModeBasedLinking].Rows.Add(new object[] {value});
        }
    }

    /// <summary>
    /// Requests each general field separately with the same callback; DAYLIGHT_REG_CUTOFF is
    /// requested last because the callback emits the row when that reply arrives.
    /// </summary>
    private void ReadControlsApplicationModeSetting(NetworkNode node)
    {
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME, 1, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, SMART_TIME, 1, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DWELL_TIME, 1, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, 1, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, GRACE, 1, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP, 1, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL, 1, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, MAN_OVERRIDE_BEHAVIOUR, 1, ReadControlsApplicationModeSetting, node);
        // The calibrated setpoint is the only two-byte field and is read as a 16-bit value in
        // big-endian order.
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL, 2, ReadControlsApplicationModeSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DAYLIGHT_REG_CUTOFF, 1, ReadControlsApplicationModeSetting, node);
    }

    /// <summary>
    /// Three single-byte reads for the currently selected channel; the level read comes last
    /// because its reply completes the channel's row.
    /// </summary>
    private void ReadControlsApplicationModeChannelSetting(NetworkNode node)
    {
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, 1, ReadControlsApplicationModeChannelSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, EXTENDED_CONTROL_CONFIGURATION, 1, ReadControlsApplicationModeChannelSetting, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, LOCAL_OCCUPANCY_SWITCH_ON_LEVEL, 1, ReadControlsApplicationModeChannelSetting, node);
    }

    private void ReadControlsGroupBasedLinkingConfiguration(NetworkNode node)
    {
        ReadMemoryBank(GROUP_BASED_LINKING_MB, GROUP_BASED_LINKING_ADDR, 1, ReadControlsGroupBasedLinkingConfiguration, node);
    }

    private void ReadControlsModeBasedLinkingConfiguration(NetworkNode node)
    {
        // Reads four bytes at once, which the callback unpacks into sixteen 2-bit values.
        ReadMemoryBank(MODE_BASED_LINKING_MB, MODE_BASED_LINKING_ADDR, 4, ReadControlsModeBasedLinkingConfiguration, node);
    }

    /// <summary>
    /// Writes the general fields between an unlock and a lock of the bank, then sends a command
    /// entry with header [mode, 1] after all field writes and before the lock.
    /// </summary>
    private void WriteControlsApplicationModeSetting(ActiLumeWiredModeGeneralData generalData, int modeNumber,
        NetworkNode node)
    {
        UnlockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME, new[] {(byte) generalData.HoldTime}, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, SMART_TIME, new[] {(byte) generalData.SmartTime}, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DWELL_TIME, new[] {(byte) generalData.DwellTime}, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, new[] {(byte) generalData.ProlongTime}, node);
        if (_fullFunctionality)
        {
            // Grace time goes in bits 0-2 and the fading flag in bit 3, e.g. GraceTime 5 with
            // fading on gives (1<<3)|5 = 13 (0x0D); grace time is validated to 0-7 so it cannot
            // spill into bit 3.
            byte graceEntry =
                (byte)
                    (((generalData.GraceFadingToOff
                        ? 1
                        : 0) << 3) |
                     generalData.GraceTime);
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, GRACE, new[] {graceEntry}, node);
        }

        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP, new[] {(byte) generalData.LightStatusOnPowerUp}, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL, new[] {(byte) generalData.BackGroundLevel}, node);
        if (_fullFunctionality)
        {
            // Retention time is written to MAN_OVERRIDE_BEHAVIOUR, the same address the read
            // callback maps back to RetentionTime.
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, MAN_OVERRIDE_BEHAVIOUR, new[] {(byte) generalData.RetentionTime}, node);
        }

        // Sent high byte first, e.g. a setpoint of 300 becomes 0x01, 0x2C; the read callback
        // rebuilds it as (1<<8)|44 = 300.
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL,
            Conversion.ToBigEndianByteArray((ushort) generalData.CalibratedSetpoint), node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DAYLIGHT_REG_CUTOFF, new[] {generalData.DaylightRegulationCutoff}, node);
        byte[] headerValue = new byte[2];
        headerValue[0] = Convert.ToByte(modeNumber);
        headerValue[1] = 1;
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, headerValue, node, true);
        LockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
    }

    /// <summary>
    /// `group` is the 1-based channel number; it selects whether the offset is packed and becomes
    /// the first header byte of the closing command entry.
    /// </summary>
    private void WriteControlsApplicationModeChannelSetting(ActiLumeWiredModeGroupData groupData, int group,
        int modeNumber, NetworkNode node)
    {
        byte daylightOffset = 0;
        // Channel 1 never carries a daylight offset, matching ValidateChannelSet, which only
        // checks the offset for index above 0.
        if (group > 1)
        {
            daylightOffset = (byte) (groupData.GroupDaylightOffset << 2);
        }
        // Occupancy mode fills bits 0-1 and the offset starts at bit 2, e.g. mode 2 with offset 3
        // on channel 2 gives 2 | (3<<2) = 14.
        byte basicControlConfiguration = (byte) (groupData.GroupOccupancyMode | daylightOffset);

        // Override is bit 0, switching bit 1 and regulation bit 2, e.g. override and regulation
        // set with switching clear gives 1 | 4 = 5.
        byte channelSetting = (byte) ((groupData.GroupDaylightOverride ? 1 : 0) |
                                      (groupData.GroupDaylightSwitching ? 1 : 0) << 1 |
                                      (groupData.GroupDaylightRegulation ? 1 : 0) << 2);
        UnlockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, new[] {basicControlConfiguration}, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, EXTENDED_CONTROL_CONFIGURATION, new[] {channelSetting}, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, LOCAL_OCCUPANCY_SWITCH_ON_LEVEL, new[] {(byte) groupData.GroupLocalOccupancySwitchOnLevel}, node);
        // Header is [channel, mode, 1], three bytes where the mode-level commands use two.
        byte[] headerValue = new byte[3];
        headerValue[0] = Convert.ToByte(group);
        headerValue[1] = Convert.ToByte(modeNumber);
        headerValue[2] = 1;
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, headerValue, node, true);
        LockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
    }

    /// <summary>
    /// Packs the two validated 2-bit values into one byte, with the first value in bits 0-1 and the
    /// second in bits 2-3.
    /// </summary>
    private void WriteGroupBasedLinkingSettings(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
    {
        // Example: values [1, 2] give 1 | (2<<2) = 9; reading 9 back yields 9 & 3 = 1 and (9 &
        // 0x0C) >> 2 = 2.
        byte data = (byte) (groupBasedLinkingData[0] | (groupBasedLinkingData[1] << 2));
        UnlockMemoryBank(GROUP_BASED_LINKING_MB, node);
        WriteMemoryBank(GROUP_BASED_LINKING_MB, GROUP_BASED_LINKING_ADDR, new[] {data}, node);
        byte[] headerValue = new byte[2];
        headerValue[0] = Convert.ToByte(modeNumber);
        headerValue[1] = 1;
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, headerValue, node, true);
        LockMemoryBank(GROUP_BASED_LINKING_MB, node);
    }

    /// <summary>
    /// Packs sixteen 2-bit values into four bytes, four per byte with the lowest-indexed value in
    /// the lowest bits; only indices 0-15 are read, so a shorter list throws
    /// ArgumentOutOfRangeException when the action runs, and extra entries are not written.
    /// </summary>
    private void WriteControlsModeBasedLinkingConfiguration(List<int> modeBasedLinkingData, int modeNumber,
        NetworkNode node)
    {
        byte[] data = new byte[4];
        // Example: values 1, 0, 2, 1 give 1 | 0 | (2<<4) | (1<<6) = 97 for this byte.
        data[0] = (byte) (modeBasedLinkingData[0] | modeBasedLinkingData[1] << 2
                          | modeBasedLinkingData[2] << 4
                          | modeBasedLinkingData[3] << 6);
        data[1] = (byte) (modeBasedLinkingData[4] | modeBasedLinkingData[5] << 2
                          | modeBasedLinkingData[6] << 4
                          | modeBasedLinkingData[7] << 6);
        data[2] = (byte) (modeBasedLinkingData[8] | modeBasedLinkingData[9] << 2
                          | modeBasedLinkingData[10] << 4
                          | modeBasedLinkingData[11] << 6);
        data[3] = (byte) (modeBasedLinkingData[12] | modeBasedLinkingData[13] << 2
                          | modeBasedLinkingData[14] << 4
                          | modeBasedLinkingData[15] << 6);

        UnlockMemoryBank(MODE_BASED_LINKING_MB, node);
        WriteMemoryBank(MODE_BASED_LINKING_MB, MODE_BASED_LINKING_ADDR, data, node);
        byte[] headerValue = new byte[2];
        headerValue[0] = Convert.ToByte(modeNumber);
        headerValue[1] = 1;
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, headerValue, node, true);
        LockMemoryBank(MODE_BASED_LINKING_MB, node);
    }

    /// <summary>
    /// Callback for every general-field read; it routes on the reply address and stores into the
    /// shared buffer, ignoring any address not listed.
    /// </summary>
    private void ReadControlsApplicationModeSetting(CommunicationMessage message)
    {
        switch (message.Addr)
        {
            case HOLD_TIME:
                _generalDataReadBuffer.HoldTime = message.Data[0];
                break;
            case SMART_TIME:
                _generalDataReadBuffer.SmartTime = message.Data[0];
                break;
            case DWELL_TIME:
                _generalDataReadBuffer.DwellTime = message.Data[0];
                break;
            case PROLONG_TIME:
                _generalDataReadBuffer.ProlongTime = message.Data[0];
                break;
            // Splits the shared grace byte, e.g. 0x0D gives 0x0D & 7 = 5 for grace time and bit 3
            // set for fading.
            case GRACE:
                byte manOverrideBehaviour = message.Data[0];
                _generalDataReadBuffer.GraceTime = manOverrideBehaviour & 0x07;
                _generalDataReadBuffer.GraceFadingToOff = (manOverrideBehaviour & 0x08) >> 3 == 1;
                break;
            case POWER_UP:
                _generalDataReadBuffer.LightStatusOnPowerUp = message.Data[0];
                break;
            case BACKGROUND_LEVEL:
                _generalDataReadBuffer.BackGroundLevel = message.Data[0];
                break;
            case MAN_OVERRIDE_BEHAVIOUR:
                _generalDataReadBuffer.RetentionTime = message.Data[0];
                break;
            case TASK_LEVEL:
                // The first byte is the high byte, which is the same big-endian order used when
                // writing.
                _generalDataReadBuffer.CalibratedSetpoint = (message.Data[0] << 8) | message.Data[1];
                break;
            case DAYLIGHT_REG_CUTOFF:
                _generalDataReadBuffer.DaylightRegulationCutoff = message.Data[0];
                // This reply completes the row because its read is requested last; the buffer is
                // not renewed here, so the next fresh buffer comes from QueueModeSettings.
                AddGeneralDataRow(_generalDataReadBuffer);
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Callback for per-channel reads; bits unpacked here mirror the packing done in
    /// WriteControlsApplicationModeChannelSetting.
    /// </summary>
    private void ReadControlsApplicationModeChannelSetting(CommunicationMessage message)
    {
        switch (message.Addr)
        {
            case BASIC_CONTROL_CONFIGURATION:
                byte basicControlConfiguration = message.Data[0];
                _groupDataReadBuffer.GroupOccupancyMode = basicControlConfiguration & 0x03;
                // The offset is taken from bit 2 upward using a mask from the constant table.
                _groupDataReadBuffer.GroupDaylightOffset = (basicControlConfiguration & ConstantTable.arr(58)) >> 2;
                break;
            case EXTENDED_CONTROL_CONFIGURATION:
                byte channelSetting = message.Data[0];
                _groupDataReadBuffer.GroupDaylightOverride = (channelSetting & 0x01) == 1;
                _groupDataReadBuffer.GroupDaylightSwitching = (channelSetting & 0x02) >> 1 == 1;
                _groupDataReadBuffer.GroupDaylightRegulation = (channelSetting & 0x04) >> 2 == 1;
                break;
            // The level reply closes the channel: the row is added, then the buffer is replaced so
            // the next channel's replies start from an empty object.
            case LOCAL_OCCUPANCY_SWITCH_ON_LEVEL:
                _groupDataReadBuffer.GroupLocalOccupancySwitchOnLevel = message.Data[0];
                AddGroupDataRow(_groupDataReadBuffer);
                _groupDataReadBuffer = new ActiLumeWiredModeGroupData();
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Splits the one-byte reply into two 2-bit values, bits 0-1 then bits 2-3, and adds them as
    /// two rows.
    /// </summary>
    private void ReadControlsGroupBasedLinkingConfiguration(CommunicationMessage message)
    {
        var groupBasedLinkingData = new List<int>();
        byte data = message.Data[0];
        groupBasedLinkingData.Add(data & 0x03);
        groupBasedLinkingData.Add((data & 0x0C) >> 2);
        AddGroupBasedLinkingRows(groupBasedLinkingData);
    }

    /// <summary>
    /// Splits each reply byte into four 2-bit values from low to high bits, so a four-byte reply
    /// yields sixteen rows; e.g. byte 97 gives 1, 0, 2, 1.
    /// </summary>
    private void ReadControlsModeBasedLinkingConfiguration(CommunicationMessage message)
    {
        byte[] data = message.Data;
        var modeBasedLinkingData = new List<int>();
        for (int index = 0; index < data.Length; index++)
        {
            byte value = data[index];
            modeBasedLinkingData.Add(value & 0x03);
            modeBasedLinkingData.Add((value & 0x0C) >> 2);
            modeBasedLinkingData.Add((value & 0x30) >> 4);
            modeBasedLinkingData.Add((value & 0xC0) >> 6);
        }
        AddModeBasedLinkingRows(modeBasedLinkingData);
    }

    /// <summary>
    /// Select command for general values: the header is [mode, 0] because the second byte is left
    /// at its default.
    /// </summary>
    private void WriteModeSettingsCommand(int modeNumber, NetworkNode node)
    {
        byte[] headerValue = new byte[2];
        headerValue[0] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, headerValue, node, true);
    }

    /// <summary>
    /// Select command for one channel of a mode: the header is [channel, mode, 0].
    /// </summary>
    private void WriteChannelSettingsCommand(int channel, int modeNumber, NetworkNode node)
    {
        byte[] headerValue = new byte[3];
        headerValue[0] = Convert.ToByte(channel);
        headerValue[1] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, headerValue, node, true);
    }

    /// <summary>
    /// Select command for group-based linking: the header is [mode, 0].
    /// </summary>
    private void WriteGroupBasedLinkingCommand(int modeNumber, NetworkNode node)
    {
        byte[] headerValue = new byte[2];
        headerValue[0] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, headerValue, node, true);
    }

    /// <summary>
    /// Select command for mode-based linking: the header is [mode, 0].
    /// </summary>
    private void WriteModeBasedLinkingCommand(int modeNumber, NetworkNode node)
    {
        byte[] headerValue = new byte[2];
        headerValue[0] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, headerValue, node, true);
    }

    /// <summary>
    /// Checks the first numberOfChannels entries; null throws ArgumentNullException, a list shorter
    /// than numberOfChannels throws from the indexer, and zero or a negative count checks nothing.
    /// </summary>
    private void ValidateChannelSet(List<ActiLumeWiredModeGroupData> groupData, int numberOfChannels)
    {
        if (groupData == null)
        {
            throw new ArgumentNullException(Strings.ActiLumeWiredModeFeatureScript_ValidateChannelSet_groupData_value_cannot_be_null);
        }
        for (int channel = 0; channel < numberOfChannels; channel++)
        {
            // Occupancy mode must be 0-2 so that it fits in bits 0-1 of the basic configuration
            // byte.
            if (groupData[channel].GroupOccupancyMode < 0 || groupData[channel].GroupOccupancyMode > 2)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    Strings.ActiLumeWiredModeFeatureScript_ValidateChannelSet_Channel_pair_occupancy_mode,
                    Strings.ActiLumeWiredModeFeatureScript_ValidateChannelSet_Between_0_and_1__0x04_cannot_be_used_to_write_only));
            }
            // The offset is checked only from the second channel on, because the first channel's
            // offset is never written.
            if (channel > 0)
            {
                // Offset is limited to 0-7 here.
                if (groupData[channel].GroupDaylightOffset < 0 || groupData[channel].GroupDaylightOffset > 7)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        StringTable.aro(22051),
                        StringTable.aro(22066)));
                }
            }

            // The switch-on level must be between 0 and a table-constant bound; it is written as a
            // single byte.
            if (groupData[channel].GroupLocalOccupancySwitchOnLevel < 0 ||
                groupData[channel].GroupLocalOccupancySwitchOnLevel > ConstantTable.arr(21))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    Strings.ActiLumeWiredModeFeatureScript_ValidateChannelSet_Local_occupancy_switch_on_level,
                    Strings.ActiLumeWiredModeFeatureScript_ValidateChannelSet_Cannot_be_less_or_equal_to_21_for_pair));
            }
        }
    }
}
