/*
 * Moves the ActiLume general settings between the view-model data, a saved feature-data file and
 * the device script. GetFeatureData packs the current Model into a one-row table stored under the
 * Values item, and SetFeatureData reads such a row back into a clone of Model, validates it and
 * returns it without changing Model. ReadConfiguration and WriteConfiguration pass device reads
 * and writes to the script through the base class, and HandleFeatureDataReceived copies the row
 * the device returns into TempModel. Fade time goes into the file, and is loaded from it, only
 * when the model reports full functionality.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureActiLume.DataHandler
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Provides methods for handling data relevant to the ActiLume general feature.
    /// </summary>
    internal class ActiLumeGeneralDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Constructor

        /// <summary>
        /// Initializes an instance of ActiLumeGeneralDataHandler.
        /// </summary>
        /// <param name="viewModel">The view model to which this data handler belongs.</param>
        public ActiLumeGeneralDataHandler(ActiLumeGeneralViewModel viewModel) : base(viewModel, FeatureSet.ActiLumeGeneral)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Casts the base model to the ActiLume type; a base model of any other type makes this
        /// throw InvalidCastException.
        /// </summary>
        private ActiLumeGeneralViewModelData Model
        {
            get
            {
                return (ActiLumeGeneralViewModelData)base.Model;
            }
        }

        /// <summary>
        /// Device reads land in this temporary model rather than in Model, so received values stay
        /// apart from the edited configuration.
        /// </summary>
        private ActiLumeGeneralViewModelData TempModel
        {
            get
            {
                return (ActiLumeGeneralViewModelData)base.TempModel;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether the data in the associated view-model is valid to be saved.
        /// </summary>
        /// <returns>Returns true if the data is valid to be saved, otherwise returns false.</returns>
        public bool IsDataValidForSaving()
        {
            // This is the same flag GetFeatureData checks before it packs any values.
            return Model.IsValid;
        }

        /// <summary>
        /// Gets an object that encapsulates the data for this feature.
        /// </summary>
        /// <param name="allowSaving">Indicates whether saving is allowed.</param>
        /// <returns>Returns a FeatureData object that encapsulates the data for this feature.</returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The FeatureData is built before the validity check, so an invalid model still
            // returns an object with id, extension and version but no Values item added.
            FeatureData fd = new FeatureData(this.FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            if (!Model.IsValid)
            {
                // The caller gets the error message plus the item-less FeatureData, not null.
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
                this.InvokeErrorMessage(message);
                return fd;
            }

            FeatureItemData fid = new FeatureItemData();
            fid.FeatureData = CreateValuesData();
            // The item name doubles as the dictionary key, and it is the same key SetFeatureData
            // looks up when loading.
            fid.ItemName = FeatureSet.ActiLumeGeneral.Values;
            fd.ItemData.Add(fid.ItemName, fid);

            return fd;
        }

        /// <summary>
        /// Sets the appropriate properties of the FeatureViewModel using data from the given FeatureData instance.
        /// </summary>
        /// <param name="data">The FeatureData instance from which data is read.</param>
        /// <param name="allowLoadingEnabled">Indicates whether loading the enabled property should be allowed.</param>
        /// <param name="allowLoadingConfiguration">Indicates whether loading the configuration should be allowed.</param>
        [SuppressMessage("ReSharper", "ConstantConditionalAccessQualifier")]
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // A file without the Values item reports an error and returns null, so callers must
            // handle a null view model.
            if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeGeneral.Values))
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
                this.InvokeErrorMessage(message);
                return null;
            }

            // Loaded values go into a clone, which leaves Model unchanged whether or not the
            // caller uses the result.
            ActiLumeGeneralViewModelData tempmodel = (ActiLumeGeneralViewModelData)this.Model.Clone();

            FeatureItemData fip = data.ItemData[FeatureSet.ActiLumeGeneral.Values];
            // Only the first row is read; an empty table makes Rows[0] throw, and a missing column
            // or DBNull makes Field<T> throw for these non-nullable types.
            tempmodel.Mode.Value = fip.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.Mode);
            tempmodel.WalkTest.Value = fip.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeGeneral.WalkTest);
            tempmodel.IrChannel.Value = fip.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.IrChannel);
            tempmodel.OccupancySharing.Value = fip.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.OccupancySharing);
            tempmodel.Configuration.Value = fip.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.DaliConfig);
            tempmodel.BurnIn.Value = fip.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeGeneral.BurnIn);
            tempmodel.SendHvacMessages.Value = fip.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeGeneral.SendHvacMessages);
            tempmodel.Region.Value = fip.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.Region);
            tempmodel.CalibratedSetpoint.Value = fip.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.CalibratedSetpoint);
            // Fade time is loaded only when the model has full functionality and the column
            // exists. A file written while the flag was off has no such column and still loads,
            // and FadeTime then keeps the value cloned from Model.
            if (tempmodel.FullFunctionality && fip.FeatureData.Columns.Contains(FeatureSet.ActiLumeGeneral.FadeTime))
                tempmodel.FadeTime.Value = fip.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.FadeTime);

            // The clone is validated after every field is set, so its validity reflects the loaded
            // values as a whole.
            tempmodel.Validate();
            return tempmodel;
        }

        /// <summary>
        /// Read the configuration of the device from the device.
        /// </summary>
        public override void ReadConfiguration()
        {
            // The read is wrapped in a lambda so the base class runs the script's queue call under
            // the Values feature name, with ReadNode as the callback.
            ActiLumeGeneralScript actilumeScript = (ActiLumeGeneralScript)Script;
            ExecuteReadWriteFunction(() => actilumeScript.QueueGeneralRead(ReadNode), FeatureSet.ActiLumeGeneral.Values);
        }

        /// <summary>
        /// Writes the configuration to the device.
        /// </summary>
        public override void WriteConfiguration()
        {
            ActiLumeGeneralScript actilumeScript = (ActiLumeGeneralScript)Script;
            // CreateValueData runs inside the lambda, so Model's values are captured when the base
            // class invokes it, not when this method starts.
            ExecuteReadWriteFunction(() => actilumeScript.ValidateAndQueueWrite(CreateValueData(), WriteNode),
                FeatureSet.ActiLumeGeneral.Values);
        }

        /// <summary>
        /// Handle feature data received from the device.
        /// </summary>
        /// <param name="featureName">The name of the feature whose data was received.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            // Data is fetched for any feature name, but only the Values name is copied into
            // TempModel; other names are ignored.
            DataTable t = Script.GetData(featureName);

            if (featureName == (FeatureSet.ActiLumeGeneral.Values))
            {
                TempModel.Region.Value = t.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.Region);
                TempModel.IrChannel.Value = t.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.IrChannel);
                TempModel.CalibratedSetpoint.Value = t.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.CalibratedSetpoint);
                TempModel.BurnIn.Value = t.Rows[0].Field<bool>(FeatureSet.ActiLumeGeneral.BurnIn);
                TempModel.Configuration.Value = t.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.DaliConfig);
                TempModel.Mode.Value = t.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.Mode);
                TempModel.OccupancySharing.Value = t.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.OccupancySharing);
                TempModel.WalkTest.Value = t.Rows[0].Field<bool>(FeatureSet.ActiLumeGeneral.WalkTest);
                TempModel.SendHvacMessages.Value = t.Rows[0].Field<bool>(FeatureSet.ActiLumeGeneral.SendHvacMessages);
                // Unlike file loading, FadeTime is read here without checking FullFunctionality or
                // whether the column exists.
                TempModel.FadeTime.Value = t.Rows[0].Field<int>(FeatureSet.ActiLumeGeneral.FadeTime);
            }
        }

        /// <summary>
        /// Builds the single-row table saved to the file. Rows.Add is positional, so the order of
        /// the values must match the order of the columns added below.
        /// </summary>
        private DataTable CreateValuesData()
        {
            DataTable table = new DataTable(FeatureSet.ActiLumeGeneral.Values);
            table.Columns.Add(FeatureSet.ActiLumeGeneral.Region, typeof(int));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.Mode, typeof(int));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.CalibratedSetpoint, typeof(int));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.DaliConfig, typeof(int));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.OccupancySharing, typeof(int));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.IrChannel, typeof(int));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.BurnIn, typeof(bool));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.WalkTest, typeof(bool));
            table.Columns.Add(FeatureSet.ActiLumeGeneral.SendHvacMessages, typeof(bool));
            // With full functionality the table has ten columns and takes ten values; without it,
            // it has nine. The flag is checked again for the row so that the column count and the
            // value count stay equal.
            if (Model.FullFunctionality)
                table.Columns.Add(FeatureSet.ActiLumeGeneral.FadeTime, typeof(int));
            if (this.Model.FullFunctionality)
                table.Rows.Add(Model.Region.Value, Model.Mode.Value, Model.CalibratedSetpoint.Value, Model.Configuration.Value, Model.OccupancySharing.Value,
                    Model.IrChannel.Value, Model.BurnIn.Value, Model.WalkTest.Value, Model.SendHvacMessages.Value, Model.FadeTime.Value);
            else
                table.Rows.Add(Model.Region.Value, Model.Mode.Value, Model.CalibratedSetpoint.Value, Model.Configuration.Value, Model.OccupancySharing.Value,
                    Model.IrChannel.Value, Model.BurnIn.Value, Model.WalkTest.Value, Model.SendHvacMessages.Value);

            return table;
        }

        /// <summary>
        /// Builds the typed record for the script write. FadeTime is copied whatever
        /// FullFunctionality is, unlike the file table, and the model's Configuration is stored as
        /// DaliConfig.
        /// </summary>
        private Scripts.ActiLumeGeneralData CreateValueData()
        {
            Scripts.ActiLumeGeneralData data = new Scripts.ActiLumeGeneralData();
            data.Region = Model.Region.Value;
            data.BurnIn = Model.BurnIn.Value;
            data.WalkTest = Model.WalkTest.Value;
            data.Mode = Model.Mode.Value;
            data.DaliConfig = Model.Configuration.Value;
            data.IrChannel = Model.IrChannel.Value;
            data.SendHVACMessages = Model.SendHvacMessages.Value;
            data.CalibratedSetpoint = Model.CalibratedSetpoint.Value;
            data.OccupancySharing = Model.OccupancySharing.Value;
            data.FadeTime = Model.FadeTime.Value;
            return data;
        }
        #endregion
    }
}
