/*
 * Moves the multi-configuration-mode settings between the feature's view-model data, generic
 * FeatureData tables keyed by item name, and a device script. SetFeatureData clones the current
 * Model. When configuration loading is allowed, it copies the configuration-mode byte and nine
 * mode-flag bytes from the first row of each matching table. GetFeatureData builds the reverse but
 * emits only the configuration-mode table. ReadConfiguration asks the script for two item groups,
 * HandleFeatureDataReceived copies what arrives into TempModel, and WriteConfiguration sends just
 * the configuration-mode byte. The private testValue flag links these: set during loading or
 * saving, it stops received multi-config values from being copied.
 */
using System.Data;
using System.Linq;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureGenerics;

namespace FeatureMultiConfigMode
{
    /// <summary>
    /// Binds the base handler to FeatureSet.MultiConfigMode and relies on inherited Model,
    /// TempModel, Script, ReadNode, WriteNode, FeatureId and ExecuteReadWriteFunction for its data,
    /// device access and error reporting.
    /// </summary>
    public class MultiConfigModeDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// Starts false. SetFeatureData sets it when any of the nine mode-flag items is missing
        /// from loaded data, and GetFeatureData sets it when any flag equals 1 during a save.
        /// Nothing in this class sets it back to false, so once true, MultiConfigValues
        /// notifications are ignored and TempModel keeps its earlier flag values.
        /// </summary>
        private bool testValue;

        #region Constructor(s)
        //******************************************************************************
        //                            MultiConfigModeDataHandler
        //******************************************************************************
        /// <summary>
        /// Constructor for MultiConfigModeDataHandler
        /// </summary>
        /// <param name="viewModel">The featureviewmodel on which this feature has been loaded</param>
        //******************************************************************************
        public MultiConfigModeDataHandler(FeatureViewModel viewModel) : 
            base(viewModel, FeatureSet.MultiConfigMode)
        {

        }
        #endregion


        #region Public Properties

        /// <summary>
        /// Typed view of the base Model, used as the committed data for validation, saving and
        /// writing; the cast throws InvalidCastException if the base holds some other data type.
        /// </summary>
        private MultiConfigModeViewModelData ActualData
        {
            get
            {
                return (MultiConfigModeViewModelData)this.Model;
            }
        }

        /// <summary>
        /// Typed view of the base TempModel, the object that values read back from the device are
        /// copied into.
        /// </summary>
        private MultiConfigModeViewModelData TempData
        {
            get
            {
                return (MultiConfigModeViewModelData)this.TempModel;
            }
        }
        #endregion Public Properties

        #region Public Functions

        /////////////////////////////////////////////////////////////////////////////
        //                              IsDataValidForSaving
        /// <summary>
        /// Used to verify whether the feature data is valid for saving (i.e, no invalid data is 
        /// present)
        /// </summary>
        /// <returns>True if the data is valid for saving, false otherwise</returns>
        /////////////////////////////////////////////////////////////////////////////
        public bool IsDataValidForSaving()
        {
            // Reads the same IsValid state that GetFeatureData checks through ActualData before it
            // builds any tables.
            return this.Model.IsValid;
        }


