/*
 * Moves Self Contained Emergency settings between the view model, saved file data and the device
 * script. GetFeatureData packs the model into three named DataTables (values, battery type,
 * battery capacity), turning the byte codes for region, self-test mode and battery type into
 * strings through the defaults lookups. SetFeatureData reverses that mapping on a clone of Model
 * and validates the clone. ReadConfiguration and WriteConfiguration hand read and write callbacks
 * to the script through ExecuteReadWriteFunction, and HandleFeatureDataReceived copies the
 * device's byte values into TempModel. Model and TempModel cast the base class's models, so both
 * must be SelfContainedEmergencyViewModelData instances.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSelfContainedEmergency;
using System;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// Implementation of data handler class for displaying/saving the Self Contained Emergency feature data.
/// </summary>
internal class SelfContainedEmergencyHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="SelfContainedEmergencyHandler"/> class.
    /// </summary>
    /// <param name="viewModel">The feature view model instance.</param>
    public SelfContainedEmergencyHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.SelfContainedEmergency)
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets the model.
    /// </summary>
    private SelfContainedEmergencyViewModelData Model => (SelfContainedEmergencyViewModelData)base.Model;
    #endregion

    #region MembersPrivate
    /// <summary>
    /// Gets the temporary model.
    /// </summary>
    private SelfContainedEmergencyViewModelData TempModel => (SelfContainedEmergencyViewModelData)base.TempModel;
    #endregion

    #region MembersPublic
    #region General
    /// <summary>
    /// Validates the current view model data and returns the status
    /// indicating whether the data is valid for saving.
    /// </summary>
    /// <returns>A value indicating whether the data is valid for saving. </returns>
    public bool IsDataValidForSaving()
    {
        // Returns the model's IsValid flag as it stands; Validate is not called here.
        return Model.IsValid;
    }
    #endregion

    #region GetFeatureData
    /// <summary>
    /// Gets the feature data.
    /// </summary>
    /// <param name="allowSaving">A value indicating whether saving is allowed.</param>
    /// <returns>
    /// A feature data instance or null.
    /// </returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // This FeatureData is returned in every case. When the model is invalid or saving is not
        // allowed, it carries no item tables.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (Model.IsValid)
        {
            if (allowSaving)
            {
                // DataRowCollection.Add assigns values by position, so the column order here must
                // match the argument order in Rows.Add below. Region and self-test mode are stored
                // as the strings that RegionDefaults and SelfTestModeDefaults give for the model's
                // byte codes, while the other four columns hold the raw bytes.
                DataTable tableValues = new DataTable(FeatureSet.SelfContainedEmergency.Values);
                tableValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmOutputPowerPct, typeof(byte));
                tableValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmRegion, typeof(string));
                tableValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime, typeof(byte));
                tableValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmSelfTestMode, typeof(string));
                tableValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmFunctionTestInterval, typeof(byte));
                tableValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmDurationTestInterval, typeof(byte));

                // Adding row
                tableValues.Rows.Add(Model.EmOutputPowerPct.Value,
                                    SelfContainedEmergencyViewModelDefaults.RegionDefaults[Model.EmRegion.Value],
                                    Model.EmDurationTestAcceptTime.Value,
                                    SelfContainedEmergencyViewModelDefaults.SelfTestModeDefaults[Model.EmSelfTestMode.Value],
                                    Model.EmFunctionTestInterval.Value,
                                    Model.EmDurationTestInterval.Value);

                FeatureItemData featureItemDataValues = new FeatureItemData()
                {
                    ItemName = FeatureSet.SelfContainedEmergency.Values,
                    FeatureData = tableValues
                };

                // Battery type gets its own single-column table, holding the string mapped from
                // the model's byte code in BatteryTypeDefaults.
                DataTable tableEmBatteryType = new DataTable(FeatureSet.SelfContainedEmergency.EmBatteryType);
                tableEmBatteryType.Columns.Add(FeatureSet.SelfContainedEmergency.EmBatteryType, typeof(string));
                tableEmBatteryType.Rows.Add(SelfContainedEmergencyViewModelDefaults.BatteryTypeDefaults[Model.EmBatteryType.Value]);

                FeatureItemData featureItemDataEmBatteryType = new FeatureItemData()
                {
                    ItemName = FeatureSet.SelfContainedEmergency.EmBatteryType,
                    FeatureData = tableEmBatteryType
                };

                // Capacity is saved as the text from Model.GetBatteryCapacity; SetFeatureData
                // turns that text back into a byte through GetBatteryCapacityOptions.
                DataTable tableEmBatteryCapacity = new DataTable(FeatureSet.SelfContainedEmergency.EmBatteryCapacity);
                tableEmBatteryCapacity.Columns.Add(FeatureSet.SelfContainedEmergency.EmBatteryCapacity, typeof(string));
                tableEmBatteryCapacity.Rows.Add(Model.GetBatteryCapacity());

                FeatureItemData featureItemDataEmBatteryCapacity = new FeatureItemData()
                {
                    ItemName = FeatureSet.SelfContainedEmergency.EmBatteryCapacity,
                    FeatureData = tableEmBatteryCapacity
                };

                // The three items are keyed by their ItemName, and these are the same three keys
                // that SetFeatureData reads back.
                data.ItemData.Add(featureItemDataValues.ItemName, featureItemDataValues);
                data.ItemData.Add(featureItemDataEmBatteryCapacity.ItemName, featureItemDataEmBatteryCapacity);
                data.ItemData.Add(featureItemDataEmBatteryType.ItemName, featureItemDataEmBatteryType);
            }
        }
        else
        {
            // Reports the error but still falls through to return the empty FeatureData created
            // above.
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        }

        return data;
    }
    #endregion

    #region SetFeatureData
    /// <summary>
    /// Sets the feature data.
    /// </summary>
    /// <param name="data">The feature data.</param>
    /// <param name="allowLoadingEnabled">A value indicating whether loading enabled is allowed.</param>
    /// <param name="allowLoadingConfiguration">A value indicating whether loading configuration is allowed.</param>
    /// <returns>
    /// The data handler feature view model.
    /// </returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Only the Values item is checked. When allowLoadingConfiguration is true, the battery
        // type and capacity items are indexed directly below, so the data must also contain both
        // of them.
        if (data.ItemData.ContainsKey(FeatureSet.SelfContainedEmergency.Values))
        {
            // All edits go to a clone, so Model stays unchanged and the caller receives the clone.
            // When configuration loading is not allowed, the clone of the current model is
            // validated and returned as it is.
            SelfContainedEmergencyViewModelData tempModelClone = (SelfContainedEmergencyViewModelData)Model.Clone();
            if (allowLoadingConfiguration)
            {
                string value;
                FeatureItemData featureItemDataValues = data.ItemData[FeatureSet.SelfContainedEmergency.Values];
                // Only the first row is read. The direct byte cast requires the cell to hold a
                // boxed byte, which is how GetFeatureData writes this column.
                tempModelClone.EmOutputPowerPct.Value = (byte)featureItemDataValues.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmOutputPowerPct];

                value = featureItemDataValues.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmRegion].ToString();
                // Reverse lookup that finds the key whose string equals the stored text. If no
                // entry matches, FirstOrDefault yields a default KeyValuePair, so the key type's
                // default value is assigned.
                tempModelClone.EmRegion.Value = SelfContainedEmergencyViewModelDefaults.RegionDefaults.FirstOrDefault(region => region.Value == value).Key;

                tempModelClone.EmDurationTestAcceptTime.Value = (byte)featureItemDataValues.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime];
                value = featureItemDataValues.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmSelfTestMode].ToString();
                // Same reverse lookup as the region, applied to the self-test mode strings.
                tempModelClone.EmSelfTestMode.Value = SelfContainedEmergencyViewModelDefaults.SelfTestModeDefaults.FirstOrDefault(selfTestMode => selfTestMode.Value == value).Key;

                tempModelClone.EmFunctionTestInterval.Value = (byte)featureItemDataValues.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmFunctionTestInterval];
                tempModelClone.EmDurationTestInterval.Value = (byte)featureItemDataValues.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestInterval];

                FeatureItemData featureItemDataEmBatteryType = data.ItemData[FeatureSet.SelfContainedEmergency.EmBatteryType];
                value = featureItemDataEmBatteryType.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryType].ToString();
                // Battery type text is mapped back to its key in the same way; unmatched text
                // falls back to the default key.
                tempModelClone.EmBatteryType.Value = SelfContainedEmergencyViewModelDefaults.BatteryTypeDefaults.FirstOrDefault(type => type.Value == value).Key;

                FeatureItemData featureItemDataEmBatteryCapacity = data.ItemData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity];
                value = featureItemDataEmBatteryCapacity.FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryCapacity].ToString();
                // Passes the clone, whose battery type was set just above, so the capacity text
                // can be resolved back to a byte from that model's options.
                tempModelClone.EmBatteryCapacity.Value = GetBatteryCapacityValue(tempModelClone, value);
            }

            // Validation runs on both paths, so the caller can check IsValid on the returned model
            // before using it.
            tempModelClone.Validate();
            return tempModelClone;
        }
        else
        {
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
        }

        // Reached only when the Values item is missing, after the error has been reported.
        return null;
    }
    #endregion

    #region ReadConfiguration
    /// <summary>
    /// Reads the configuration.
    /// </summary>
    public override void ReadConfiguration()
    {
        // If Script is not a SelfContainedEmergencyFeature, nothing is read and no error is
        // raised.
        SelfContainedEmergencyFeature emergencyScript = Script as SelfContainedEmergencyFeature;
        if (emergencyScript != null)
        {
            // ReadNode is passed as the callback through which the script reads its node data.
            // ExecuteReadWriteFunction runs the action under the Values feature name.
            Action readActionMethod = () => emergencyScript.ResetNodeData(ReadNode);
            ExecuteReadWriteFunction(readActionMethod, FeatureSet.SelfContainedEmergency.Values);
        }
    }
    #endregion

    #region WriteConfiguration
    /// <summary>
    /// This function will write and save the  configuration.
    /// </summary>
    public override void WriteConfiguration()
    {
        SelfContainedEmergencyFeature emergencyScript = Script as SelfContainedEmergencyFeature;
        if (emergencyScript != null)
        {
            // GetValuesBytes is called inside the lambda, so the six bytes reflect Model at the
            // time ExecuteReadWriteFunction runs the action.
            Action writeValuesActionMethod = () => emergencyScript.ApplyValues(GetValuesBytes(), WriteNode);
            ExecuteReadWriteFunction(writeValuesActionMethod, FeatureSet.SelfContainedEmergency.Values);

            // Capacity is written only when manual selection is enabled, and battery type only
            // when BatteryTypeConfigurableProperty is set. Otherwise the device keeps its current
            // values for these.
            if (this.Model.EnableManualSelection)
            {
                Action writeBatteryCapacityActionMethod = () => emergencyScript.ApplyBatteryCapacity(this.Model.EmBatteryCapacity.Value, WriteNode);
                ExecuteReadWriteFunction(writeBatteryCapacityActionMethod, FeatureSet.SelfContainedEmergency.EmBatteryCapacity);
            }

            if (this.Model.BatteryTypeConfigurableProperty)
            {
                Action writeEmergencyBatteryType = () => emergencyScript.ApplyBatteryType(Model.EmBatteryType.Value, WriteNode);
                ExecuteReadWriteFunction(writeEmergencyBatteryType, FeatureSet.SelfContainedEmergency.EmBatteryType);
            }
        }
    }
    #endregion

    #region HandleFeatureDataReceived
    /// <summary>
    /// Handles the feature data received comm from the device.
    /// </summary>
    /// <param name="featureName">The feature name.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only a Values notification updates TempModel, and it then also reads the capacity and
        // battery type tables, so the script must already hold data for all three. Unlike file
        // data, region and self-test mode arrive here as raw bytes, not strings.
        if (featureName == FeatureSet.SelfContainedEmergency.Values)
        {
            var data = Script.GetData(FeatureSet.SelfContainedEmergency.Values);
            TempModel.EmOutputPowerPct.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmOutputPowerPct];
            TempModel.EmRegion.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmRegion];
            TempModel.EmDurationTestAcceptTime.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime];
            TempModel.EmSelfTestMode.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmSelfTestMode];
            TempModel.EmFunctionTestInterval.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmFunctionTestInterval];
            TempModel.EmDurationTestInterval.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmDurationTestInterval];

            data = Script.GetData(FeatureSet.SelfContainedEmergency.EmBatteryCapacity);
            TempModel.EmBatteryCapacity.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryCapacity];

            data = Script.GetData(FeatureSet.SelfContainedEmergency.EmBatteryType);
            TempModel.EmBatteryType.Value = (byte)data.Rows[0][FeatureSet.SelfContainedEmergency.EmBatteryType];
        }
    }
    #endregion
    #endregion

    private static byte GetBatteryCapacityValue(SelfContainedEmergencyViewModelData model, string capacityValue)
    {
        // Matches capacity text against the model's options. If nothing matches, the default
        // pair's Key is returned.
        var batteryCapacity = model.GetBatteryCapacityOptions().FirstOrDefault(x => x.Value == capacityValue);
        return batteryCapacity.Key;
    }

    #region Helper Methods
    /// <summary>
    /// Gets the emergency values bytes.
    /// </summary>
    /// <returns>An array of bytes filled with the current emergency settings.</returns>
    private byte[] GetValuesBytes()
    {
        // The byte positions define the layout passed to ApplyValues: 0 output power percentage, 1
        // region, 2 duration test accept time, 3 self-test mode, 4 function test interval, 5
        // duration test interval. This is the same set of values that HandleFeatureDataReceived
        // reads back from the Values table.
        byte[] values = new byte[6];
        values[0] = Model.EmOutputPowerPct.Value;
        values[1] = Model.EmRegion.Value;
        values[2] = Model.EmDurationTestAcceptTime.Value;
        values[3] = Model.EmSelfTestMode.Value;
        values[4] = Model.EmFunctionTestInterval.Value;
        values[5] = Model.EmDurationTestInterval.Value;

        return values;
    }
    #endregion
}
