/*
 * Converts a lamp-selection feature between its view model, a pair of DataTables used for file
 * data, and device reads and writes through a script. GetFeatureData and SetFeatureData map the
 * model's selectable lamps and selected index to and from two items keyed AvailableLamps and
 * SelectedLamp, each a table of Id, type and version columns. Device reads and writes both begin
 * by requesting the available lamps, and replies come back through HandleFeatureDataReceived,
 * which rebuilds the lamp list and selected index in the temporary model. While writing, the
 * available-lamps reply triggers a check of the user's selection against the device list and then
 * sends the chosen lamp's Id and version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLampSelection
{
    /// <summary>
    /// Provides access to the Lampselection feature data
    /// </summary>
    internal class LampSelectionDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LampSelectionDataHandler"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="feature">The feature.</param>
        public LampSelectionDataHandler(LampSelectionViewModel model, IFeatures feature)
            : base(model, feature)
        { }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets the view model of the feature.
        /// </summary>
        /// <value>
        /// The view model of the feature.
        /// </value>
        private LampSelectionViewModelData FeatureViewModel => (LampSelectionViewModelData)this.Model;

        /// <summary>
        /// Gets the temporary view model of the feature.
        /// </summary>
        /// <value>
        /// The temporary view model of the feature.
        /// </value>
        private LampSelectionViewModelData FeatureTempViewModel => (LampSelectionViewModelData)this.TempModel;

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether all the visualized data in the <seealso cref="FeatureGenerics.ViewModel.FeatureViewModel" />
        /// are semantically valid.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if all the visualized data is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDataValidForSaving()
        {
            // Delegates entirely to the model's own validity flag; no lamp-specific checks are
            // added here.
            return this.Model.IsValid;
        }

        #region Data Control Methods

        /// <summary>
        /// Gets the feature configuration from the user controls and returns the data as
        /// an object of type <see cref="FeatureGenerics.DataHandler.FeatureData" />.
        /// </summary>
        /// <param name="allowSaving">if set to <c>true</c> The check for new version will be run on the model and the version check will be done while saving..</param>
        /// <returns>
        /// The configuration values as an object of type <see cref="FeatureGenerics.DataHandler.FeatureData" />.
        /// </returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // Created before validation so that an invalid model still yields a FeatureData
            // carrying the feature identity, just with no items.
            var featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

            // On invalid data an error message is raised and the empty FeatureData is returned
            // rather than null.
            if (!this.Model.IsValid)
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
                this.InvokeErrorMessage(message);

                return featureData;
            }

            // This is in fact <LampID><LampType><LampVersion>
            var availableLampsDataTable = new DataTable();

            // Both tables use the same three columns so SetFeatureData can read either one with
            // the same column names.
            var allLampsDataTable = new DataTable();
            allLampsDataTable.Columns.Add(LampSelectionVariables.Id, typeof(int));
            allLampsDataTable.Columns.Add(LampSelectionVariables.AvailableLampsType, typeof(string));
            allLampsDataTable.Columns.Add(LampSelectionVariables.AvailableLampsVersion, typeof(int));

            availableLampsDataTable.Columns.Add(LampSelectionVariables.Id, typeof(int));
            availableLampsDataTable.Columns.Add(LampSelectionVariables.AvailableLampsType, typeof(string));
            availableLampsDataTable.Columns.Add(LampSelectionVariables.AvailableLampsVersion, typeof(int));

            // Indexes the lamp list with the current selected index, so that index must lie within
            // the list. The selected-lamp table therefore holds exactly one row.
            var selecteLamps = this.FeatureViewModel.SelectableLamps.Parameters[this.FeatureViewModel.SelectedLampIndex.Value];
            availableLampsDataTable.Rows.Add(selecteLamps.Id.Value, selecteLamps.Type, selecteLamps.Version.Value);

            // Every selectable lamp is written in list order, so loading restores the same order
            // and index positions.
            foreach (var selectableLamp in this.FeatureViewModel.SelectableLamps.Parameters)
            {
                allLampsDataTable.Rows.Add(selectableLamp.Id.Value, selectableLamp.Type, selectableLamp.Version.Value);
            }

            var selectedDataItem = new FeatureItemData
            {
                ItemName = FeatureSet.LampSelection.SelectedLamp,
                FeatureData = availableLampsDataTable
            };
            featureData.ItemData.Add(selectedDataItem.ItemName, selectedDataItem);

            var availableDataItem = new FeatureItemData
            {
                ItemName = FeatureSet.LampSelection.AvailableLamps,
                FeatureData = allLampsDataTable
            };
            featureData.ItemData.Add(availableDataItem.ItemName, availableDataItem);

            return featureData;
        }

        /// <summary>
        /// Sets the UI control values with the data from the <see cref="FeatureGenerics.DataHandler.FeatureData" />.
        /// </summary>
        /// <param name="data">The data to be set in UI controls.</param>
        /// <param name="allowLoadingEnabled">if set to <c>true</c> the <see cref="P:FeatureGenerics.DataHandler.FeatureData.IsEnabled" /> is set on UI; otherwise unchanged.</param>
        /// <param name="allowLoadingConfiguration">if set to <c>true</c> the <see cref="P:FeatureGenerics.DataHandler.FeatureData.ConfigurationData" /> is set on UI; otherwise unchanged.</param>
        /// <returns>
        /// The changed <see cref="FeatureGenerics.ViewModel.FeatureViewModel" />; null, if nothing is changed.
        /// </returns>
        public FeatureViewModel SetFeatureData(
            FeatureData data,
            bool allowLoadingEnabled,
            bool allowLoadingConfiguration)
        {
            // validate the data structure
            if (!data.ItemData.ContainsKey(FeatureSet.LampSelection.SelectedLamp)
                || !data.ItemData.ContainsKey(FeatureSet.LampSelection.AvailableLamps))
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, this.FeatureId);
                this.InvokeErrorMessage(message);

                return null;
            }

            // Works on a clone, so the current model stays untouched if loading fails partway; the
            // caller receives the clone.
            var featureViewModel = (LampSelectionViewModelData)this.Model.Clone();

            #region Update Available lamps

            var availableLamps = data.ItemData[FeatureSet.LampSelection.AvailableLamps];

            // An empty available-lamps table is rejected, because the selected index could not
            // point at any entry.
            if (availableLamps.FeatureData.Rows.Count == 0)
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, this.FeatureId);
                this.InvokeErrorMessage(message);

                return null;
            }

            var lampsTable = availableLamps.FeatureData;

            var selectedLamps = data.ItemData[FeatureSet.LampSelection.SelectedLamp];

            // Checked before the lamp list is cleared, so a rejected load leaves the clone
            // unchanged as well.
            if (selectedLamps.FeatureData.Rows.Count == 0)
            {
                string message = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, this.FeatureId);
                this.InvokeErrorMessage(message);

                return null;
            }

            featureViewModel.SelectableLamps.Parameters.Clear();

            // Rebuilds the list in row order; each cast expects the column types that
            // GetFeatureData writes (int, string, int).
            foreach (DataRow row in lampsTable.Rows)
            {
                var lampParameter = new LampSelection();

                lampParameter.Version.Value = (int)row[LampSelectionVariables.AvailableLampsVersion];
                lampParameter.Type = (string)row[LampSelectionVariables.AvailableLampsType];
                lampParameter.Id.Value = (int)row[LampSelectionVariables.Id];

                featureViewModel.SelectableLamps.Parameters.Add(lampParameter);
            }

            // Keeps the index range in step with the list, e.g. 3 rows give a maximum index of 2.
            featureViewModel.SelectedLampIndex.Max = lampsTable.Rows.Count - 1;

            #endregion

            #region Select the lamp

            // Only the first row of the selected-lamp table is used.
            var selectedLampId = (int)selectedLamps.FeatureData.Rows[0][LampSelectionVariables.Id];
            var selectedLampType = (string)selectedLamps.FeatureData.Rows[0][LampSelectionVariables.AvailableLampsType];
            var selectedLampVersion = (int)selectedLamps.FeatureData.Rows[0][LampSelectionVariables.AvailableLampsVersion];

            // Matches on Id, version and type together; if no lamp matches, FindIndex returns -1
            // and that value is assigned as is.
            featureViewModel.SelectedLampIndex.Value = featureViewModel.SelectableLamps.Parameters.FindIndex(lamp => lamp.Id.Value == selectedLampId
                && lamp.Version.Value == selectedLampVersion
                && lamp.Type == selectedLampType);

            #endregion

            return featureViewModel;
        }

        #endregion

        #endregion

        #region FeatureActions

        /// <summary>
        /// Reads the configuration from the device.
        /// </summary>
        public override void ReadConfiguration()
        {
            // The local functions pass ReadNode as the callback through which the script hands
            // results back.
            LampSelectionScript lampScript = (LampSelectionScript)Script;

            void ReadLampSelectionOption()
            {
                lampScript.OnNodeDeselected(this.ReadNode);
            }

            void ReadAllLamps()
            {
                lampScript.OnReadPressed(this.ReadNode);
            }

            // Available lamps are requested first; HandleSelectedLampCasted looks the selected
            // lamp up in the list that the available-lamps reply fills.
            this.ExecuteReadWriteFunction(ReadAllLamps, FeatureSet.LampSelection.AvailableLamps);
            this.ExecuteReadWriteFunction(ReadLampSelectionOption, FeatureSet.LampSelection.SelectedLamp);
        }

        /// <summary>
        /// Writes the configuration of the feature to device.
        /// </summary>
        public override void WriteConfiguration()
        {
            // Writing starts with the same available-lamps read as ReadConfiguration; the actual
            // write is sent later from HandleFeatureDataReceived once the device list has arrived
            // and State is Writing.
            LampSelectionScript lampScript = (LampSelectionScript)Script;

            void WriteLampSelection()
            {
                lampScript.OnReadPressed(this.ReadNode);
            }

            this.ExecuteReadWriteFunction(WriteLampSelection, FeatureSet.LampSelection.AvailableLamps);
        }

        /// <summary>
        /// Handles the received signals once the feature is activated.
        /// </summary>
        /// <param name="featureName">Name of the feature for which data is received.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            // The feature name both selects the data fetched from the script and decides which
            // handler runs; names other than the two lamp items are ignored.
            DataTable data = Script.GetData(featureName);

            bool isAvailableLampsReceived = featureName == FeatureSet.LampSelection.AvailableLamps;

            if (isAvailableLampsReceived)
            {
                this.HandleAvailableLampsCasted(data);

                // During a write, the fresh device list is needed to confirm that the user's lamp
                // still exists before sending it.
                if (this.State == CommLayerInterface.ReadWriteStatus.Writing)
                {
                    if (this.VerifySelectedLamp())
                    {
                        this.SendData();
                    }
                    else
                    {
                        // Reports a failed action when the selected lamp's Id is not in the device
                        // list; nothing is sent.
                        this.SetActionResultStatus(false, FeatureLampSelection.Strings.TitleMessage);
                    }
                }

                // Returns so the available-lamps reply is never also treated as a selected-lamp
                // reply.
                return;
            }

            bool isSelectedLampsReceived = featureName == FeatureSet.LampSelection.SelectedLamp;

            if (isSelectedLampsReceived)
            {
                this.HandleSelectedLampCasted(data);
            }
        }

        #endregion

        #region Private Methods

        private void HandleAvailableLampsCasted(DataTable data)
        {
            // Sorting the default view by Id and copying it with ToTable processes rows in
            // ascending Id order, whatever order the device sent.
            DataView dataView = data.DefaultView;
            dataView.Sort = LampSelectionVariables.Id;

            DataTable dataTable = dataView.ToTable();

            // Device replies fill the temporary model; the user-facing model is read but not
            // replaced here.
            LampSelectionViewModelData tempData = this.FeatureTempViewModel;

            tempData.SelectableLamps.Parameters.Clear();

            foreach (DataRow row in dataTable.Rows)
            {
                // Version is read from the PDCIMNodeVersion column here, not from the version
                // column used in the file tables.
                var selectedLamp = new LampSelection
                {
                    Id =
                    {
                        Value = (int) row[LampSelectionVariables.Id]
                    },
                    Version =
                    {
                        Value = (int) row[LampSelectionVariables.PDCIMNodeVersion]
                    },
                    Type = (string) row[LampSelectionVariables.AvailableLampsType]
                };

                // The first lamp seen for a type is added as is.
                if (tempData.SelectableLamps.Parameters.All(lp => lp.Type != selectedLamp.Type))
                {
                    tempData.SelectableLamps.Parameters.Add(selectedLamp);
                    continue;
                }

                // Single relies on there being at most one entry per type, which the add and
                // replace steps below maintain.
                var sameTypeSelectedLamp = tempData.SelectableLamps.Parameters.Single(lp => lp.Type == selectedLamp.Type);
                // A repeated row with the same type and version is dropped.
                if (sameTypeSelectedLamp.Version.Value == selectedLamp.Version.Value)
                {
                    continue;
                }

                // For two versions of one type, only the higher version is kept, with
                // UnavailableLampMarker (filled with the validation message) appended to its type.
                // E.g. type A v1 then A v2 leaves one entry, A v2 plus the marker.
                var tempLamp = tempData.SelectableLamps.Parameters.Single(lp => lp.Type == selectedLamp.Type);

                // The kept lamp is re-added at the end of the list, so positions of earlier
                // entries can shift.
                tempData.SelectableLamps.Parameters.Remove(tempLamp);

                if (tempLamp.Version.Value > selectedLamp.Version.Value)
                {
                    tempLamp.Type += string.Format(LampSelectionVariables.UnavailableLampMarker, FeatureLampSelection.Strings.ValidationMessage);
                    tempData.SelectableLamps.Parameters.Add(tempLamp);
                    continue;
                }

                // Once a type carries the marker, a later row of the plain type no longer matches
                // it and is added as a new entry.
                selectedLamp.Type += string.Format(LampSelectionVariables.UnavailableLampMarker, FeatureLampSelection.Strings.ValidationMessage);
                tempData.SelectableLamps.Parameters.Add(selectedLamp);
            }
        }

        /// <summary>
        /// Expects at least one row; only the first row's Id and PDCIMNodeVersion are used.
        /// </summary>
        private void HandleSelectedLampCasted(DataTable data)
        {
            LampSelectionViewModelData tempData = this.FeatureTempViewModel;

            int lampNumber = (int)data.Rows[0][LampSelectionVariables.Id];
            int version = (int)data.Rows[0][LampSelectionVariables.PDCIMNodeVersion];

            // Matches on Id and version only, not type; yields -1 when the device's selection is
            // not in the list.
            tempData.SelectedLampIndex.Value = tempData.SelectableLamps.Parameters.FindIndex(
                l => l.Id.Value == lampNumber && l.Version.Value == version);
        }

        /// <summary>
        /// Maps the user's current selection onto the freshly read device list in the temporary
        /// model and reports whether a match exists.
        /// </summary>
        private bool VerifySelectedLamp()
        {
            // Taken from the user-facing model, so its selected index must be valid there.
            LampSelection currentSelectedLamp = FeatureViewModel.SelectableLamps.Parameters[FeatureViewModel.SelectedLampIndex.Value];
            LampSelectionViewModelData tempData = this.FeatureTempViewModel;

            // An exact Id and version match needs only the index to be set in the temporary model.
            if (tempData.SelectableLamps.Parameters.Any(l => l.Id.Value == currentSelectedLamp.Id.Value &&
                l.Version.Value == currentSelectedLamp.Version.Value))
            {
                tempData.SelectedLampIndex.Value = tempData.SelectableLamps.Parameters.FindIndex(
                    l => l.Id.Value == currentSelectedLamp.Id.Value &&
                        l.Version.Value == currentSelectedLamp.Version.Value);
                return true;
            }

            // Falls back to the first device lamp with the same Id, ignoring version.
            LampSelection tempLamp = tempData.SelectableLamps.Parameters.FirstOrDefault(
                    l => l.Id.Value == currentSelectedLamp.Id.Value);

            if (tempLamp != null)
            {
                // Overwrites the version of the lamp in the user-facing model with the device's
                // version. E.g. selected Id 4 v2 and device lamp Id 4 v3 gives v3 in the model,
                // and the index below then finds that device lamp.
                currentSelectedLamp.Version.Value = tempLamp.Version.Value;
            }
            else
            {
                // No device lamp has this Id, so the write cannot proceed.
                return false;
            }

            // Recomputes the index with the possibly updated version so SendData picks the
            // matching device entry.
            tempData.SelectedLampIndex.Value = tempData.SelectableLamps.Parameters.FindIndex(
                l => l.Id.Value == currentSelectedLamp.Id.Value &&
                    l.Version.Value == currentSelectedLamp.Version.Value);

            return true;
        }

        private void SendData()
        {
            LampSelectionScript lampScript = (LampSelectionScript)Script;
            // Relies on VerifySelectedLamp having set the temporary index to a valid entry just
            // before this call.
            LampSelection selectedLamp = this.FeatureTempViewModel.SelectableLamps.Parameters[
                this.FeatureTempViewModel.SelectedLampIndex.Value];

            // Inside the local function, this.WriteNode refers to the class member passed as the
            // script callback, not to the local function itself.
            void WriteNode()
            {
                lampScript.OnLampSelected(selectedLamp.Id.Value, selectedLamp.Version.Value, this.WriteNode);
            }

            // Runs under the SelectedLamp item name, so progress and results are tracked for that
            // item.
            this.ExecuteReadWriteFunction(WriteNode, FeatureSet.LampSelection.SelectedLamp);
        }

        #endregion
    }
}
