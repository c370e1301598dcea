/*
 * Converts the UART feature settings between three forms: the view model, a FeatureData bundle of
 * one-row DataTables keyed by item name for file storage, and a flat byte buffer applied through a
 * MemoryBankFeature script. Loading from a file first checks that all ten items exist, then fills
 * a clone of the current model, so the live model is untouched until the caller takes the clone.
 * Saving builds the same ten tables from the live model, and script reads land in TempData rather
 * than the live model. Channel tables and the byte buffer share one convention: 255 marks a level
 * as "do nothing", which the model shows as level 100 with the matching flag set.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using System.Data;
using System.Linq;
using Utility;
using Data = System.Data;

namespace FeatureUARTControlInterface
{
    /// <summary>
    /// Channel levels use a marker value in every stored form, so the save, load and byte-encoding
    /// helpers must stay in agreement on it.
    /// </summary>
    internal class UartDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// Level placed in the model when a stored level equals the 255 marker, so the editor shows
        /// 100 beside the set "do nothing" flag.
        /// </summary>
        private const int MAX_VALUE = 100;
        /// <summary>
        /// Shift that moves the high byte of a channel address into the low byte when it is written
        /// to the buffer.
        /// </summary>
        private const int FIRST_BYTE_SHIFT = 8;
        /// <summary>
        /// Used both as the low-byte mask and as the stored marker for a "do nothing" level, so a
        /// real level of 255 cannot be told apart from the flag.
        /// </summary>
        private const int MASK_VALUE = 0xFF;


        /// <summary>
        /// Typed view of the base Model; the cast throws if the base holds a different view model
        /// type.
        /// </summary>
        private UARTViewModelData ViewModel { get { return (UARTViewModelData)Model; } }

        /// <summary>
        /// Typed view of the base TempModel; script reads in HandleFeatureDataReceived are written
        /// here, not to the live model.
        /// </summary>
        private UARTViewModelData TempData { get { return (UARTViewModelData)TempModel; } }
        /// <summary>
        /// Binds the handler to the UART feature set, which the base uses for FeatureId.
        /// </summary>
        public UartDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.UART)
        { }

        /// <summary>
        /// Reports the validity of the live model as it stands; it does not run validation itself.
        /// </summary>
        public bool IsDataValidForSaving()
        {
            return Model.IsValid;
        }
        /// <summary>
        /// Returns a validated clone built from the file data, or null after reporting an error
        /// when any of the ten items is missing.
        /// </summary>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Every later lookup indexes ItemData by name directly, so this check is what keeps
            // those lookups from throwing on an incomplete file.
            if (!ValidateFeatureId(data))
            {
                string message = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                string description = null;
                InvokeErrorMessage(message, description);
                return null;
            }
            // Working on a clone leaves the live model unchanged, so a failed or discarded load
            // costs nothing.
            var result = (UARTViewModelData)ViewModel.Clone();
            // When loading is not allowed, the clone keeps the current model's values and is only
            // revalidated.
            if (allowLoadingConfiguration)
            {
                FeatureItemData item;
                // Events stay suspended while related values change one by one, so listeners react
                // once instead of seeing half-loaded states.
                result.SuspendEvents();
                item = data.ItemData[FeatureSet.UART.NumberOfActiveChannels];
                // Each scalar item is a one-row table whose column has the same name as the item;
                // the cast throws if the stored cell is not an int.
                result.NumberOfActiveChannels.Value = (int)item.FeatureData.Rows[0][FeatureSet.UART.NumberOfActiveChannels];
                item = data.ItemData[FeatureSet.UART.ControlProtocol];
                result.ControlProtocol.Value = (int)item.FeatureData.Rows[0][FeatureSet.UART.ControlProtocol];
                item = data.ItemData[FeatureSet.UART.FailureDetectionTimeout];
                result.FailureDetectionTimeout.Value = (string)item.FeatureData.Rows[0][FeatureSet.UART.FailureDetectionTimeout];
                item = data.ItemData[FeatureSet.UART.SlaveAddress];
                result.SlaveAddress.Value = (string)item.FeatureData.Rows[0][FeatureSet.UART.SlaveAddress];
                // Only the first row of each channel table is read, matching the single parameter
                // that LoadProtocolData fills.
                LoadProtocolData(data.ItemData[FeatureSet.UART.ChannelOneSettings].FeatureData, result.ChannelOneSettings);
                LoadProtocolData(data.ItemData[FeatureSet.UART.ChannelTwoSettings].FeatureData, result.ChannelTwoSettings);
                LoadProtocolData(data.ItemData[FeatureSet.UART.ChannelThreeSettings].FeatureData, result.ChannelThreeSettings);
                LoadProtocolData(data.ItemData[FeatureSet.UART.ChannelFourSettings].FeatureData, result.ChannelFourSettings);
                LoadProtocolData(data.ItemData[FeatureSet.UART.ChannelFiveSettings].FeatureData, result.ChannelFiveSettings);
                LoadProtocolData(data.ItemData[FeatureSet.UART.ChannelSixSettings].FeatureData, result.ChannelSixSettings);
                result.ResumeEvents();
            }

            // Validation runs on both paths, so IsValid on the returned clone reflects the values
            // actually loaded.
            result.Validate();
            return result;
        }

        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The header is filled even on failure, so callers always get an object naming the
            // feature, id extension and version.
            var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
            // An invalid model gives the header with no items after the error is reported; a later
            // load of that data would then fail the ten-item check.
            if (!ViewModel.IsValid)
            {
                string message = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
                string description = null;
                InvokeErrorMessage(message, description);
                return data;
            }

            // With saving not allowed the result carries only the header, which the same ten-item
            // check would also reject.
            if (allowSaving)
            {
                // Each scalar becomes a table with one column and one row, both named after the
                // item, which is the shape SetFeatureData reads back.
                var numberOfActiveChannelsDataTable = new Data.DataTable(FeatureSet.UART.NumberOfActiveChannels);
                numberOfActiveChannelsDataTable.Columns.Add(FeatureSet.UART.NumberOfActiveChannels, typeof(int));
                numberOfActiveChannelsDataTable.Rows.Add(ViewModel.NumberOfActiveChannels.Value);
                var numberOfActiveChannelsItem = new FeatureItemData { ItemName = FeatureSet.UART.NumberOfActiveChannels, FeatureData = numberOfActiveChannelsDataTable };
                data.ItemData.Add(numberOfActiveChannelsItem.ItemName, numberOfActiveChannelsItem);
                var controlProtocoltDataTable = new Data.DataTable(FeatureSet.UART.ControlProtocol);
                controlProtocoltDataTable.Columns.Add(FeatureSet.UART.ControlProtocol, typeof(int));
                controlProtocoltDataTable.Rows.Add(ViewModel.ControlProtocol.Value);
                var controlProtocolItem = new FeatureItemData { ItemName = FeatureSet.UART.ControlProtocol, FeatureData = controlProtocoltDataTable };
                data.ItemData.Add(controlProtocolItem.ItemName, controlProtocolItem);
                var failureDetectionTimeoutDataTable = new Data.DataTable(FeatureSet.UART.FailureDetectionTimeout);
                failureDetectionTimeoutDataTable.Columns.Add(FeatureSet.UART.FailureDetectionTimeout, typeof(string));
                failureDetectionTimeoutDataTable.Rows.Add(ViewModel.FailureDetectionTimeout.Value);
                var failureDetectionTimeoutItem = new FeatureItemData { ItemName = FeatureSet.UART.FailureDetectionTimeout, FeatureData = failureDetectionTimeoutDataTable };
                data.ItemData.Add(failureDetectionTimeoutItem.ItemName, failureDetectionTimeoutItem);
                var slaveAddressDataTable = new Data.DataTable(FeatureSet.UART.SlaveAddress);
                slaveAddressDataTable.Columns.Add(FeatureSet.UART.SlaveAddress, typeof(string));
                slaveAddressDataTable.Rows.Add(ViewModel.SlaveAddress.Value);
                var slaveAddressItem = new FeatureItemData { ItemName = FeatureSet.UART.SlaveAddress, FeatureData = slaveAddressDataTable };
                data.ItemData.Add(slaveAddressItem.ItemName, slaveAddressItem);
                // Each channel table gets its columns and rows from SaveChannelData, in the column
                // order LoadProtocolData reads by position.
                var uartChannelOneSettingsDataTable = new Data.DataTable(FeatureSet.UART.ChannelOneSettings);
                SaveChannelData(uartChannelOneSettingsDataTable, ViewModel.ChannelOneSettings);
                var uartChannelOneSettingsItem = new FeatureItemData { ItemName = FeatureSet.UART.ChannelOneSettings, FeatureData = uartChannelOneSettingsDataTable };
                data.ItemData.Add(uartChannelOneSettingsItem.ItemName, uartChannelOneSettingsItem);
                var uartChannelTwoSettingsDataTable = new Data.DataTable(FeatureSet.UART.ChannelTwoSettings);
                SaveChannelData(uartChannelTwoSettingsDataTable, ViewModel.ChannelTwoSettings);
                var uartChannelTwoSettingsItem = new FeatureItemData { ItemName = FeatureSet.UART.ChannelTwoSettings, FeatureData = uartChannelTwoSettingsDataTable };
                data.ItemData.Add(uartChannelTwoSettingsItem.ItemName, uartChannelTwoSettingsItem);
                var uartChannelThreeSettingsDataTable = new Data.DataTable(FeatureSet.UART.ChannelThreeSettings);
                SaveChannelData(uartChannelThreeSettingsDataTable, ViewModel.ChannelThreeSettings);
                var uartChannelThreeSettingsItem = new FeatureItemData { ItemName = FeatureSet.UART.ChannelThreeSettings, FeatureData = uartChannelThreeSettingsDataTable };
                data.ItemData.Add(uartChannelThreeSettingsItem.ItemName, uartChannelThreeSettingsItem);
                var uartChannelFourSettingsDataTable = new Data.DataTable(FeatureSet.UART.ChannelFourSettings);
                SaveChannelData(uartChannelFourSettingsDataTable, ViewModel.ChannelFourSettings);
                var uartChannelFourSettingsItem = new FeatureItemData { ItemName = FeatureSet.UART.ChannelFourSettings, FeatureData = uartChannelFourSettingsDataTable };
                data.ItemData.Add(uartChannelFourSettingsItem.ItemName, uartChannelFourSettingsItem);
                var uartChannelFiveSettingsDataTable = new Data.DataTable(FeatureSet.UART.ChannelFiveSettings);
                SaveChannelData(uartChannelFiveSettingsDataTable, ViewModel.ChannelFiveSettings);
                var uartChannelFiveSettingsItem = new FeatureItemData { ItemName = FeatureSet.UART.ChannelFiveSettings, FeatureData = uartChannelFiveSettingsDataTable };
                data.ItemData.Add(uartChannelFiveSettingsItem.ItemName, uartChannelFiveSettingsItem);
                var uartChannelSixSettingsDataTable = new Data.DataTable(FeatureSet.UART.ChannelSixSettings);
                SaveChannelData(uartChannelSixSettingsDataTable, ViewModel.ChannelSixSettings);
                var uartChannelSixSettingsItem = new FeatureItemData { ItemName = FeatureSet.UART.ChannelSixSettings, FeatureData = uartChannelSixSettingsDataTable };
                data.ItemData.Add(uartChannelSixSettingsItem.ItemName, uartChannelSixSettingsItem);
            }
            return data;
        }


        /// <summary>
        /// Runs ClearData on the read node inside the base wrapper, tagged with the Values name
        /// that HandleFeatureDataReceived checks for.
        /// </summary>
        public override void ReadConfiguration()
        {
            var uartScript = (MemoryBankFeature)Script;
            ExecuteReadWriteFunction(() => uartScript.ClearData(ReadNode), FeatureSet.UART.Values);
        }

        /// <summary>
        /// Encodes the live model, not TempData, into the buffer and applies it to the write node
        /// inside the same base wrapper.
        /// </summary>
        public override void WriteConfiguration()
        {
            var uartScript = (MemoryBankFeature)Script;
            ExecuteReadWriteFunction(() => uartScript.ApplyValues(GetBytes(ViewModel), WriteNode), FeatureSet.UART.Values);
        }

        /// <summary>
        /// Handles only the Values name; any other name is ignored and TempData keeps its previous
        /// contents.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            var data = new Data.DataTable();
            if (featureName == FeatureSet.UART.Values)
            {
                data = Script.GetData(FeatureSet.UART.NumberOfActiveChannels);
                // Field<int> throws if the cell is null or not an int, so the script's tables must
                // match the types used in the file format.
                TempData.NumberOfActiveChannels.Value = data.Rows[0].Field<int>(FeatureSet.UART.NumberOfActiveChannels);
                data = Script.GetData(FeatureSet.UART.ControlProtocol);
                TempData.ControlProtocol.Value = data.Rows[0].Field<int>(FeatureSet.UART.ControlProtocol);
                data = Script.GetData(FeatureSet.UART.FailureDetectionTimeout);
                TempData.FailureDetectionTimeout.Value = data.Rows[0].Field<string>(FeatureSet.UART.FailureDetectionTimeout);
                data = Script.GetData(FeatureSet.UART.SlaveAddress);
                TempData.SlaveAddress.Value = data.Rows[0].Field<string>(FeatureSet.UART.SlaveAddress);
                // Channel tables from the script pass through the same 255-to-flag mapping as
                // tables loaded from a file.
                LoadProtocolData(Script.GetData(FeatureSet.UART.ChannelOneSettings), TempData.ChannelOneSettings);
                LoadProtocolData(Script.GetData(FeatureSet.UART.ChannelTwoSettings), TempData.ChannelTwoSettings);
                LoadProtocolData(Script.GetData(FeatureSet.UART.ChannelThreeSettings), TempData.ChannelThreeSettings);
                LoadProtocolData(Script.GetData(FeatureSet.UART.ChannelFourSettings), TempData.ChannelFourSettings);
                LoadProtocolData(Script.GetData(FeatureSet.UART.ChannelFiveSettings), TempData.ChannelFiveSettings);
                LoadProtocolData(Script.GetData(FeatureSet.UART.ChannelSixSettings), TempData.ChannelSixSettings);
            }
        }

        /// <summary>
        /// Checks only that all ten item names are present as keys; the data's feature id, column
        /// types and row counts are not examined.
        /// </summary>
        private static bool ValidateFeatureId(FeatureData data)
        {
            string[] featureNames =
            {
                FeatureSet.UART.NumberOfActiveChannels,
                FeatureSet.UART.ControlProtocol,
                FeatureSet.UART.FailureDetectionTimeout,
                FeatureSet.UART.SlaveAddress,
                FeatureSet.UART.ChannelOneSettings,
                FeatureSet.UART.ChannelTwoSettings,
                FeatureSet.UART.ChannelThreeSettings,
                FeatureSet.UART.ChannelFourSettings,
                FeatureSet.UART.ChannelFiveSettings,
                FeatureSet.UART.ChannelSixSettings
            };

            return featureNames.All(data.ItemData.ContainsKey);
        }

        /// <summary>
        /// Adds three int columns and one row per channel parameter; a set "do nothing" flag stores
        /// 255 in place of the level. The channel is returned unchanged.
        /// </summary>
        private ContainerParameter<UARTViewModelData.UARTChannels> SaveChannelData(Data.DataTable data, ContainerParameter<UARTViewModelData.UARTChannels> channel)
        {
            data.Columns.Add(FeatureSet.UART.PoweronLevel, typeof(int));
            data.Columns.Add(FeatureSet.UART.SystemFailureLevel, typeof(int));
            data.Columns.Add(FeatureSet.UART.ChannelAddress, typeof(int));
            channel.Parameters.ForEach(x => data.Rows.Add(x.PoweronLevelDoNothing.Value ? MASK_VALUE : x.PoweronLevel.Value,
                                                          x.SystemFailureLevelDoNothing.Value ? MASK_VALUE : x.SystemFailureLevel.Value, x.ChannelAddress.Value));
            return channel;
        }

        /// <summary>
        /// Reads the first row by column position (power-on level, failure level, address) into the
        /// first parameter. For a row (255, 40, 7): PoweronLevel becomes 100 with its flag true,
        /// SystemFailureLevel 40 with its flag false, and ChannelAddress 7.
        /// </summary>
        private ContainerParameter<UARTViewModelData.UARTChannels> LoadProtocolData(Data.DataTable data, ContainerParameter<UARTViewModelData.UARTChannels> channel)
        {
            int poweronLevel;
            int systemFailureLevel;
            // Positional access relies on SaveChannelData's column order; a table with no rows
            // throws here.
            poweronLevel = (int)data.Rows[0][0];
            systemFailureLevel = (int)data.Rows[0][1];
            channel.Parameters[0].PoweronLevel.Value = poweronLevel == MASK_VALUE ? MAX_VALUE : poweronLevel;
            channel.Parameters[0].SystemFailureLevel.Value = systemFailureLevel == MASK_VALUE ? MAX_VALUE : systemFailureLevel;
            channel.Parameters[0].ChannelAddress.Value = (int)data.Rows[0][2];
            // Flags are derived from the raw stored values, not from the levels just assigned,
            // since those hold 100 for the marker.
            channel.Parameters[0].PoweronLevelDoNothing.Value = poweronLevel == MASK_VALUE;
            channel.Parameters[0].SystemFailureLevelDoNothing.Value = systemFailureLevel == MASK_VALUE;
            return channel;
        }

        /// <summary>
        /// Lays out a 4-byte header then 4 bytes per channel: byte 0 active channels, 1 control
        /// protocol, 2 failure timeout, 3 slave address. With MaxNumberOfChannels of 6 the buffer
        /// is 4 + 24 = 28 bytes, and channel n starts at offset 4 * n.
        /// </summary>
        private byte[] GetBytes(UARTViewModelData model)
        {
            int index, address;
            byte[] bufferArray = new byte[4 + (model.MaxNumberOfChannels * 4)];
            // Channel n goes to offset 4 * n, so channel 1 starts at 4 and channel 6 at 24; slots
            // for addresses above 6 match no branch and stay zero.
            for (index = 4, address = 1;
                 address <= model.MaxNumberOfChannels; index += 4, address += 1)
            {
                if (address == 1)
                {
                    bufferArray = SaveData(index, bufferArray, model.ChannelOneSettings);
                }
                else if (address == 2)
                {
                    bufferArray = SaveData(index, bufferArray, model.ChannelTwoSettings);
                }
                else if (address == 3)
                {
                    bufferArray = SaveData(index, bufferArray, model.ChannelThreeSettings);
                }
                else if (address == 4)
                {
                    bufferArray = SaveData(index, bufferArray, model.ChannelFourSettings);
                }
                else if (address == 5)
                {
                    bufferArray = SaveData(index, bufferArray, model.ChannelFiveSettings);
                }
                else if (address == 6)
                {
                    bufferArray = SaveData(index, bufferArray, model.ChannelSixSettings);
                }
            }

            // The int casts keep only the low 8 bits, so 300 would be written as 44.
            bufferArray[0] = (byte)(model.NumberOfActiveChannels.Value);
            bufferArray[1] = (byte)(model.ControlProtocol.Value);
            // The timeout and slave address are strings parsed as decimal bytes; Convert.ToByte
            // throws on text that is not a number from 0 to 255. The order of these two writes
            // does not matter.
            bufferArray[3] = Convert.ToByte(model.SlaveAddress.Value);
            bufferArray[2] = Convert.ToByte(model.FailureDetectionTimeout.Value);
            return bufferArray;
        }

        /// <summary>
        /// Writes one channel's 4 bytes starting at the given offset: power-on level, failure
        /// level, then the address high byte and low byte.
        /// </summary>
        private byte[] SaveData(int value, byte[] data, ContainerParameter<UARTViewModelData.UARTChannels> channel)
        {
            var address = channel.Parameters[0].ChannelAddress.Value;
            // systemFailureLevel starts as the 255 marker so the next line can use it for a
            // power-on "do nothing" before it is overwritten.
            int poweronLevel, systemFailureLevel = MASK_VALUE;
            // This must run before the failure level is reassigned, or a power-on "do nothing"
            // would pick up the failure level instead of 255.
            poweronLevel = channel.Parameters[0].PoweronLevelDoNothing.Value ? systemFailureLevel : channel.Parameters[0].PoweronLevel.Value;
            systemFailureLevel = channel.Parameters[0].SystemFailureLevelDoNothing.Value ? systemFailureLevel : channel.Parameters[0].SystemFailureLevel.Value;
            data[value] = (byte)(poweronLevel);
            data[value + 1] = (byte)(systemFailureLevel);
            // The address is stored big-endian, so 0x0102 becomes bytes 0x01 then 0x02; bits above
            // 16 are dropped.
            data[value + 2] = (byte)((address >> FIRST_BYTE_SHIFT) & MASK_VALUE);
            data[value + 3] = (byte)(address & MASK_VALUE);
            return data;
        }
    }
}
