/*
 * Reads and writes two groups of device settings, a general set and a night-mode set, on a network
 * node and mirrors each group into its own DataTable in FeatureData. Each public entry point
 * clears that group's table and queues a delegate; writes also validate their input first and
 * throw before anything is cleared or queued. A queued read issues one memory-bank read per field,
 * each routed to a parse callback. The callback fills a shared buffer object and appends one table
 * row once the group's last field has been parsed. A queued write unlocks the group's bank, writes
 * each field as a single byte, writes a command entry and locks the bank again.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CommLayer;

using CommLayerInterface;

using FeatureActiLume;
using FeatureActiLume.Scripts;

using FeatureGenerics;
using FeatureGenerics.Scripts;

using NetworkLayout;

using Utility;

class ActiLumeWiredFeatureScript : FeatureScript
{
    private const UInt16 CONTROLS_COMMAND_ENTRY_MB = 0x643D;

    private const byte AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD = 0x6F;
    private const Byte CONTROLS_DYNAMIC_SETTINGS = 0x6b;
    private const ushort FEATURE_MB = 0x643F;

    private const byte REGION = 0x04;
    private const byte APPLICATION_MODE = 0x05;
    private const byte CALIBRATED_SETPOINT = 0x06;
    private const byte IR_GROUP_ADDR = 0x09;
    private const byte OCCUPANCY_SHARING = 0x0A;

    private const byte CONFIGURATION = 0x0B;
    private const byte PRESENCE_SENSOR_SENSITIVITY = 0x0C;
    private const byte LOCAL_DAYLIGHT_SENSING = 0x0E;
    private const byte LOCAL_PRESENCE_SENSING = 0x0F;

    private const byte OUTPUT_CONFIGURATION = 0x11;
    private const byte DALI_OCCUPANCY_REPORTING = 0x12;

    // Night Mode
    private const UInt16 NIGHT_MODE_MB = 0x6407;
    private const byte NIGHT_MODE_HOLD_TIME = 0x04;
    private const byte NIGHT_MODE_PROLONG_TIME = 0x05;
    private const byte NIGHT_MODE_BACKGROUND_LEVEL = 0x06;

    /// <summary>
    /// Shared between a queued read and its parse callbacks: QueueGeneralRead and
    /// QueueNightModeRead replace these with fresh objects, and the callbacks write into whichever
    /// object the field holds when each reply is parsed.
    /// </summary>
    private ActiLumeWiredGeneralData _generalDataReadBuffer;
    private ActiLumeWiredNightModeData _nightModeDataReadBuffer;

    internal ActiLumeWiredFeatureScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Column order here must match the argument order in AddGeneralDataRow, because
        // DataRowCollection.Add(params object[]) assigns values by position, not by name.
        var dlwGeneral = new DataTable(FeatureSet.ActiLumeWiredGeneral.Values);
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Configuration, typeof (Int32));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Mode, typeof (Int32));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.IrChannel, typeof (Int32));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Region, typeof (Int32));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.OccupancySharing, typeof (Int32));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing, typeof (Boolean));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing, typeof (Boolean));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity, typeof (Int32));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.CalibratedSetpoint, typeof (Int32));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.SendHvacMessages, typeof (Boolean));
        dlwGeneral.Columns.Add(FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting, typeof (Boolean));
        FeatureData.Add(FeatureSet.ActiLumeWiredGeneral.Values, dlwGeneral);

        // Night-mode columns are hold time, background level, prolong time; AddNightModeDataRow
        // passes its values in this same order.
        var dlwNightMode = new DataTable(FeatureSet.ActiLumeWiredGeneral.NightModeValues);
        dlwNightMode.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeHoldTime, typeof (Int32));
        dlwNightMode.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeBackgroundLevel, typeof (Int32));
        dlwNightMode.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeProlongTime, typeof (Int32));
        FeatureData.Add(FeatureSet.ActiLumeWiredGeneral.NightModeValues, dlwNightMode);
    }

    /// <summary>
    /// Lists the two banks this script touches: general settings come from ConstantTable.arr(64)
    /// and night-mode settings from ConstantTable.arr(65).
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
            {
                (UInt16)ConstantTable.arr(64),
                (UInt16)ConstantTable.arr(65)
            };
    }

    internal void QueueGeneralRead(NetworkNode node)
    {
        // Emptying the table and starting a new buffer before queueing means the table shows no
        // row until every field of this read has been parsed, and no values carry over from an
        // earlier read.
        FeatureData[FeatureSet.ActiLumeWiredGeneral.Values].Clear();
        _generalDataReadBuffer = new ActiLumeWiredGeneralData();

        // The read runs later through QueueAction; the table key and ReadWriteStatus.Read tag it
        // with the group and direction.
        QueueAction(
            () => ReadGeneralMemoryBanks(node), 
            FeatureSet.ActiLumeWiredGeneral.Values, 
            ReadWriteStatus.Read, 
            node);
    }

    internal void QueueNightModeRead(NetworkNode node)
    {
        FeatureData[FeatureSet.ActiLumeWiredGeneral.NightModeValues].Clear();
        _nightModeDataReadBuffer = new ActiLumeWiredNightModeData();

        QueueAction(
            () => ReadNightModeMemoryBanks(node), 
            FeatureSet.ActiLumeWiredGeneral.NightModeValues, 
            ReadWriteStatus.Read, 
            node);
    }

    internal void WriteGeneralSettings(ActiLumeWiredGeneralData actiLumeWiredGeneralData, NetworkNode node)
    {
        // A null argument throws here, before the table is cleared, so existing rows stay intact.
        if(actiLumeWiredGeneralData == null)
        {
            throw new ArgumentNullException("actiLumeWiredGeneralData");
        }

        // Every range check runs before the Clear call below, so any rejected field throws and
        // leaves the table and the device untouched.
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Configuration", actiLumeWiredGeneralData.Configuration, 0, 2);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Mode", actiLumeWiredGeneralData.Mode, 1, ConstantTable.arr(33));
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Ir Channel", actiLumeWiredGeneralData.IrChannel, 0, 7);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Region", actiLumeWiredGeneralData.Region, 0, 1);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Occupancy Sharing", actiLumeWiredGeneralData.OccupancySharing, 0, 2);

        // Only the exact values 0 and 2 pass; for example 1 or 3 throws.
        if(actiLumeWiredGeneralData.PresenceSensorSensitivity != 0 && actiLumeWiredGeneralData.PresenceSensorSensitivity != 2)
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
                    "Presence Sensor Sensitivity", 
                    "0 or 4"));
        }

        // After a write the table stays empty until a new read repopulates it from the device.
        FeatureData[FeatureSet.ActiLumeWiredGeneral.Values].Clear();

        QueueAction(
            () => WriteGeneralMemoryBanks(actiLumeWiredGeneralData, node), 
            FeatureSet.ActiLumeWiredGeneral.Values, 
            ReadWriteStatus.Write, 
            node);
    }

    internal void WriteNightModeSettings(ActiLumeWiredNightModeData nightModeData, NetworkNode node)
    {
        if(nightModeData == null)
        {
            throw new ArgumentNullException("nightModeData");
        }

        // Accepts hold times 1 through 8; 0 or 9 throws.
        if(nightModeData.HoldTime < 1 || nightModeData.HoldTime > 8)
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
                    "Hold Time", 
                    "2 - 11"));
        }

        // Passes 0 through 6, plus the single extra value ConstantTable.arr(20); for example 7
        // throws unless it equals that value.
        if((nightModeData.ProlongTime < 0 || nightModeData.ProlongTime > 6) && nightModeData.ProlongTime != ConstantTable.arr(20))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
                    "Prolong Time", 
                    "0 - 10 or 20"));
        }

        // Accepts 0 through 7; anything else throws before the Clear below.
        if(nightModeData.BackgroundLevel < 0 || nightModeData.BackgroundLevel > 7)
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
                    "Background Level", 
                    "0 - 9"));
        }

        FeatureData[FeatureSet.ActiLumeWiredGeneral.NightModeValues].Clear();

        QueueAction(
            () => WriteNightModeMemoryBanks(nightModeData, node), 
            FeatureSet.ActiLumeWiredGeneral.NightModeValues, 
            ReadWriteStatus.Write, 
            node);
    }

    protected void AddGeneralDataRow(ActiLumeWiredGeneralData actiLumeWiredGeneralData)
    {
        // Called only from ParseGeneralMessage once the last general field is parsed, so each
        // completed read adds exactly one row.
        DataRowCollection rows = FeatureData[FeatureSet.ActiLumeWiredGeneral.Values].Rows;
        rows.Add(
            actiLumeWiredGeneralData.Configuration,
            actiLumeWiredGeneralData.Mode,
            actiLumeWiredGeneralData.IrChannel,
            actiLumeWiredGeneralData.Region,
            actiLumeWiredGeneralData.OccupancySharing,
            actiLumeWiredGeneralData.LocalDaylightSensing,
            actiLumeWiredGeneralData.LocalPresenceSensing,
            actiLumeWiredGeneralData.PresenceSensorSensitivity,
            actiLumeWiredGeneralData.CalibratedSetpoint,
            actiLumeWiredGeneralData.SendHvacMessages,
            actiLumeWiredGeneralData.DaliOccupancyReporting);
    }

    protected void AddNightModeDataRow(ActiLumeWiredNightModeData nightModeData)
    {
        // Called from ParseNightModeMessage when the background level arrives, the last of the
        // three night-mode reads issued.
        DataRowCollection rows = FeatureData[FeatureSet.ActiLumeWiredGeneral.NightModeValues].Rows;
        rows.Add(
            nightModeData.HoldTime,
            nightModeData.BackgroundLevel,
            nightModeData.ProlongTime);
    }

    protected void ReadGeneralMemoryBanks(NetworkNode node)
    {
        // One read per field, each with its own address and length; all replies go to
        // ParseGeneralMessage, which tells them apart by message.Addr.
        ReadMemoryBank((UInt16)ConstantTable.arr(64), REGION, 1, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), APPLICATION_MODE, 1, ParseGeneralMessage, node);
        // The calibrated setpoint is the only two-byte field; ParseGeneralMessage combines both
        // bytes.
        ReadMemoryBank((UInt16)ConstantTable.arr(64), CALIBRATED_SETPOINT, 2, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), IR_GROUP_ADDR, 1, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), OCCUPANCY_SHARING, 1, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), CONFIGURATION, 1, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), PRESENCE_SENSOR_SENSITIVITY, 1, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), LOCAL_DAYLIGHT_SENSING, 1, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), LOCAL_PRESENCE_SENSING, 1, ParseGeneralMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(64), OUTPUT_CONFIGURATION, 1, ParseGeneralMessage, node);
        // DALI occupancy reporting is read last because its parse branch is the one that adds the
        // finished row; if another read were queued after it, that field would be missing from the
        // row.
        ReadMemoryBank((UInt16)ConstantTable.arr(64), DALI_OCCUPANCY_REPORTING, 1, ParseGeneralMessage, node);
    }

    protected void ReadNightModeMemoryBanks(NetworkNode node)
    {
        // The background level is read last here because its parse branch adds the night-mode row.
        ReadMemoryBank((UInt16)ConstantTable.arr(65), NIGHT_MODE_HOLD_TIME, 1, ParseNightModeMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(65), NIGHT_MODE_PROLONG_TIME, 1, ParseNightModeMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.arr(65), NIGHT_MODE_BACKGROUND_LEVEL, 1, ParseNightModeMessage, node);
    }

    protected void WriteGeneralMemoryBanks(ActiLumeWiredGeneralData actiLumeWiredGeneralData, NetworkNode node)
    {
        // The field writes sit between this unlock and the matching lock at the end of the method.
        UnlockMemoryBank((UInt16)ConstantTable.arr(64), node);
        // Each integer is cast to a single byte; the range checks in WriteGeneralSettings bound
        // most fields to small values before this cast.
        WriteMemoryBank((UInt16)ConstantTable.arr(64), REGION, new[] {(Byte)actiLumeWiredGeneralData.Region}, node);
        WriteMemoryBank((UInt16)ConstantTable.arr(64), APPLICATION_MODE, new[] {(Byte)actiLumeWiredGeneralData.Mode}, node);
        WriteMemoryBank((UInt16)ConstantTable.arr(64), IR_GROUP_ADDR, new[] { (Byte)actiLumeWiredGeneralData.IrChannel }, node);
        WriteMemoryBank((UInt16)ConstantTable.arr(64), OCCUPANCY_SHARING, new[] { (Byte)actiLumeWiredGeneralData.OccupancySharing }, node);
        WriteMemoryBank((UInt16)ConstantTable.arr(64), CONFIGURATION, new[] { (Byte)actiLumeWiredGeneralData.Configuration }, node);
        WriteMemoryBank((UInt16)ConstantTable.arr(64), PRESENCE_SENSOR_SENSITIVITY, new[] { (Byte)actiLumeWiredGeneralData.PresenceSensorSensitivity }, node);

        // Booleans are written as 1 for true and 0 for false, matching the parse side, which
        // treats only 0x01 as true.
        WriteMemoryBank(
            (UInt16)ConstantTable.arr(64),
            LOCAL_DAYLIGHT_SENSING,
            new[] {(Byte) (actiLumeWiredGeneralData.LocalDaylightSensing ? 1 : 0)},
            node);
        WriteMemoryBank(
            (UInt16)ConstantTable.arr(64),
            LOCAL_PRESENCE_SENSING,
            new[] {(Byte) (actiLumeWiredGeneralData.LocalPresenceSensing ? 1 : 0)},
            node);
        WriteMemoryBank(
            (UInt16)ConstantTable.arr(64),
            OUTPUT_CONFIGURATION,
            new[] {(Byte) (actiLumeWiredGeneralData.SendHvacMessages ? 1 : 0)},
            node);
        WriteMemoryBank(
            (UInt16)ConstantTable.arr(64), 
            DALI_OCCUPANCY_REPORTING, 
            new[] {(Byte) (actiLumeWiredGeneralData.DaliOccupancyReporting ? 1 : 0)}, 
            node);

        // Writes the value 0x01 to a command entry after all field writes and before the bank is
        // locked.
        WriteCommandEntry((UInt16)ConstantTable.arr(67), (Byte)ConstantTable.arr(50), new Byte[] { 0x01 }, node, true);

        // Locks the same bank unlocked at the start of this method.
        LockMemoryBank((UInt16)ConstantTable.arr(64), node);
    }

    protected void WriteNightModeMemoryBanks(ActiLumeWiredNightModeData nightModeData, NetworkNode node)
    {
        // Uses the same sequence as the general write: unlock, one-byte field writes, command
        // entry, lock.
        UnlockMemoryBank((UInt16)ConstantTable.arr(65), node);
        WriteMemoryBank((UInt16)ConstantTable.arr(65), NIGHT_MODE_HOLD_TIME, new[] { (Byte)nightModeData.HoldTime }, node);
        WriteMemoryBank((UInt16)ConstantTable.arr(65), NIGHT_MODE_PROLONG_TIME, new[] { (Byte)nightModeData.ProlongTime }, node);
        WriteMemoryBank((UInt16)ConstantTable.arr(65), NIGHT_MODE_BACKGROUND_LEVEL, new[] { (Byte)nightModeData.BackgroundLevel }, node);
        // A different command code is used here than in the general write, taken from
        // ConstantTable.arr(32).
        WriteCommandEntry((UInt16)ConstantTable.arr(67), (Byte)ConstantTable.arr(32), new Byte[] { 0x01 }, node, true);

        LockMemoryBank((UInt16)ConstantTable.arr(65), node);
    }

    protected void ParseGeneralMessage(CommunicationMessage message)
    {
        switch (message.Addr)
        {
            case REGION:
                _generalDataReadBuffer.Region = message.Data[0];
                break;
            case APPLICATION_MODE:
                _generalDataReadBuffer.Mode = message.Data[0];
                break;
            case CALIBRATED_SETPOINT:
                // Big-endian: the first byte is the high byte, so bytes 0x01 and 0x2C give 256 +
                // 44 = 300.
                _generalDataReadBuffer.CalibratedSetpoint = (message.Data[0] << 8) + message.Data[1];
                break;
            case IR_GROUP_ADDR:
                _generalDataReadBuffer.IrChannel = message.Data[0];
                break;
            case OCCUPANCY_SHARING:
                _generalDataReadBuffer.OccupancySharing = message.Data[0];
                break;
            case CONFIGURATION:
                _generalDataReadBuffer.Configuration = message.Data[0];
                break;
            case PRESENCE_SENSOR_SENSITIVITY:
                _generalDataReadBuffer.PresenceSensorSensitivity = message.Data[0];
                break;
            case LOCAL_DAYLIGHT_SENSING:
                // Only the exact byte 0x01 maps to true; 0x00 and any other value, such as 0x02,
                // read as false.
                _generalDataReadBuffer.LocalDaylightSensing = message.Data[0] == 0x01;
                break;
            case LOCAL_PRESENCE_SENSING:
                _generalDataReadBuffer.LocalPresenceSensing = message.Data[0] == 0x01;
                break;
            case OUTPUT_CONFIGURATION:
                _generalDataReadBuffer.SendHvacMessages = message.Data[0] == 0x01;
                break;
            case DALI_OCCUPANCY_REPORTING:
                _generalDataReadBuffer.DaliOccupancyReporting = message.Data[0] == 0x01;
                // Reaching this case completes the row, which holds whatever earlier cases have
                // stored in the buffer by then.
                AddGeneralDataRow(_generalDataReadBuffer);
                break;
        }
    }

    protected void ParseNightModeMessage(CommunicationMessage message)
    {
        switch (message.Addr)
        {
            case NIGHT_MODE_HOLD_TIME:
                _nightModeDataReadBuffer.HoldTime = message.Data[0];
                break;
            case NIGHT_MODE_PROLONG_TIME:
                _nightModeDataReadBuffer.ProlongTime = message.Data[0];
                break;
            case NIGHT_MODE_BACKGROUND_LEVEL:
                _nightModeDataReadBuffer.BackgroundLevel = message.Data[0];
                // Adds the night-mode row from the buffer, holding whatever hold and prolong times
                // have been parsed by then.
                AddNightModeDataRow(_nightModeDataReadBuffer);
                break;
        }
    }
}
