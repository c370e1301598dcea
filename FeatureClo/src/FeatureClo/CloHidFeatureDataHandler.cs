/*
 * Connects the CloHid view model to file storage and to device reads and writes. GetFeatureData
 * packs the model's enabled flag into a one-row DataTable keyed by FeatureSet.CloHid.Enabled, and
 * SetFeatureData reads that same row back into a validated clone, so the two must agree on item
 * name and column name. Device reads and writes go through ExecuteReadWriteFunction, each given a
 * lambda that queues work on the script cast to CloHidFeatureScript. When a value for the enabled
 * item arrives, HandleFeatureDataReceived writes it into the temp model rather than the live one.
 */
using System;
using System.Data;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using Utility;

using DeviceLayerInterface;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureClo
{
    internal class CloHidFeatureDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CloHidFeatureDataHandler(CloHidViewModel model)
            : base(model, FeatureSet.CloHid)
        {

        }

        #region Specialized Property
        /// <summary>
        /// Typed Model
        /// </summary>
        private CloHidViewModelData TypedModel
        {
            // The cast throws InvalidCastException if Model is not a CloHidViewModelData; the
            // constructor passes a CloHidViewModel, which derives from it.
            get { return (CloHidViewModelData)Model; }
        }


        /// <summary>
        /// Typed Temp Model
        /// </summary>
        private CloHidViewModelData TypedTempModel
        {
            // Same cast applied to TempModel, which is where HandleFeatureDataReceived stores
            // values read from the device.
            get { return (CloHidViewModelData)TempModel; }
        }

        #endregion

        #region File Data Handler Members

        /// <summary>
        /// Is data for saving calidation
        /// </summary>
        /// <returns>true if Valid</returns>
        public bool IsDataValidForSaving()
        {
            // Validity comes from the model alone; the handler adds no checks of its own here.
            return Model.IsValid;
        }

        /// <summary>
        /// Get data for saving
        /// </summary>
        /// <param name="allowSaving">Allow writing</param>
        /// <returns>Feature Data</returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The result is built before the validity check, so an invalid model still yields a
            // FeatureData with id and version but an empty ItemData.
            FeatureData result = new FeatureData(this.FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            // Check valid
            if (!Model.IsValid)
            {
                string message = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

                // After reporting, the empty result is returned rather than null.
                this.InvokeErrorMessage(message, null);

                return result;
            }

            DataTable data = new DataTable();

            // The column name equals the item name, and SetFeatureData looks up both by
            // FeatureSet.CloHid.Enabled.
            data.Columns.Add(FeatureSet.CloHid.Enabled, typeof(bool));
            // A single row holding the flag, e.g. an enabled feature saves a one-cell table
            // containing true.
            data.Rows.Add(Model.FeatureEnabled);

            FeatureItemData item = new FeatureItemData()
            {
                ItemName = FeatureSet.CloHid.Enabled,
                FeatureData = data
            };

            // Only the enabled flag is stored; Reset is not written.
            result.ItemData.Add(item.ItemName, item);

            return (result);
        }

        /// <summary>
        /// Set feature data.
        /// </summary>
        /// <param name="data">Data for setting</param>
        /// <param name="allowLoadingEnabled">Allow loading enabled</param>
        /// <param name="allowLoadingConfiguration">Allow loading configuration</param>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Validate data
            if (!data.ItemData.ContainsKey(FeatureSet.CloHid.Enabled))
            {
                // A missing Enabled item is reported and null is returned, so the caller receives
                // no model.
                string message = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);

                this.InvokeErrorMessage(message, null);

                return null;
            }

            // Set feature values
            CloHidViewModelData model = (CloHidViewModelData)TypedModel.Clone();
          
            // Get data
            FeatureItemData featureItem = data.ItemData[FeatureSet.CloHid.Enabled];

            // Only row 0 is read; an empty table makes Rows[0] throw IndexOutOfRangeException, and
            // a DBNull cell fails the bool cast.
            model.FeatureEnabled = (bool)featureItem.FeatureData.Rows[0][FeatureSet.CloHid.Enabled];

            // Validating the clone makes the returned model's IsValid reflect the loaded value.
            model.Validate();
           
            // The clone is returned; the live model is left unchanged.
            return model;
        }

        /// <summary>
        /// Read Feature Enabled
        /// </summary>
        public override void ReadEnabled()
        {
            // The read is tracked under the Enabled item; its result comes back through
            // HandleFeatureDataReceived.
            this.ExecuteReadWriteFunction(() =>
            {
                ((CloHidFeatureScript)this.Script).QueueReadEnabled(
                    this.ReadNode);
            }, FeatureSet.CloHid.Enabled);
        }

        /// <summary>
        /// Write Configuration
        /// </summary>
        public override void WriteConfiguration()
        {
            // Nothing is queued unless Reset is true, so the value passed below is always true.
            if (TypedModel.Reset.Value)
            {
                this.ExecuteReadWriteFunction(() =>
                {


                    ((CloHidFeatureScript)this.Script).QueueWriteResetEnabled(TypedModel.Reset.Value,
                    this.WriteNode);

                }, FeatureSet.CloHid.ResetEnabled);

            }
        }

        /// <summary>
        /// Write Feature Enabled
        /// </summary>
        public override void WriteEnabled()
        {
            // Sends the model's current enabled flag to WriteNode.
            this.ExecuteReadWriteFunction(() =>
            {


                ((CloHidFeatureScript)this.Script).QueueWriteEnabled(
                        this.Model.FeatureEnabled,
                        this.WriteNode);



            }, FeatureSet.CloHid.Enabled);
        }

        /// <summary>
        /// Handle data received event
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            // Any other feature name, ResetEnabled included, is ignored.
            if (featureName == FeatureSet.CloHid.Enabled)
            {
                DataTable featureData = this.Script.GetData(featureName);
                // Takes the first row of the script's collected table, the same shape as the file
                // data.
                TypedTempModel.FeatureEnabled = (bool)featureData.Rows[0][FeatureSet.CloHid.Enabled];
                // Every received enabled value also clears Reset in the temp model.
                TypedTempModel.Reset.Value = false;
            }
        }
        #endregion
    }
}
