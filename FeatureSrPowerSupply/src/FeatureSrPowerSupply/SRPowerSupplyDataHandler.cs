using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Data;
using Utility;

namespace FeatureSrPowerSupply
{
    /// <summary>
    /// This class handles the data for the Sr Power Supply Feature Model
    /// </summary>
    internal class SrPowerSupplyDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the Sr Power Supply Data Handler
        /// </summary>
        /// <param name="model">The Feature Model</param>
        public SrPowerSupplyDataHandler(SrPowerSupplyViewModel model) : base(model, FeatureSet.SrPowerSupply) { }
        #endregion

        /// <summary>
        /// Gets the model, casted to <cref name="SrPowerSupplyViewModelData"/>
        /// </summary>
        private SrPowerSupplyViewModelData CastedModel
        {
            // The cast throws if the base model is not SrPowerSupplyViewModelData.
            get { return (SrPowerSupplyViewModelData)Model; }
        }

        /// <summary>
        /// Gets the temp-model, casted to <cref name="SrPowerSupplyViewModelData"/>
        /// </summary>
        private SrPowerSupplyViewModelData CastedTempModel
        {
            get { return (SrPowerSupplyViewModelData)TempModel; }
        }

        #region IFileDataHandler Members

        /// <summary>
        /// Determines if all data is in a valid format, in order to be saved for later use
        /// </summary>
        /// <returns>true, if all data is valid and can be saved, otherwise false</returns>
        public bool IsDataValidForSaving() { return Model.IsValid; }

