/*
 * Reads and writes one wireless application mode's settings on an ActiLume node through two memory
 * banks, putting what it reads into two DataTables in FeatureData. Every request first writes a
 * command into the command-entry bank to pick the mode, or the mode and channel. It then reads or
 * writes bank offsets, and the whole sequence is queued as an ordered list of actions. Read
 * responses arrive one offset at a time in OnGeneralSettingsReceived or OnGroupSettingsReceived
 * and are collected in a read buffer. A table row is added only once the last field of a set has
 * arrived. Writes validate their input first, then unlock the bank, write the values, send the
 * command with a trailing 1 byte, and lock the bank again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;
using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume.ViewModelDefaults;

namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// The general settings and the group setting are kept in separate tables, each cleared before
    /// a new read or write is queued.
    /// </summary>
    class ActiLumeWirelessModeScript : FeatureScript
    {
        //Control Application Mode Settings
        internal const ushort CONTROLS_APPLICATION_MODE_SETTINGS_MB = 0x6440;

        // Control Application Channel Settings
        private const ushort CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB = 0x6441;

        /// <summary>
        /// Collects the general fields as their single-offset responses come in. QueueModeRequests
        /// replaces it before each read pass so that values from an earlier pass do not leak into
        /// the new row.
        /// </summary>
        internal ActiLumeWirelessModeGeneralData GeneralDataReadBuffer;
        /// <summary>
        /// Holds the occupancy mode until its response arrives; it is replaced after each row is
        /// added.
        /// </summary>
        private ActiLumeWirelessModeGroupData _groupDataReadBuffer;

        //Memory Bank Offsets
        private const byte HOLD_TIME = 0x04;
        /// <summary>
        /// Offsets inside the application mode settings bank. Each is read or written as one byte,
        /// except TASK_LEVEL, which holds two bytes.
        /// </summary>
        private const byte PROLONG_TIME = 0x07;
        private const byte POWER_UP = 0x09;
        private const byte BACKGROUND_LEVEL = 0xA;
        private const byte TASK_LEVEL = 0xE;
        /// <summary>
        /// With one channel, the per-channel loops in SetGroupSettings each run exactly once, for
        /// index 0, which is channel 1.
        /// </summary>
        private const int NUMBER_OF_CHANNELS = 1;
        private const int CHANNEL = 1;

        private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;
        //ActiLume Control Bytes
        const byte BASIC_CONTROL_CONFIGURATION = 0x04;
        
        /// <summary>
        /// Command codes written to the command-entry bank, to select the general mode settings and
        /// the per-channel settings.
        /// </summary>
        private const byte APPLICATION_MODE_SETTINGS_CMD = 0x70;
        private const byte APPLICATION_MODE_CHANNEL_SETTINGS_CMD = 0x71;

        /// <summary>
        /// Inclusive bounds that SetGroupSettings applies to GroupOccupancyMode.
        /// </summary>
        private const int MINIMUM_GROUP_OCCUPANCY_MODE = 0;
        private const int MAXIMUM_GROUP_OCCUPANCY_MODE = 2;

        /// <summary>
        /// Only the tables are built here; the read buffers stay null until a request method
        /// creates them.
        /// </summary>
        internal ActiLumeWirelessModeScript(ICommunicationManager commManager) : base(commManager)
        {
            var groupDataSet = new DataTable();
            var generalDataSet = new DataTable(FeatureSet.ActiLumeWirelessMode.GeneralValues);

            //general table columns
            generalDataSet.Columns.Add(FeatureSet.ActiLumeWirelessMode.HoldTimer, typeof(int));
            // Column order matters, because AddGeneralValuesRow adds values by position in this
            // same order.
            generalDataSet.Columns.Add(FeatureSet.ActiLumeWirelessMode.ProlongTimer, typeof(int));
            generalDataSet.Columns.Add(FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(int));
            generalDataSet.Columns.Add(FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(int));
            generalDataSet.Columns.Add(FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint, typeof(int));
            FeatureData.Add(FeatureSet.ActiLumeWirelessMode.GeneralValues, generalDataSet);
            groupDataSet.Columns.Add(FeatureSet.ActiLumeWirelessMode.GroupOccupancyMode, typeof(int));
            FeatureData.Add(FeatureSet.ActiLumeWirelessMode.GroupValues, groupDataSet);
        }

        /// <summary>
        /// Lists the two settings banks this script reads and writes.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { CONTROLS_APPLICATION_MODE_SETTINGS_MB, CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB };
        }

        /// <summary>
        /// The command that selects the mode is queued ahead of the reads, so the bank reflects the
        /// requested mode when it is read.
        /// </summary>
        internal void QueueModeRequests(int modeNumber, NetworkNode node)
        {
            var i = FeatureSet.ActiLumeWirelessMode.GeneralValues;

            FeatureData[i].Clear();
            GeneralDataReadBuffer = new ActiLumeWirelessModeGeneralData();

            var method = new List<Action>
            {
                () => SendCommandApplicationModeSettings(modeNumber, node),
                () => ReadGeneralBank(node)
            };
            // The actions are handed over in list order, under the general table key and flagged
            // as a read.
            QueueActions(method, i, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Queues the channel command for channel 1 ahead of the group bank read, in the same way
        /// as QueueModeRequests does for the general values.
        /// </summary>
        internal void QueueGroupRequests(int modeNumber, NetworkNode node)
        {
            var i = FeatureSet.ActiLumeWirelessMode.GroupValues;

            FeatureData[i].Clear();
            _groupDataReadBuffer = new ActiLumeWirelessModeGroupData();

            var method = new List<Action>
            {
                () => SendCommandApplicationChannelSettings(CHANNEL, modeNumber, node),
                () => ReadGroupBank(node)
            };

            QueueActions(method, i, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Validates every field before anything is queued, so invalid input leaves the table and
        /// the queue untouched.
        /// </summary>
        internal void SetGeneralSettings(ActiLumeWirelessModeGeneralData generalData, int modeNumber, NetworkNode node)
        {
            if (generalData == null)
            {
                throw new ArgumentNullException(nameof(generalData));
            }

            FeatureActiLumeUtility.ValidateValueIsWithinRange(Strings.hold_time, generalData.HoldTime,
                0,
                ActiLumeWirelessModeViewModelDefaults.MaxHoldTimer);

            FeatureActiLumeUtility.ValidateValueIsWithinRange(nameof(generalData.LightStatusOnPowerUp),
                generalData.LightStatusOnPowerUp,
                0,
                1);

            FeatureActiLumeUtility.ValidateValueIsWithinRange(Strings.prolong_time_background_level,
                generalData.ProlongTimeBackgroundLevel, 
                0, 
                ActiLumeWirelessModeViewModelDefaults.MaxBackgroundLevel);

            FeatureActiLumeUtility.ValidateValueIsWithinRange(Strings.calibrated_setpoint,
                generalData.CalibratedSetpoint, 
                0, 
                ActiLumeWirelessModeViewModelDefaults.MaxCalibratedSetpoint);

            // The prolong time is accepted if it is in 0..MaxProlongTimer or exactly equal to
            // ProlongTimerInfiniteOn. Anything between the two, or above the second, is
            // rejected.
            if (generalData.ProlongTimeTimer < 0
                || (generalData.ProlongTimeTimer > ActiLumeWirelessModeViewModelDefaults.MaxProlongTimer
                    && generalData.ProlongTimeTimer < ViewModel.ActiLumeWirelessModeData.ProlongTimerInfiniteOn)
                || generalData.ProlongTimeTimer > ViewModel.ActiLumeWirelessModeData.ProlongTimerInfiniteOn)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                  nameof(generalData.LightStatusOnPowerUp), "0, 1, 2"));
            }
            // The selection command runs first, then the buffered write, which ends by sending the
            // settings command again with its second byte set.
            var i = FeatureSet.ActiLumeWirelessMode.GeneralValues;

            FeatureData[i].Clear();
            var method = new List<Action>
            {
                () => SendCommandApplicationModeSettings(modeNumber, node),
                () => WriteGeneralDataBuffer(generalData, modeNumber, node)
            };
            QueueActions(method, i, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Takes exactly one entry per channel. Each occupancy mode must lie in 0..2; for example,
        /// 3 is rejected.
        /// </summary>
        internal void SetGroupSettings(List<ActiLumeWirelessModeGroupData> groupData, int modeNumber, NetworkNode node)
        {
            if (groupData == null)
            {
                throw new ArgumentNullException(nameof(groupData));
            }

            // Check we have the right number of channels
            if (groupData.Count != NUMBER_OF_CHANNELS)
            {
                throw new ArgumentException(string.Format(Strings.avt, NUMBER_OF_CHANNELS));
            }

            for (var index = 0; index < NUMBER_OF_CHANNELS; index = index + NUMBER_OF_CHANNELS)
            {
                if (groupData[index].GroupOccupancyMode < MINIMUM_GROUP_OCCUPANCY_MODE || groupData[index].GroupOccupancyMode > MAXIMUM_GROUP_OCCUPANCY_MODE)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                      nameof(groupData), "0, 1, 2"));
                }
            }
            var i = FeatureSet.ActiLumeWirelessMode.GroupValues;

            FeatureData[i].Clear();
            var method = new List<Action>();

            for (var index = 0; index < NUMBER_OF_CHANNELS; index += NUMBER_OF_CHANNELS)
            {
                // Channels are numbered from 1, so index 0 becomes channel 1. Copying into locals
                // gives each lambda its own channel and data.
                var channel = index + 1;
                var thisGroupData = groupData[index];
                method.Add(() => SendCommandApplicationChannelSettings(channel, modeNumber, node));
                method.Add(() => WriteGroupDataBuffer(thisGroupData, channel, modeNumber, node));
            }

            QueueActions(method, i, ReadWriteStatus.Write, node);
        }

        #region Memory Read Methods
        /// <summary>
        /// TASK_LEVEL is requested last because its response is the one that completes the row.
        /// </summary>
        internal virtual void ReadGeneralBank(NetworkNode node)
        {
            ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME, 1, (message) => OnGeneralSettingsReceived(message), node);
            ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, 1, (message) => OnGeneralSettingsReceived(message), node);
            ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP, 1, (message) => OnGeneralSettingsReceived(message), node);
            ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL, 1, (message) => OnGeneralSettingsReceived(message), node);
            ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL, 2, (message) => OnGeneralSettingsReceived(message), node);
        }

        /// <summary>
        /// Reads the single configuration byte that holds the occupancy mode.
        /// </summary>
        private void ReadGroupBank(NetworkNode node)
        {
            ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, 1, (message) => OnGroupSettingsReceived(message), node);
        }
        #endregion

        #region Memory Write Methods

        #region Conversions
        /// <summary>
        /// Dispatches on the offset the response came from. Any other offset is ignored.
        /// </summary>
        internal virtual void OnGeneralSettingsReceived(CommunicationMessage message)
        {
            //This function will call the update of the datatable whenever it has collected all of the memory banks it needs.
            switch (message.Addr)
            {
                case HOLD_TIME:
                    GeneralDataReadBuffer.HoldTime = message.Data[0];
                    return;

                case PROLONG_TIME:
                    GeneralDataReadBuffer.ProlongTimeTimer = message.Data[0];
                    return;

                case POWER_UP:
                    // Keeps only the lowest bit; for example, 0x03 gives 1.
                    GeneralDataReadBuffer.LightStatusOnPowerUp = message.Data[0] & 1;
                    return;

                case BACKGROUND_LEVEL:
                    GeneralDataReadBuffer.ProlongTimeBackgroundLevel = message.Data[0];
                    return;

                case TASK_LEVEL:
                    // The two bytes are high byte first; for example, Data 0x01, 0x2C gives 256 +
                    // 44 = 300.
                    GeneralDataReadBuffer.CalibratedSetpoint = (message.Data[0] << 8) + message.Data[1];
                    AddGeneralValuesRow(GeneralDataReadBuffer);
                    return;
            }
        }

        /// <summary>
        /// Adds a one-column row that holds the occupancy mode.
        /// </summary>
        private void AddGroupValuesRow(ActiLumeWirelessModeGroupData actiLumeModeGroupData)
        {
            var dt = FeatureData[FeatureSet.ActiLumeWirelessMode.GroupValues].Rows;
            dt.Add(actiLumeModeGroupData.GroupOccupancyMode);
        }

        private void OnGroupSettingsReceived(CommunicationMessage message)
        {
            // Responses from other offsets are ignored.
            if (message.Addr != BASIC_CONTROL_CONFIGURATION)
            {
                return;
            }

            // Keeps the low two bits; for example, 0x06 gives 2.
            _groupDataReadBuffer.GroupOccupancyMode = message.Data[0] & 3;

            AddGroupValuesRow(_groupDataReadBuffer);
            _groupDataReadBuffer = new ActiLumeWirelessModeGroupData();
        }
        #endregion

        #region Convert to Datatable
        /// <summary>
        /// Values are added by position and must follow the column order set up in the constructor.
        /// </summary>
        internal virtual void AddGeneralValuesRow(ActiLumeWirelessModeGeneralData actiLumeModeGeneralData)
        {
            var dt = FeatureData[FeatureSet.ActiLumeWirelessMode.GeneralValues].Rows;
            dt.Add(actiLumeModeGeneralData.HoldTime,
                   actiLumeModeGeneralData.ProlongTimeTimer,
                   actiLumeModeGeneralData.LightStatusOnPowerUp,
                   actiLumeModeGeneralData.ProlongTimeBackgroundLevel,
                   actiLumeModeGeneralData.CalibratedSetpoint);
        }
        #endregion

        #region FeatureScript Writing
        /// <summary>
        /// Each single-byte field is written with a byte cast, so only its low eight bits reach the
        /// node; for example, 300 would be written as 44.
        /// </summary>
        internal virtual void WriteGeneralBankValues(ActiLumeWirelessModeGeneralData generalData, NetworkNode node)
        {
            // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535. The
            // reverse on little-endian machines makes the order high byte first, matching the read
            // path: 300 gives 0x2C, 0x01, which is reversed to 0x01, 0x2C.
            var calSetpoint = BitConverter.GetBytes(Convert.ToUInt16(generalData.CalibratedSetpoint));
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(calSetpoint);
            }
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME,
                            new byte[1] { (byte)generalData.HoldTime },
                            node);
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME,
                            new byte[1] { (byte)generalData.ProlongTimeTimer },
                            node);
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP,
                            new byte[1] { (byte)generalData.LightStatusOnPowerUp },
                            node);
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL,
                            new byte[1] { (byte)generalData.ProlongTimeBackgroundLevel },
                            node);
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL,
                            calSetpoint,
                            node);
        }

        /// <summary>
        /// The bank is unlocked before the values are written and locked again after the command,
        /// so the writes happen between the two calls.
        /// </summary>
        private void WriteGeneralDataBuffer(ActiLumeWirelessModeGeneralData generalData, int modeNumber, NetworkNode node)
        {
            UnlockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
            WriteGeneralBankValues(generalData, node);

            var buffer = new byte[2];
            // The mode number is cast to byte here and truncated, whereas the selection command
            // uses Convert.ToByte, which throws above 255.
            buffer[0] = (byte)modeNumber;
            buffer[1] = 1;
            WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, buffer, node, true);

            LockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
        }

        /// <summary>
        /// Only channel 1 is accepted; any higher channel number throws before the bank is
        /// unlocked.
        /// </summary>
        private void WriteGroupDataBuffer(ActiLumeWirelessModeGroupData groupData, int group, int modeNumber, NetworkNode node)
        {
            if (group > NUMBER_OF_CHANNELS)
            {
                throw new InvalidOperationException(Strings.ayg);
            }

            var bufferValue = (byte)groupData.GroupOccupancyMode;

            UnlockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION,
                            new byte[1] { bufferValue },
                            node);

            // The command carries the channel, then the mode, then 1, in the same layout as the
            // channel selection command but with its last byte set.
            var buffer = new byte[3];
            buffer[0] = (byte)group;
            buffer[1] = (byte)modeNumber;
            buffer[2] = 1;
            WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, buffer, node, true);

            LockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
        }
        #endregion

        #region Group Data
        /// <summary>
        /// The second byte is left at zero; the write path sends this same command with that byte
        /// set to 1. Convert.ToByte throws OverflowException when the mode number is outside
        /// 0..255.
        /// </summary>
        private void SendCommandApplicationModeSettings(int modeNumber, NetworkNode node)
        {
            var buffer = new byte[2];
            buffer[0] = System.Convert.ToByte(modeNumber);
            WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, buffer, node, true);
        }

        /// <summary>
        /// The third byte stays zero. The channel and mode must each fit in a byte, or
        /// Convert.ToByte throws.
        /// </summary>
        private void SendCommandApplicationChannelSettings(int channel, int modeNumber, NetworkNode node)
        {
            var buffer = new byte[3];
            buffer[0] = System.Convert.ToByte(channel);
            buffer[1] = System.Convert.ToByte(modeNumber);
            WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, buffer, node, true);
        }
        #endregion
        #endregion
    }
}