        /////////////////////////////////////////////////////////////////////////////
        //                              SetFeatureData
        /// <summary>
        /// Used to set the feature data onto this datahandler
        /// </summary>
        /// <param name="data">The data to be set</param>
        /// <param name="allowLoadingEnabled">True if the IsEnabled of the data in the argument should be loaded</param>
        /// <param name="allowLoadingConfiguration">True if the data in the argument should be loaded</param>
        /// <returns>The viewmodel loaded with the new data</returns>
        /////////////////////////////////////////////////////////////////////////////
        public FeatureViewModel SetFeatureData(
            FeatureGenerics.DataHandler.FeatureData data,
            bool allowLoadingEnabled,
            bool allowLoadingConfiguration)
        {

            // The resource string is formatted with FeatureId when loading is rejected.
            string errorString =
                FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues;

            // Only the ConfigurationMode item is required; data lacking it raises an error message
            // and yields null instead of a view-model, so callers must handle a null result.
            if (!ValidateFeatureDataForLoading(data))
            {
                base.InvokeErrorMessage(
                    string.Format(errorString, FeatureId), 
                    null);
                return null;
            }

            // Loads into a clone so ActualData stays unchanged here; the returned copy is the only
            // place the loaded values land.
            MultiConfigModeViewModelData newData = (MultiConfigModeViewModelData)ActualData.Clone();

            if (allowLoadingConfiguration)
            {
                // Events stay suspended for the ten assignments below and are turned back on by
                // ResumeEvents at the end of this block, so the two calls must stay paired.
                newData.SuspendEvents();

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.ConfigurationMode))
                {
                    // Each value comes from Rows[0] of the item's table, in a column named after
                    // the item. The cell is unboxed with (byte), so it must hold a byte: an int
                    // cell throws InvalidCastException, and a table with no rows throws
                    // IndexOutOfRangeException.
                    newData.ConfigurationMode.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.ConfigurationMode]
                        .FeatureData.Rows[0][FeatureSet.MultiConfigMode.ConfigurationMode];
                }

                // Unlike ConfigurationMode, each flag is optional: a missing key keeps the cloned
                // value and sets testValue. For example, data holding only ConfigurationMode and
                // OneOf207 leaves eight flags unchanged and sets testValue eight times, which has
                // the same effect as once.
                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf207))
                {
                    newData.OneOf207.Value =
                        (byte) data.ItemData[FeatureSet.MultiConfigMode.OneOf207].FeatureData.Rows[0][
                            FeatureSet.MultiConfigMode.OneOf207];
                }
                else
                {
                    // From here on, HandleFeatureDataReceived skips MultiConfigValues
                    // notifications for this handler instance.
                    testValue = true;
                }


                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.TwoOf207))
                {
                    newData.TwoOf207.Value =
                        (byte) data.ItemData[FeatureSet.MultiConfigMode.TwoOf207].FeatureData.Rows[0][
                            FeatureSet.MultiConfigMode.TwoOf207];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.ThreeOf207))
                {
                    newData.ThreeOf207.Value =
                        (byte) data.ItemData[FeatureSet.MultiConfigMode.ThreeOf207].FeatureData.Rows[0][
                            FeatureSet.MultiConfigMode.ThreeOf207];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.FourOf207))
                {
                    newData.FourOf207.Value =
                        (byte) data.ItemData[FeatureSet.MultiConfigMode.FourOf207].FeatureData.Rows[0][
                            FeatureSet.MultiConfigMode.FourOf207];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf209TC))
                {
                    newData.OneOf209TC.Value =
                        (byte) data.ItemData[FeatureSet.MultiConfigMode.OneOf209TC].FeatureData.Rows[0][
                            FeatureSet.MultiConfigMode.OneOf209TC];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.TwoOf209TC))
                {
                    newData.TwoOf209TC.Value =
                        (byte) data.ItemData[FeatureSet.MultiConfigMode.TwoOf209TC].FeatureData.Rows[0][
                            FeatureSet.MultiConfigMode.TwoOf209TC];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf209RGBWAF))
                {
                    newData.OneOf209RGBWAF.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.OneOf209RGBWAF]
                        .FeatureData.Rows[0][FeatureSet.MultiConfigMode.OneOf209RGBWAF];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY))
                {
                    newData.OneOf209RGBWAFPlusXY.Value = (byte)data.ItemData[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY]
                        .FeatureData.Rows[0][FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY];
                }
                else
                {
                    testValue = true;
                }

                if (data.ItemData.ContainsKey(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC))
                {
                    newData.OneOf207PlusOneOf209TC.Value =
                        (byte)
                        data.ItemData[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC].FeatureData.Rows[0][
                            FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC];
                }
                else
                {
                    testValue = true;
                }

                // Restores the events suspended above once all present items have been copied.
                newData.ResumeEvents();
            }
            // Validate runs whether or not configuration was loaded, so the returned object's
            // IsValid reflects the merged values.
            newData.Validate();
            return newData;
        }


        /////////////////////////////////////////////////////////////////////////////
        //                              GetFeatureData
        /// <summary>
        /// Used to fetch the feature data to be sent back to the model
        /// </summary>
        /// <param name="allowSaving">True if the data has to be checked for saving</param>
        /// <returns>The feature data on this datahandler</returns>
        /////////////////////////////////////////////////////////////////////////////
        public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving)
        {
            string errorString =
                FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid;

            // Created up front with FeatureId, extension and version, so even the invalid path
            // returns an object, just one with no item tables.
            var retValue = new FeatureGenerics.DataHandler.FeatureData(
                FeatureId,
                Model.FeatureIdExtension,
                Model.FeatureVersion);

            //Check if the data in the datahandler is valid for get
            if (!ActualData.IsValid)
            {
                // Invalid data is reported and the caller receives the empty FeatureData rather
                // than null.
                base.InvokeErrorMessage(
                    string.Format(errorString, FeatureId), 
                    null);
                return retValue;
            }

            // When allowSaving is false, the result carries only the identification fields and no
            // item tables.
            if (allowSaving)
            {
                #region Configuration Mode

                // The table name, the ItemData key and the column name are all the item name,
                // matching the lookup SetFeatureData performs (key, Rows[0], column). A
                // configuration mode of 2 therefore becomes a one-row table with byte cell 2,
                // which SetFeatureData reads back as 2.
                DataTable configurationModeData = new DataTable(FeatureSet.MultiConfigMode.ConfigurationMode);

                configurationModeData.Columns.Add(FeatureSet.MultiConfigMode.ConfigurationMode, typeof(byte));

                configurationModeData.Rows.Add(ActualData.ConfigurationMode.Value);

                // retValue is freshly built, so this Add cannot meet a duplicate key; a second Add
                // under the same name would throw.
                retValue.ItemData.Add(configurationModeData.TableName,
                    new FeatureItemData
                    {
                        ItemName = FeatureSet.MultiConfigMode.ConfigurationMode,
                        FeatureData = configurationModeData
                    });
                #endregion Configuration Mode

                // Tests whether any of the nine flags equals 1. The flags themselves are not added
                // to retValue; the only effect of this check is setting testValue, which blocks
                // later MultiConfigValues notifications.
                if (ActualData.OneOf207.Value == 1 ||
                    ActualData.TwoOf207.Value == 1 ||
                    ActualData.ThreeOf207.Value == 1 ||
                    ActualData.FourOf207.Value == 1 ||
                    ActualData.OneOf209TC.Value == 1 ||
                    ActualData.TwoOf209TC.Value == 1 ||
                    ActualData.OneOf209RGBWAF.Value == 1 ||
                    ActualData.OneOf209RGBWAFPlusXY.Value == 1 ||
                    ActualData.OneOf207PlusOneOf209TC.Value == 1)
                {
                    testValue = true;
                }

                // Both return paths hand back the same retValue, holding the configuration-mode
                // table when saving was allowed.
                return retValue;
            }

            return retValue;
        }
        #endregion Public Functions

        #region FeatureDataHandlerBase
        /////////////////////////////////////////////////////////////////////////////
        //                             ReadConfiguration
        /// <summary>
        /// Implementation of the FeatureHandlerBase function
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////
        public override void ReadConfiguration()
        {
            // The base Script must be a MultiConfigModeScript or this cast throws. Each read is
            // passed the item name that HandleFeatureDataReceived later compares against.
            MultiConfigModeScript script = (MultiConfigModeScript)Script;

            ExecuteReadWriteFunction(
                () =>
                    script.ReadValues(
                        ReadNode), FeatureSet.MultiConfigMode.ConfigurationMode);

            // The second read covers the group of nine mode flags, reported under the single name
            // MultiConfigValues.
            ExecuteReadWriteFunction(
                () =>
                    script.ReadConfigurationValues(
                        ReadNode), FeatureSet.MultiConfigMode.MultiConfigValues);
        }


        /////////////////////////////////////////////////////////////////////////////
        //                              WriteConfiguration
        /// <summary>
        /// Implementation of the FeatureHandlerBase function
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////
        public override void WriteConfiguration()
        {
            // Only the configuration-mode byte is written, wrapped in a one-byte array; none of
            // the nine flags are sent from here.
            MultiConfigModeScript daliScript = (MultiConfigModeScript)Script;

            byte[] configData = new byte[1];
            configData[0] = ActualData.ConfigurationMode.Value;

            ExecuteReadWriteFunction(() =>
            {
                daliScript.WriteValues(configData, WriteNode);

            }, FeatureSet.MultiConfigMode.ConfigurationMode);
        }
        /////////////////////////////////////////////////////////////////////////////
        //                         HandleFeatureDataReceived
        /// <summary>
        /// Handle the notification of data received
        /// </summary>
        /// <param name="featureName">The name of the feature item whose data was received</param>
        /////////////////////////////////////////////////////////////////////////////
        public override void HandleFeatureDataReceived(string featureName)
        {
            // Configuration-mode results go into TempData, not ActualData, so committed data is
            // untouched here. Field<byte> throws if the cell is not a byte or is DBNull.
            if (featureName == FeatureSet.MultiConfigMode.ConfigurationMode)
            {
                var data = Script.GetData(FeatureSet.MultiConfigMode.ConfigurationMode);

                TempData.ConfigurationMode.Value = data.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.ConfigurationMode);

            }

            // MultiConfigValues is copied only while testValue is false; any other feature name
            // matches neither branch and is ignored.
            if (!testValue && featureName == FeatureSet.MultiConfigMode.MultiConfigValues)
            {
                HandleFeatureDataReceived();
            }
        }

        /// <summary>
        /// Copies each of the nine flags from its own script table, taking the first row and the
        /// column named after the item. The assignments are independent, but if any table has no
        /// rows, Rows[0] throws and the flags after it keep their previous values.
        /// </summary>
        private void HandleFeatureDataReceived()
        {

            var oneOf207Data = Script.GetData(FeatureSet.MultiConfigMode.OneOf207);

            TempData.OneOf207.Value = oneOf207Data.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf207);

            var twoOf207Data = Script.GetData(FeatureSet.MultiConfigMode.TwoOf207);

            TempData.TwoOf207.Value =
                twoOf207Data.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.TwoOf207);

            var threeOf207Data = Script.GetData(FeatureSet.MultiConfigMode.ThreeOf207);

            TempData.ThreeOf207.Value =
                threeOf207Data.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.ThreeOf207);

            var fourOf207Data = Script.GetData(FeatureSet.MultiConfigMode.FourOf207);

            TempData.FourOf207.Value =
                fourOf207Data.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.FourOf207);

            var oneOf209TCData = Script.GetData(FeatureSet.MultiConfigMode.OneOf209TC);

            TempData.OneOf209TC.Value =
                oneOf209TCData.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf209TC);

            var twoOf209TCData = Script.GetData(FeatureSet.MultiConfigMode.TwoOf209TC);

            TempData.TwoOf209TC.Value =
                twoOf209TCData.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.TwoOf209TC);

            var oneOf209RGBWAFData = Script.GetData(FeatureSet.MultiConfigMode.OneOf209RGBWAF);

            TempData.OneOf209RGBWAF.Value =
                oneOf209RGBWAFData.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf209RGBWAF);

            var oneOf209RGBWAFPlusXYData = Script.GetData(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY);

            TempData.OneOf209RGBWAFPlusXY.Value =
                oneOf209RGBWAFPlusXYData.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY);

            var oneOf207_0209TCData = Script.GetData(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC);

            TempData.OneOf207PlusOneOf209TC.Value =
                oneOf207_0209TCData.Rows[0].Field<byte>(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC);
        }

        #endregion FeatureDataHandlerBase

        #region Private Functions

        //*****************************************************************
        //                       ValidateFeatureDataForLoading
        /// <summary>
        /// Internal function to validate the feature data in the argument for loading
        /// </summary>
        /// <param name="data">The feature data to be validated</param>
        /// <returns>True if valid feature data, false otherwise</returns>
        //*****************************************************************
        private static bool ValidateFeatureDataForLoading(
            FeatureGenerics.DataHandler.FeatureData data)
        {
            // Lists the items a FeatureData must contain to be loaded; adding a key here makes
            // SetFeatureData reject data lacking it.
            string[] featureDataKeys = new string[]
            {
                FeatureSet.MultiConfigMode.ConfigurationMode
            };

            // All calls ContainsKey once per listed key and stops at the first miss; a null data
            // argument throws NullReferenceException before any key is checked.
            return featureDataKeys.All(data.ItemData.ContainsKey);

        }

        #endregion Private Functions
    }
}
