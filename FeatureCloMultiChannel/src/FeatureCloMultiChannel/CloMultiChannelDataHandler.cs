/*
 * Moves a six-channel CLO configuration between three forms: the view-model data, DataTable-based
 * feature data for files, and scene lists queued through a script for device reads and writes.
 * Saving builds one item for the enabled flag, one for the active channel count and one table per
 * channel. Loading converts the version, checks the two required items, fills a clone of the
 * model, validates it and returns the clone. Working hours are stored divided by StepValue and
 * multiplied back on load, so StepValue must not be zero. Device reads fill TempModel through
 * HandleFeatureDataReceived, and writes take their scenes from TempModel.
 */
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

namespace FeatureCloMultiChannel
{
    /// <summary>
    /// Data handler bound to FeatureSet.CloMultiChannel that serves both file save/load and device
    /// read/write for the feature.
    /// </summary>
    internal class CloMultiChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Construction

        public CloMultiChannelDataHandler(FeatureViewModel viewModel)
            : base(viewModel, FeatureSet.CloMultiChannel)
        {
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Typed view of the base model; the cast throws if the base holds a different view-model
        /// type.
        /// </summary>
        private CloMultiChannelViewModelData Model
        {
            get { return (CloMultiChannelViewModelData)base.Model; }
        }

        /// <summary>
        /// Typed view of the base temporary model, which device reads fill and device writes take
        /// their scenes from.
        /// </summary>
        private CloMultiChannelViewModelData TempModel
        {
            get { return (CloMultiChannelViewModelData)base.TempModel; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps the channel's scenes in order to script scenes through the single-scene overload,
        /// which divides working hours by StepValue.
        /// </summary>
        private List<CloScene> ConvertToCloScenes(ContainerParameter<CLOScene> containerParameter)
        {
            return (from scene in containerParameter.Parameters
                    select ConvertToCloScenes(scene)).ToList();
        }

        /// <summary>
        /// Builds a two-column table with one row per scene, in the channel's order, for saving to
        /// file.
        /// </summary>
        private FeatureGenerics.DataHandler.FeatureItemData GetContainerData(ContainerParameter<CLOScene> channel)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(FeatureSet.CloMultiChannel.WorkingHours, typeof(byte));
            dataTable.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));

            // StepValue is read from the base model through this cast, not through the Model
            // property.
            var viewModelData = (CloMultiChannelViewModel)base.Model;

            foreach (var scene in channel.Parameters)
            {
                var dataRow = dataTable.NewRow();
                // Working hours are stored as a count of steps, e.g. 120 hours with StepValue 10
                // is stored as 12; the column is typed byte, so the stored count has to fit in a
                // byte.
                dataRow[FeatureSet.CloMultiChannel.WorkingHours] = scene.WorkingHours.Value / viewModelData.StepValue;
                dataRow[FeatureSet.CloMultiChannel.DimLevel] = scene.DimLevel.Value;
                dataTable.Rows.Add(dataRow);
            }

            return new FeatureGenerics.DataHandler.FeatureItemData
            {
                FeatureData = dataTable
            };
        }

        /// <summary>
        /// Rebuilds a channel's scene list from a step-count table, the reverse of
        /// GetContainerData.
        /// </summary>
        private void SetContainerValue(DataTable table, ContainerParameter<CLOScene> channel)
        {
            // The clear happens only when the table has rows, so an empty table leaves the
            // channel's existing scenes in place.
            if (table.Rows.Count > 0)
            {
                channel.Parameters.Clear();
            }

            foreach (DataRow row in table.Rows)
            {
                // Scales the stored step count back to hours, e.g. 12 with StepValue 10 gives 120;
                // the unboxing cast to byte matches the column type written by GetContainerData.
                var workingHours = ((byte)row[FeatureSet.CloMultiChannel.WorkingHours]) * Model.StepValue;
                var dimLevel = (byte)row[FeatureSet.CloMultiChannel.DimLevel];

                // Each scene gets its step and limits from the current Model, and the Min/Max
                // ranges are set in the initializer before the values are assigned below.
                var scene = new CLOScene(Model.StepValue, Model.MaxBurningHours, Model.MaxDimLevel)
                {
                    WorkingHours =
                    {
                        Max = Model.MaxBurningHours,
                        Min = 0,
                    },

                    DimLevel =
                    {
                        Max = Model.MaxDimLevel,
                        Min = 0
                    },
                };

                scene.WorkingHours.Value = workingHours;
                scene.DimLevel.Value = dimLevel;

                channel.Parameters.Add(scene);
            }
        }

