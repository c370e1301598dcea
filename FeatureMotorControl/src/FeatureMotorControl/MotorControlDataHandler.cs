/*
 * Moves the motor control settings for three axes (tilt, pan and zoom) between the feature's view
 * model and two other forms: a three-row DataTable used for file save and load, and a 30-byte
 * block written through MotorControlScriptV1. GetFeatureData and SetFeatureData convert between
 * the model and the table, with row 0 for tilt, row 1 for pan and row 2 for zoom.
 * HandleFeatureDataReceived reads the same row layout from the script's table into TempModel.
 * WriteConfiguration encodes each range with an offset as two bytes. Both script calls go through
 * ExecuteReadWriteFunction under the item name FeatureSet.MotorControl.Values.
 */
using System;
using Utility;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;
using System.Data;

namespace FeatureMotorControl
{
    /// <summary>
    /// Data handler for the MotorControl feature.
    /// </summary>
    public class MotorControlDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// Typed views of the base class's Model and TempModel; each access casts, so it throws
        /// InvalidCastException if the base holds a different view model type.
        /// </summary>
        private MotorControlViewModelData model => (MotorControlViewModelData)Model;
        private MotorControlViewModelData tempModel => (MotorControlViewModelData)TempModel;

        /// <summary>
        /// Shift that moves the high byte of a 16-bit value into the low position before it is
        /// masked.
        /// </summary>
        private const int FIRST_BYTE_SHIFT = 8;
        /// <summary>
        /// Added to every min and max range before encoding so that negative ranges become
        /// non-negative: -32000 becomes 0 and 0 becomes 32000 (0x7D00).
        /// </summary>
        private const int RANGE_OFFSET = 32000;

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorControlDataHandler"/> class.
        /// </summary>
        /// <param name="viewModel">View model root.</param>
        public MotorControlDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.MotorControl)
        {
        }

        #region [Public Methods]
        /// <summary>
        /// Indicates whether the feature data is valid for saving.
        /// </summary>
        /// <returns><c>true</c>, if the feature data is valid, <c>false</c> otherwise.</returns>
        public bool IsDataValidForSaving()
        {
            // Saving depends only on the model's own IsValid flag, the same flag GetFeatureData
            // checks.
            return model.IsValid;
        }

        /// <summary>
        /// Gets the Motor Control's feature data.
        /// </summary>
        /// <returns>The Motor Control's feature data.</returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            FeatureItemData itemData;
            // Built before the validity check so that the invalid and no-saving paths still return
            // the feature's id, extension and version, just with no item data.
            FeatureData motorData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
            if (!model.IsValid) // Model is not valid
            {
                var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
                InvokeErrorMessage(errorMessage, null);
                return motorData;
            }

            // When saving is not allowed, the header-only result is returned without any error
            // message.
            if (allowSaving)
            {
                // Columns are filled by position in Rows.Add, so the order of these Columns.Add
                // calls must match the argument order below; SetFeatureData and
                // HandleFeatureDataReceived read the same column keys.
                DataTable valuesTable = new DataTable(FeatureSet.MotorControl.Values);
                valuesTable.Columns.Add(Strings.ro, typeof(bool));
                valuesTable.Columns.Add(Strings.sl, typeof(Int32));
                valuesTable.Columns.Add(Strings.sj, typeof(Int32));
                valuesTable.Columns.Add(Strings.rp, typeof(Int32));
                valuesTable.Columns.Add(Strings.sm, typeof(Int32));
                valuesTable.Columns.Add(Strings.sk, typeof(Int32));
                valuesTable.Columns.Add(Strings.rn, typeof(Int32));

                // Row order is fixed as tilt, pan, zoom, and the readers index rows 0, 1 and 2
                // with that meaning.
                valuesTable.Rows.Add(model.EnableTilt.Value, model.MinTiltRange.Value, model.MaxTiltRange.Value, model.TiltFullRangeSteps.Value, model.MinTiltSpeed.Value, model.MaxTiltSpeed.Value, model.CurrentTiltSpeed.Value);
                valuesTable.Rows.Add(model.EnablePan.Value, model.MinPanRange.Value, model.MaxPanRange.Value, model.PanFullRangeSteps.Value, model.MinPanSpeed.Value, model.MaxPanSpeed.Value, model.CurrentPanSpeed.Value);
                valuesTable.Rows.Add(model.EnableZoom.Value, model.MinZoomRange.Value, model.MaxZoomRange.Value, model.ZoomFullRangeSteps.Value, model.MinZoomSpeed.Value, model.MaxZoomSpeed.Value, model.CurrentZoomSpeed.Value);

                itemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.MotorControl.Values,
                    FeatureData = valuesTable
                };

                // Keyed by the item name, which is the key SetFeatureData looks up.
                motorData.ItemData.Add(itemData.ItemName, itemData);
            }

            return motorData;
        }

        /// <summary>
        /// Sets the Motor Control's data.
        /// </summary>
        /// <param name="data">Data to set.</param>
        /// <param name="allowLoadingConfiguration">If <c>true</c>, the Motor Control feature configuration is loaded.</param>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Works on a clone so the live Model stays unchanged; the caller receives the new
            // model and decides what to do with it.
            MotorControlViewModelData result = (MotorControlViewModelData)Model.Clone();

            if (allowLoadingConfiguration)
            {
                var hasValues = data.ItemData.ContainsKey(FeatureSet.MotorControl.Values);
                // A file without the values item is rejected with an error message and a null
                // result instead of a model, so callers must check for null.
                if (!hasValues)
                {
                    var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                    InvokeErrorMessage(errorMessage, null);

                    return null;
                }

                var ItemData = data.ItemData[FeatureSet.MotorControl.Values];

                // Expects at least three rows in tilt, pan, zoom order, with columns holding bool
                // and Int32 values. The casts unbox, so a missing row throws, and a column of
                // another type throws InvalidCastException.
                result.EnableTilt.Value = (bool)ItemData.FeatureData.Rows[0][Strings.ro];
                result.MinTiltRange.Value = (int)ItemData.FeatureData.Rows[0][Strings.sl];
                result.MaxTiltRange.Value = (int)ItemData.FeatureData.Rows[0][Strings.sj];
                result.TiltFullRangeSteps.Value = (int)ItemData.FeatureData.Rows[0][Strings.rp];
                result.MinTiltSpeed.Value = (int)ItemData.FeatureData.Rows[0][Strings.sm];
                result.MaxTiltSpeed.Value = (int)ItemData.FeatureData.Rows[0][Strings.sk];
                result.CurrentTiltSpeed.Value = (int)ItemData.FeatureData.Rows[0][Strings.rn];

                result.EnablePan.Value = (bool)ItemData.FeatureData.Rows[1][Strings.ro];
                result.MinPanRange.Value = (int)ItemData.FeatureData.Rows[1][Strings.sl];
                result.MaxPanRange.Value = (int)ItemData.FeatureData.Rows[1][Strings.sj];
                result.PanFullRangeSteps.Value = (int)ItemData.FeatureData.Rows[1][Strings.rp];
                result.MinPanSpeed.Value = (int)ItemData.FeatureData.Rows[1][Strings.sm];
                result.MaxPanSpeed.Value = (int)ItemData.FeatureData.Rows[1][Strings.sk];
                result.CurrentPanSpeed.Value = (int)ItemData.FeatureData.Rows[1][Strings.rn];

                result.EnableZoom.Value = (bool)ItemData.FeatureData.Rows[2][Strings.ro];
                result.MinZoomRange.Value = (int)ItemData.FeatureData.Rows[2][Strings.sl];
                result.MaxZoomRange.Value = (int)ItemData.FeatureData.Rows[2][Strings.sj];
                result.ZoomFullRangeSteps.Value = (int)ItemData.FeatureData.Rows[2][Strings.rp];
                result.MinZoomSpeed.Value = (int)ItemData.FeatureData.Rows[2][Strings.sm];
                result.MaxZoomSpeed.Value = (int)ItemData.FeatureData.Rows[2][Strings.sk];
                result.CurrentZoomSpeed.Value = (Int32)ItemData.FeatureData.Rows[2][Strings.rn];
            }

            // Runs on every non-null return, including when configuration loading is switched off
            // and the clone is returned as is.
            result.Validate();

            return result; // Returns the new Motor Control model for the UI to use when updating itself
        }

        public override void ReadConfiguration()
        {
            // The read goes through ExecuteReadWriteFunction under the values item name, the same
            // name HandleFeatureDataReceived checks for.
            ExecuteReadWriteFunction(() => ((MotorControlScriptV1)Script).ReadValues(ReadNode), FeatureSet.MotorControl.Values);
        }

        public override void WriteConfiguration()
        {
            MotorControlScriptV1 motorScript = (MotorControlScriptV1)Script;

            // Ranges are shifted by RANGE_OFFSET and split big-endian, high byte first. For
            // example, a MinTiltRange of -1000 becomes 31000 = 0x7918, giving 0x79 then 0x18.
            // Full-range step counts are split the same way but without the offset.
            int maxTiltRange = model.MaxTiltRange.Value + RANGE_OFFSET;
            int minTiltRange = model.MinTiltRange.Value + RANGE_OFFSET;

            byte enableTilt = (byte)(model.EnableTilt.Value ? 0x01 : 0x00);
            byte maxTiltRangeByte1 = (byte)((maxTiltRange >> FIRST_BYTE_SHIFT) & 0xff);
            byte minTiltRangeByte1 = (byte)((minTiltRange >> FIRST_BYTE_SHIFT) & 0xff);
            byte tiltFullRangeByte1 = (byte)((model.TiltFullRangeSteps.Value >> FIRST_BYTE_SHIFT) & 0xff);
            byte maxTiltRangeByte0 = (byte)(maxTiltRange & 0xff);
            byte minTiltRangeByte0 = (byte)(minTiltRange & 0xff);
            byte tiltFullRangeByte0 = (byte)(model.TiltFullRangeSteps.Value & 0xff);

            int maxPanRange = model.MaxPanRange.Value + RANGE_OFFSET;
            int minPanRange = model.MinPanRange.Value + RANGE_OFFSET;
            byte enablePan = (byte)(model.EnablePan.Value ? 0x01 : 0x00);
            byte maxPanRangeByte0 = (byte)(maxPanRange & 0xff);
            byte minPanRangeByte0 = (byte)(minPanRange & 0xff);
            byte panFullRangeByte0 = (byte)(model.PanFullRangeSteps.Value & 0xff);
            byte maxPanRangeByte1 = (byte)((maxPanRange >> FIRST_BYTE_SHIFT) & 0xff);
            byte minPanRangeByte1 = (byte)((minPanRange >> FIRST_BYTE_SHIFT) & 0xff);
            byte panFullRangeByte1 = (byte)((model.PanFullRangeSteps.Value >> FIRST_BYTE_SHIFT) & 0xff);

            int maxZoomRange = model.MaxZoomRange.Value + RANGE_OFFSET;
            int minZoomRange = model.MinZoomRange.Value + RANGE_OFFSET;
            byte enableZoom = (byte)(model.EnableZoom.Value ? 0x01 : 0x00);
            byte maxZoomRangeByte0 = (byte)(maxZoomRange & 0xff);
            byte minZoomRangeByte0 = (byte)(minZoomRange & 0xff);
            byte zoomFullRangeByte0 = (byte)(model.ZoomFullRangeSteps.Value & 0xff);
            byte maxZoomRangeByte1 = (byte)((maxZoomRange >> FIRST_BYTE_SHIFT) & 0xff);
            byte minZoomRangeByte1 = (byte)((minZoomRange >> FIRST_BYTE_SHIFT) & 0xff);
            byte zoomFullRangeByte1 = (byte)((model.ZoomFullRangeSteps.Value >> FIRST_BYTE_SHIFT) & 0xff);

            // Ten bytes per axis, tilt then pan then zoom, 30 in all: the enable flag, min range
            // high and low, max range high and low, full-range steps high and low, then min, max
            // and current speed as single bytes. The speed casts keep only the low 8 bits, so 300
            // would be sent as 44.
            byte[] data = new byte[]
            {
                enableTilt,
                minTiltRangeByte1,
                minTiltRangeByte0,
                maxTiltRangeByte1,
                maxTiltRangeByte0,
                tiltFullRangeByte1,
                tiltFullRangeByte0,
                (byte)model.MinTiltSpeed.Value,
                (byte)model.MaxTiltSpeed.Value,
                (byte)model.CurrentTiltSpeed.Value,

                enablePan,
                minPanRangeByte1,
                minPanRangeByte0,
                maxPanRangeByte1,
                maxPanRangeByte0,
                panFullRangeByte1,
                panFullRangeByte0,
                (byte)model.MinPanSpeed.Value,
                (byte)model.MaxPanSpeed.Value,
                (byte)model.CurrentPanSpeed.Value,

                enableZoom,
                minZoomRangeByte1,
                minZoomRangeByte0,
                maxZoomRangeByte1,
                maxZoomRangeByte0,
                zoomFullRangeByte1,
                zoomFullRangeByte0,
                (byte)model.MinZoomSpeed.Value,
                (byte)model.MaxZoomSpeed.Value,
                (byte)model.CurrentZoomSpeed.Value
            };

            // The lambda captures the finished array, and the write itself runs inside
            // ExecuteReadWriteFunction under the values item name.
            ExecuteReadWriteFunction(() => motorScript.WriteValues(data, WriteNode), FeatureSet.MotorControl.Values);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            // Only the values item is handled; any other feature name leaves TempModel untouched.
            if (featureName == FeatureSet.MotorControl.Values)
            {
                // Fills TempModel rather than Model, using the same row and column layout as
                // GetFeatureData. Values are copied from the script's table as they are, and no
                // RANGE_OFFSET is subtracted here.
                var table = Script.GetData(featureName);
                tempModel.EnableTilt.Value = (bool)table.Rows[0][Strings.ro];
                tempModel.EnablePan.Value = (bool)table.Rows[1][Strings.ro];
                tempModel.EnableZoom.Value = (bool)table.Rows[2][Strings.ro];
                tempModel.MinTiltRange.Value = (Int32)table.Rows[0][Strings.sl];
                tempModel.MinPanRange.Value = (Int32)table.Rows[1][Strings.sl];
                tempModel.MinZoomRange.Value = (Int32)table.Rows[2][Strings.sl];
                tempModel.MaxTiltRange.Value = (Int32)table.Rows[0][Strings.sj];
                tempModel.MaxPanRange.Value = (Int32)table.Rows[1][Strings.sj];
                tempModel.MaxZoomRange.Value = (Int32)table.Rows[2][Strings.sj];
                tempModel.TiltFullRangeSteps.Value = (Int32)table.Rows[0][Strings.rp];
                tempModel.PanFullRangeSteps.Value = (Int32)table.Rows[1][Strings.rp];
                tempModel.ZoomFullRangeSteps.Value = (Int32)table.Rows[2][Strings.rp];
                tempModel.MinTiltSpeed.Value = (Int32)table.Rows[0][Strings.sm];
                tempModel.MinPanSpeed.Value = (Int32)table.Rows[1][Strings.sm];
                tempModel.MinZoomSpeed.Value = (Int32)table.Rows[2][Strings.sm];
                tempModel.MaxTiltSpeed.Value = (Int32)table.Rows[0][Strings.sk];
                tempModel.MaxPanSpeed.Value = (Int32)table.Rows[1][Strings.sk];
                tempModel.MaxZoomSpeed.Value = (Int32)table.Rows[2][Strings.sk];
                tempModel.CurrentTiltSpeed.Value = (Int32)table.Rows[0][Strings.rn];
                tempModel.CurrentPanSpeed.Value = (Int32)table.Rows[1][Strings.rn];
                tempModel.CurrentZoomSpeed.Value = (Int32)table.Rows[2][Strings.rn];
            }
        }


        #endregion [Public Methods]
    }
}