        /// <summary>
        /// Gets an object that saves the current Model Data
        /// </summary>
        /// <param name="allowSaving">Determines if saving of configuration is allowed</param>
        /// <returns>An <cref name="object"/> as data object that can be saved</returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The feature id, id extension and version are always set, even when the model is
            // invalid.
            FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            // Invalid model data still yields a FeatureData object with the feature id and version
            // but no items, and the user is shown an error.
            if (Model.IsValid)
            {
                 // Create the data table containing the FeatureEnabled value
                DataTable enableData = new DataTable();
                    FeatureItemData enabled = new FeatureItemData()
                {
                    ItemName = FeatureSet.SrPowerSupply.Enabled,
                    FeatureData = enableData
                };
                enableData.Columns.Add(FeatureSet.SrPowerSupply.Enabled, typeof(bool));
                enableData.Rows.Add(Model.FeatureEnabled);
                featureData.ItemData.Add(enabled.ItemName, enabled);

                // Version 1 files hold only the Enabled item, so saving stops here. SetFeatureData
                // applies the same version check before reading the four option items, and the two
                // checks must stay in step.
                if (Model.FeatureVersion <= 1)
                {
                    return featureData;
                }

                if (CastedModel.HasCurrentSelect)
                {
                    DataTable srPsuCurrentSelectData = new DataTable(FeatureSet.SrPowerSupply.SrPsuCurrentSelect);
                    FeatureItemData srPsuCurrentSelect = new FeatureItemData()
                    {
                        ItemName = FeatureSet.SrPowerSupply.SrPsuCurrentSelect,
                        FeatureData = srPsuCurrentSelectData
                    };
                    srPsuCurrentSelectData.Columns.Add(FeatureSet.SrPowerSupply.SrPsuCurrentSelect, typeof(bool));
                    // HasCurrentSelect guards this item, so Value is read only when the option
                    // exists. The same pattern repeats for the other three options.
                    srPsuCurrentSelectData.Rows.Add(CastedModel.CurrentSelect.Value);
                    featureData.ItemData.Add(srPsuCurrentSelect.ItemName, srPsuCurrentSelect);
                }

                if (CastedModel.HasAutoDisable)
                {
                    DataTable srPsuAutoDisableData = new DataTable(FeatureSet.SrPowerSupply.SrPsuAutoDisable);
                    FeatureItemData srPsuAutoDisable = new FeatureItemData()
                    {
                        ItemName = FeatureSet.SrPowerSupply.SrPsuAutoDisable,
                        FeatureData = srPsuAutoDisableData
                    };
                    srPsuAutoDisableData.Columns.Add(FeatureSet.SrPowerSupply.SrPsuAutoDisable, typeof(bool));
                    srPsuAutoDisableData.Rows.Add(CastedModel.AutoDisable.Value);
                    featureData.ItemData.Add(srPsuAutoDisable.ItemName, srPsuAutoDisable);
                }

                if (CastedModel.HasHeartBeat)
                {
                    DataTable srPsuHeartBeatData = new DataTable(FeatureSet.SrPowerSupply.SrPsuHeartBeat);
                    FeatureItemData srPsuHeartBeat = new FeatureItemData()
                    {
                        ItemName = FeatureSet.SrPowerSupply.SrPsuHeartBeat,
                        FeatureData = srPsuHeartBeatData
                    };
                    srPsuHeartBeatData.Columns.Add(FeatureSet.SrPowerSupply.SrPsuHeartBeat, typeof(bool));
                    srPsuHeartBeatData.Rows.Add(CastedModel.HeartBeat.Value);
                    featureData.ItemData.Add(srPsuHeartBeat.ItemName, srPsuHeartBeat);
                }

                if (CastedModel.HasLastGasp)
                {
                    DataTable srPsuLastGaspData = new DataTable(FeatureSet.SrPowerSupply.SrPsuLastGasp);
                    FeatureItemData srPsuLastGasp = new FeatureItemData()
                    {
                        ItemName = FeatureSet.SrPowerSupply.SrPsuLastGasp,
                        FeatureData = srPsuLastGaspData
                    };
                    srPsuLastGaspData.Columns.Add(FeatureSet.SrPowerSupply.SrPsuLastGasp, typeof(bool));
                    srPsuLastGaspData.Rows.Add(CastedModel.LastGasp.Value);
                    featureData.ItemData.Add(srPsuLastGasp.ItemName, srPsuLastGasp);
                }
            }
            else
            {
                string info = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
                InvokeErrorMessage(info);
            }
            return featureData;
        }

        /// <summary>
        /// Updates the current data and loads new parameters using given feature data
        /// </summary>
        /// <param name="data">The feature data containing all necessary data</param>
        /// <param name="allowLoadingEnabled">Determines if changes of the IsEnabled flag are allowed to be loaded</param>
        /// <param name="allowLoadingConfiguration">Determines if changes of the configuration are allowed to be loaded</param>
        /// <returns>A temp-model, based on the given configuration <cref name="SrPowerSupplyViewModelData"/></returns>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // The Enabled item is the marker that this data belongs to the feature. Without it
            // nothing is loaded and null is returned.
            if (data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.Enabled))
            {
                IFeatureConversion conversion = new SrPowerSupplyConverter();
                int toVersion = Model.FeatureVersion;

                // Older file versions are upgraded to the model's version before any value is
                // read. If no conversion path exists, or the conversion throws, an error is shown
                // and null is returned, so no temp-model is produced.
                if (conversion.ConversionPossible(data, toVersion))
                {
                    List<string> log = new List<string>();
                    try
                    {
                        conversion.ConvertData(data, toVersion, log);
                    }
                    catch
                    {
                        InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                        return null;
                    }
                }
                else
                {
                    InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion));
                    return null;
                }
                // Values are loaded into a clone, so the live model is left unchanged until the
                // caller accepts the returned temp-model.
                SrPowerSupplyViewModelData tempModel = (SrPowerSupplyViewModelData)CastedModel.Clone();

                FeatureItemData enabled = data.ItemData[FeatureSet.SrPowerSupply.Enabled];
                // Each item table is expected to have a first row whose column has the item's name
                // and holds a bool. An empty table or a DBNull value throws here.
                tempModel.FeatureEnabled = (bool)enabled.FeatureData.Rows[0][FeatureSet.SrPowerSupply.Enabled];

                // From version 2 on, each of the four option items is read only when it is present
                // in the data, because on saving each item is written only when its Has flag is
                // set.
                if (Model.FeatureVersion > 1)
                {
                    if (data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuCurrentSelect))
                    {
                        enabled = data.ItemData[FeatureSet.SrPowerSupply.SrPsuCurrentSelect];
                        tempModel.CurrentSelect.Value = (bool)enabled.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuCurrentSelect];
                    }

                    if (data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuAutoDisable))
                    {
                        enabled = data.ItemData[FeatureSet.SrPowerSupply.SrPsuAutoDisable];
                        tempModel.AutoDisable.Value = (bool)enabled.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuAutoDisable];
                    }

                    if (data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuHeartBeat))
                    {
                        enabled = data.ItemData[FeatureSet.SrPowerSupply.SrPsuHeartBeat];
                        tempModel.HeartBeat.Value = (bool)enabled.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuHeartBeat];
                    }

                    if (data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuLastGasp))
                    {
                        enabled = data.ItemData[FeatureSet.SrPowerSupply.SrPsuLastGasp];
                        tempModel.LastGasp.Value = (bool)enabled.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuLastGasp];
                    }
                }

                // The temp-model is validated after all values are set, so its validity reflects
                // the loaded configuration as a whole.
                tempModel.Validate();
                return tempModel;
            }
            else
            {
                string error = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(error);
            }
            return null;
        }

        #endregion IFileDataHandler Members

        /// <summary>
        /// Read the current value of the "Enabled" parameter of the device
        /// </summary>
        public override void ReadEnabled()
        {
            // The read is queued on the node, and the result arrives later through
            // HandleFeatureDataReceived under the Enabled name.
            ExecuteReadWriteFunction(() => ((PowerSupplyScript)Script).QueueNodeUpdate(ReadNode),
                                    FeatureSet.SrPowerSupply.Enabled);
        }

        /// <summary>
        /// Configure the device with the current value of the "Enabled" parameter
        /// </summary>
        public override void WriteEnabled()
        {
            ExecuteReadWriteFunction(() => ((PowerSupplyScript)Script).QueueEnabledNodeUpdate(Model.FeatureEnabled, WriteNode),
                                    FeatureSet.SrPowerSupply.Enabled);
        }

        /// <summary>
        /// Read the current features configuration of the device
        /// </summary>
        public override void ReadConfiguration()
        {
            // The configuration is read only when the script is a monitor script. With any other
            // script this call does nothing.
            if (Script is PowerSupplyMonitorScript script)
            {
                ExecuteReadWriteFunction(() => script.ReadSrPowerSupplyData(ReadNode),
                                 FeatureSet.SrPowerSupply.Values);
            }
        }

        /// <summary>
        /// Configure the device with the current configuration data
        /// </summary>
        public override void WriteConfiguration()
        {
            // Likewise, writing is skipped unless the script is a monitor script.
            if (Script is PowerSupplyMonitorScript script)
            {
                byte[] data = new byte[4];

                // Byte positions follow the device layout, not the order the lines are written in:
                // 0 current select, 1 auto-disable, 2 heartbeat, 3 last gasp. Each flag becomes 0
                // or 1, so all four true gives { 1, 1, 1, 1 }, and only auto-disable true gives {
                // 0, 1, 0, 0 }.
                data[1] = System.Convert.ToByte(CastedModel.AutoDisable.Value);
                data[2] = System.Convert.ToByte(CastedModel.HeartBeat.Value);
                data[0] = System.Convert.ToByte(CastedModel.CurrentSelect.Value);
                data[3] = System.Convert.ToByte(CastedModel.LastGasp.Value);

                // Both this write and the configuration read are reported under the shared Values
                // name rather than any single option's name.
                ExecuteReadWriteFunction(() => script.WriteSrPowerSupplyData(data, WriteNode),
                     FeatureSet.SrPowerSupply.Values);
            }
        }

        /// <summary>
        /// Handles the <see cref="Utility.IMessageNotifyListener"/> callback by notifying the view that data has been read
        /// and updating the respective temp-model, based on given value
        /// </summary>
        /// <param name="featureName"></param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            if (featureName == FeatureSet.SrPowerSupply.Enabled)
            {
                DataTable dt = Script.GetData(featureName);
                SrPowerSupplyViewModelData temp = CastedTempModel;
                temp.FeatureEnabled = (bool)dt.Rows[0][FeatureSet.SrPowerSupply.Enabled];
            }
            else if (featureName == FeatureSet.SrPowerSupply.Values)
            {
                // A single Values notification carries all four options, each fetched from the
                // script as its own table keyed by the option name. The options are written
                // straight into the temp-model, not the live model.
                DataTable dt = Script.GetData(FeatureSet.SrPowerSupply.SrPsuCurrentSelect);
                CastedTempModel.CurrentSelect.Value = (bool)dt.Rows[0][FeatureSet.SrPowerSupply.SrPsuCurrentSelect];

                dt = Script.GetData(FeatureSet.SrPowerSupply.SrPsuAutoDisable);
                CastedTempModel.AutoDisable.Value = (bool)dt.Rows[0][FeatureSet.SrPowerSupply.SrPsuAutoDisable];

                dt = Script.GetData(FeatureSet.SrPowerSupply.SrPsuHeartBeat);
                CastedTempModel.HeartBeat.Value = (bool)dt.Rows[0][FeatureSet.SrPowerSupply.SrPsuHeartBeat];

                dt = Script.GetData(FeatureSet.SrPowerSupply.SrPsuLastGasp);
                CastedTempModel.LastGasp.Value = (bool)dt.Rows[0][FeatureSet.SrPowerSupply.SrPsuLastGasp];
            }
        }
    }
}