        /// <summary>
        /// Converts Feature Data from one Version to another version
        /// </summary>
        private bool ConvertFeatureDataToVersion(FeatureGenerics.DataHandler.FeatureData data, int targetVersion)
        {
            // Reports an error and returns false whenever the data cannot be brought to
            // targetVersion; true means the conversion ran without throwing.
            IFeatureConversion conversionService = new FeatureVersionConverter();

            // The converter's own check runs first; the explicit version pairs below are refused
            // even if it reports a conversion as possible.
            if (!conversionService.ConversionPossible(data, targetVersion))
            {
                // Send unsupported data version error
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion,
                                                    FeatureId, data.FeatureVersion), null);
                return false;
            }

            var errorMessages = new List<string>();

            try
            {
                // If StationVersion is V1 and PlugInVersion is V2 -> Conversion is not possible
                if (data.FeatureVersion == 1 && targetVersion == 2)
                {
                    // Conversion from V1 to V2 is not possible
                    InvokeErrorMessage(
                        string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                    return false;
                }

                // If StationVersion is V2 and PlugInVersion is V1 -> Conversion is not possible
                if (data.FeatureVersion == 2 && targetVersion == 1)
                {
                    // Conversion from V2 to V1 is not possible
                    InvokeErrorMessage(
                        string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                    return false;
                }
                // Any exception thrown while converting is caught below and turned into a
                // loaded-data-invalid error with a false result.
                conversionService.ConvertData(data, targetVersion, errorMessages);
            }
            catch (Exception)
            {
                // Data is invalid Send an error
                InvokeErrorMessage(
                    string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return false;
            }
            return true;
        }

        #endregion

        #region IFileDatahandler Implementation

        /// <summary>
        /// Saving is allowed only when the current model reports itself valid.
        /// </summary>
        public bool IsDataValidForSaving()
        {
            return Model.IsValid;
        }

        /// <summary>
        /// Serializes the current Model into keyed feature items, or returns the bare header with
        /// no items when the model is invalid.
        /// </summary>
        public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving)
        {
            var featureData = new FeatureGenerics.DataHandler.FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            // On invalid data the user gets an error, and the caller still gets a FeatureData
            // object, only without items.
            if (Model.IsValid != true)
            {
                // Send an error mesage to the user.
                var autoMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
                string customMessage = null;
                InvokeErrorMessage(autoMessage, customMessage);
                // No Save
                return featureData;
            }

            // Enabled
            var enabledData = new DataTable();
            enabledData.Columns.Add(FeatureSet.CloMultiChannel.Enabled, typeof(bool));

            // Adding a single value to the row collection creates one row holding the enabled
            // flag.
            var dataRow = enabledData.Rows;
            dataRow.Add(Model.FeatureEnabled);

            var enabledFeatureData = new FeatureGenerics.DataHandler.FeatureItemData()
            {
                ItemName = FeatureSet.CloMultiChannel.Enabled,
                FeatureData = enabledData
            };

            featureData.ItemData.Add(enabledFeatureData.ItemName, enabledFeatureData);

            // Number of Active Channels
            var noOfActiveChannels = new DataTable(FeatureSet.CloMultiChannel.NumberOfActiveChannels);
            noOfActiveChannels.Columns.Add(FeatureSet.CloMultiChannel.NumberOfActiveChannels, typeof(int));

            dataRow = noOfActiveChannels.Rows;
            // The active channel count is stored as an int in a one-row table named after the
            // item.
            dataRow.Add(Model.NumberOfActiveChannels.Value);

            var noOfActiveChannelsData = new FeatureGenerics.DataHandler.FeatureItemData()
            {
                ItemName = FeatureSet.CloMultiChannel.NumberOfActiveChannels,
                FeatureData = noOfActiveChannels
            };

            featureData.ItemData.Add(noOfActiveChannelsData.ItemName, noOfActiveChannelsData);

            // Channels
            if (Model.StepValue == 0)
            {
                throw new InvalidOperationException("StepValue should be greater than zero");
            }

            // All six channel tables are written regardless of the active channel count, each
            // under its own settings key.
            var channelOneData = GetContainerData(Model.ChannelOneSchedule);
            var finalChannelOneData = new FeatureGenerics.DataHandler.FeatureItemData
            {
                ItemName = FeatureSet.CloMultiChannel.ChannelOneSettings,
                FeatureData = channelOneData.FeatureData
            };
            featureData.ItemData.Add(finalChannelOneData.ItemName, finalChannelOneData);

            var channelTwoData = GetContainerData(Model.ChannelTwoSchedule);
            var finalChannelTwoData = new FeatureGenerics.DataHandler.FeatureItemData
            {
                ItemName = FeatureSet.CloMultiChannel.ChannelTwoSettings,
                FeatureData = channelTwoData.FeatureData
            };
            featureData.ItemData.Add(finalChannelTwoData.ItemName, finalChannelTwoData);

            var channelThreeData = GetContainerData(Model.ChannelThreeSchedule);
            var finalChannelThreeData = new FeatureGenerics.DataHandler.FeatureItemData
            {
                ItemName = FeatureSet.CloMultiChannel.ChannelThreeSettings,
                FeatureData = channelThreeData.FeatureData
            };
            featureData.ItemData.Add(finalChannelThreeData.ItemName, finalChannelThreeData);

            var channelFourData = GetContainerData(Model.ChannelFourSchedule);
            var finalChannelFourData = new FeatureGenerics.DataHandler.FeatureItemData
            {
                ItemName = FeatureSet.CloMultiChannel.ChannelFourSettings,
                FeatureData = channelFourData.FeatureData
            };
            featureData.ItemData.Add(finalChannelFourData.ItemName, finalChannelFourData);

            var channelFiveData = GetContainerData(Model.ChannelFiveSchedule);
            var finalChannelFiveData = new FeatureGenerics.DataHandler.FeatureItemData
            {
                ItemName = FeatureSet.CloMultiChannel.ChannelFiveSettings,
                FeatureData = channelFiveData.FeatureData
            };
            featureData.ItemData.Add(finalChannelFiveData.ItemName, finalChannelFiveData);

            var channelSixData = GetContainerData(Model.ChannelSixSchedule);
            var finalChannelSixData = new FeatureGenerics.DataHandler.FeatureItemData
            {
                ItemName = FeatureSet.CloMultiChannel.ChannelSixSettings,
                FeatureData = channelSixData.FeatureData
            };
            featureData.ItemData.Add(finalChannelSixData.ItemName, finalChannelSixData);

            return featureData;
        }

        /// <summary>
        /// Loads file data into a validated clone of the model and returns it; null means
        /// conversion failed or a required item was missing, and the error has already been
        /// reported.
        /// </summary>
        public FeatureViewModel SetFeatureData(FeatureGenerics.DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Conversion targets the version of the current model, so the data is read below in
            // that version's layout.
            var isDataConverted = ConvertFeatureDataToVersion(data, Model.FeatureVersion);
            if (isDataConverted == false)
            {
                return null;
            }

            FeatureGenerics.DataHandler.FeatureItemData enabledData;
            FeatureGenerics.DataHandler.FeatureItemData numberOfActiveChannels;
            // Only the enabled and channel-count items are checked here; the six channel items are
            // then read directly by key.
            if (!(data.ItemData.ContainsKey(FeatureSet.CloMultiChannel.Enabled) && data.ItemData.ContainsKey(FeatureSet.CloMultiChannel.NumberOfActiveChannels)))
            {
                string customMessage = null;
                string autoMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(autoMessage, customMessage);
                return null;
            }

            // Working on a clone keeps the live Model unchanged; the caller receives the clone to
            // apply.
            var tempClone = (CloMultiChannelViewModelData)Model.Clone();

            enabledData = data.ItemData[FeatureSet.CloMultiChannel.Enabled];
            numberOfActiveChannels = data.ItemData[FeatureSet.CloMultiChannel.NumberOfActiveChannels];

            // Both single-value items are read from their first row.
            tempClone.FeatureEnabled = (bool)enabledData.FeatureData.Rows[0][FeatureSet.CloMultiChannel.Enabled];

            // Checked before the channel tables are scaled by it; a zero step would turn every
            // stored working-hours count into zero hours.
            if (tempClone.StepValue == 0)
            {
                throw new InvalidOperationException("StepValue should be greater than zero");
            }

            tempClone.NumberOfActiveChannels.Value = (int)numberOfActiveChannels.FeatureData.Rows[0][FeatureSet.CloMultiChannel.NumberOfActiveChannels];

            // The channels are filled in fixed order, each from the settings item with its own
            // key.
            SetContainerValue(data.ItemData[FeatureSet.CloMultiChannel.ChannelOneSettings].FeatureData,
                              tempClone.ChannelOneSchedule);
            SetContainerValue(data.ItemData[FeatureSet.CloMultiChannel.ChannelTwoSettings].FeatureData,
                              tempClone.ChannelTwoSchedule);
            SetContainerValue(data.ItemData[FeatureSet.CloMultiChannel.ChannelThreeSettings].FeatureData,
                              tempClone.ChannelThreeSchedule);
            SetContainerValue(data.ItemData[FeatureSet.CloMultiChannel.ChannelFourSettings].FeatureData,
                              tempClone.ChannelFourSchedule);
            SetContainerValue(data.ItemData[FeatureSet.CloMultiChannel.ChannelFiveSettings].FeatureData,
                              tempClone.ChannelFiveSchedule);
            SetContainerValue(data.ItemData[FeatureSet.CloMultiChannel.ChannelSixSettings].FeatureData,
                              tempClone.ChannelSixSchedule);

            // Validation runs after all values are set, so the returned clone's validity reflects
            // the loaded data.
            tempClone.Validate();
            return tempClone;
        }

        #endregion

        #region Read Write Methods

        /// <summary>
        /// Hands the read of every channel value, up to MaxNumberOfChannels, to
        /// ExecuteReadWriteFunction; the results arrive through HandleFeatureDataReceived under the
        /// Values name.
        /// </summary>
        public override void ReadConfiguration()
        {
            var dataToBeRead = FeatureSet.CloMultiChannel.Values;
            Action featureAction = () => ((CloMultiChannelScript)Script).QueueReadValues(ReadNode, TempModel.MaxNumberOfChannels);

            ExecuteReadWriteFunction(featureAction, dataToBeRead);
        }

        /// <summary>
        /// Same pattern for the enabled flag alone, handled under the Enabled name when received.
        /// </summary>
        public override void ReadEnabled()
        {
            var dataToBeRead = FeatureSet.CloMultiChannel.Enabled;
            Action featureAction = () => ((CloMultiChannelScript)Script).QueueReadEnabled(ReadNode);

            ExecuteReadWriteFunction(featureAction, dataToBeRead);
        }

        /// <summary>
        /// Scene lists are built from TempModel now, while the active channel count is read from
        /// Model only when the queued action runs.
        /// </summary>
        public override void WriteConfiguration()
        {
            var dataToBeRead = FeatureSet.CloMultiChannel.Values;
            // The list order, channel one to six, is the order passed to the script.
            var listOfScenes = new List<List<CloScene>>
            {
                ConvertToCloScenes(TempModel.ChannelOneSchedule),
                ConvertToCloScenes(TempModel.ChannelTwoSchedule),
                ConvertToCloScenes(TempModel.ChannelThreeSchedule),
                ConvertToCloScenes(TempModel.ChannelFourSchedule),
                ConvertToCloScenes(TempModel.ChannelFiveSchedule),
                ConvertToCloScenes(TempModel.ChannelSixSchedule),
            };

            Action featureAction = () =>
            {
                ((CloMultiChannelScript)Script).QueueWriteValues(Model.NumberOfActiveChannels.Value, listOfScenes, TempModel.MaxNumberOfChannels, WriteNode);
            };

            ExecuteReadWriteFunction(featureAction, dataToBeRead);
        }

        /// <summary>
        /// The queued action reads Model.FeatureEnabled when it runs, not when this method is
        /// called.
        /// </summary>
        public override void WriteEnabled()
        {
            var dataToBeRead = FeatureSet.CloMultiChannel.Enabled;
            Action featureAction = () => ((CloMultiChannelScript)Script).QueueWriteEnabled(Model.FeatureEnabled, WriteNode);

            ExecuteReadWriteFunction(featureAction, dataToBeRead);
        }

        /// <summary>
        /// Applies received device data to TempModel; names other than Enabled and Values are
        /// ignored.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            if (featureName == FeatureSet.CloMultiChannel.Enabled)
            {
                var data = Script.GetData(featureName);
                TempModel.FeatureEnabled = (bool)data.Rows[0][FeatureSet.CloMultiChannel.Enabled];
            }
            else if (featureName == FeatureSet.CloMultiChannel.Values)
            {
                // For Values, the channel count is read first, and then all six channel tables,
                // each replacing its channel's scenes through SetContainerValue.
                var dataTable = Script.GetData(FeatureSet.CloMultiChannel.NumberOfActiveChannels);
                TempModel.NumberOfActiveChannels.Value = (int)dataTable.Rows[0][FeatureSet.CloMultiChannel.NumberOfActiveChannels];

                var originalDataTable = Script.GetData(FeatureSet.CloMultiChannel.ChannelOneSettings);
                SetContainerValue(originalDataTable, TempModel.ChannelOneSchedule);

                originalDataTable = Script.GetData(FeatureSet.CloMultiChannel.ChannelTwoSettings);
                SetContainerValue(originalDataTable, TempModel.ChannelTwoSchedule);

                originalDataTable = Script.GetData(FeatureSet.CloMultiChannel.ChannelThreeSettings);
                SetContainerValue(originalDataTable, TempModel.ChannelThreeSchedule);

                originalDataTable = Script.GetData(FeatureSet.CloMultiChannel.ChannelFourSettings);
                SetContainerValue(originalDataTable, TempModel.ChannelFourSchedule);

                originalDataTable = Script.GetData(FeatureSet.CloMultiChannel.ChannelFiveSettings);
                SetContainerValue(originalDataTable, TempModel.ChannelFiveSchedule);

                originalDataTable = Script.GetData(FeatureSet.CloMultiChannel.ChannelSixSettings);
                SetContainerValue(originalDataTable, TempModel.ChannelSixSchedule);
            }
        }

        /// <summary>
        /// Turns one scene into a script scene with working hours as a step count, e.g. 120 hours
        /// with StepValue 10 gives 12, and with the dim level unchanged.
        /// </summary>
        private CloScene ConvertToCloScenes(CLOScene scene)
        {
            var cScene = new CloScene(scene.WorkingHours.Value / Model.StepValue, scene.DimLevel.Value);
            return cScene;
        }

        #endregion
    }
}
