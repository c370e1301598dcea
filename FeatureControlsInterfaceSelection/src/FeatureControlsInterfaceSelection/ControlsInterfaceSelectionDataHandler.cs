/*
 * Converts the controls-interface selection between the view model, saved feature files and the
 * connected device script. GetFeatureData and SetFeatureData store and restore the selected
 * interface and any enabled override interfaces as single-column DataTables. ReadConfiguration and
 * WriteConfiguration check which of three script types Script is and queue one read or write
 * action for the SelectedInterface item. HandleFeatureDataReceived then maps the returned enum
 * values to parameter strings and stores them in TempModel. _interfacesLookup links the Interfaces
 * enum to the strings the model holds, so every conversion in both directions goes through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureControlsInterfaceSelection
{
    internal class ControlsInterfaceSelectionDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// Maps each Interfaces value to the string the model uses for it, taken from either a
        /// Strings resource or a FeatureSet id. Forward lookups use the indexer and throw
        /// KeyNotFoundException for an enum value missing here. Reverse lookups search by value
        /// with Single or SingleOrDefault, so each string must appear only once or those calls
        /// throw.
        /// </summary>
        private readonly Dictionary<Interfaces, string> _interfacesLookup = new Dictionary<Interfaces, string>
        {
            {Interfaces.DALI2600, Strings.DALI2600Parameter},
            {Interfaces.DALI1800, Strings.DALI1800Parameter},
            {Interfaces.TouchandDIM, FeatureSet.TouchAndDim.FeatureId},
            {Interfaces.Dynadimmer, FeatureSet.Dynadim.FeatureId},
            {Interfaces.CodedMains, FeatureSet.CodedMains.FeatureId},
            {Interfaces.Undefined, Strings.UndefinedParameter},
            {Interfaces.Touch, Strings.TouchParameter},
            {Interfaces.AccessoryDALI, Strings.AccessoryDALI600Parameter},
            {Interfaces.LineSwitch, FeatureSet.LineSwitch.FeatureId},
            {Interfaces.MinDimLevelOneToTenVolt, FeatureSet.MinDimLevelOneToTenVolt.FeatureId},
            {Interfaces.AmpDim, FeatureSet.AmpDim.FeatureId},
            {Interfaces.DynadimmerDualChannel, FeatureSet.DynadimmerDualChannel.FeatureId},
            {Interfaces.LumiStep, FeatureSet.LumiStep.FeatureId},
            {Interfaces.BACnetMSTP, Strings.BACnetMSTPParameter},
            {Interfaces.SDIDmxRdmMIB16, Strings.SDIDmxRdmMIB16Parameter},
            {Interfaces.Automatic, Strings.AutomaticParameter}
        };

        /// <summary>
        /// Binds this handler to the given view model and to the ControlsInterfaceSelection feature
        /// set through the base class.
        /// </summary>
        public ControlsInterfaceSelectionDataHandler(ControlsInterfaceSelectionViewModel model)
            : base(model, FeatureSet.ControlsInterfaceSelection)
        { }

        #region Model/TempModel

        /// <summary>
        /// Typed view of the base Model: it is saved to file, cloned on load, and supplies the
        /// selected interface and memory banks on write.
        /// </summary>
        private ControlsInterfaceSelectionViewModelData SourceModel
        {
            get { return (ControlsInterfaceSelectionViewModelData)Model; }
        }

        /// <summary>
        /// Typed view of the base TempModel: reads store their results here, and writes take the
        /// available and override interface lists from it.
        /// </summary>
        private ControlsInterfaceSelectionViewModelData DestinationModel
        {
            get { return (ControlsInterfaceSelectionViewModelData)TempModel; }
        }

        #endregion Model/TempModel

        #region IFileDataHandler Members

        /// <summary>Indicates whether the data of the model is valid for saving.</summary>
        /// <returns>True if the model is valid.</returns>
        public bool IsDataValidForSaving()
        {
            return Model.IsValid;
        }

        /// <summary>
        /// Returns a data structure that contains information of all the data for this feature. This can then
        /// be serialized and deserialized by the data handler.
        /// </summary>
        /// <param name="allowSaving">True if the caller allows the saving control to be enabled.</param>
        /// <returns>A data item with the features data.</returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // Built before the validity check, so an invalid model still returns a FeatureData
            // holding only id, extension and version, with no items.
            FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            if (!Model.IsValid)
            {
                InvokeErrorMessage(Strings.DataNotValidMsg, null);
                return featureData;
            }

            // The selected-interface item is always added to a valid model's data; SetFeatureData
            // rejects data that lacks it.
            FeatureItemData selectedInterfaceItem = new FeatureItemData
            {
                ItemName = FeatureSet.ControlsInterfaceSelection.SelectedInterface,
                FeatureData = BuildSelectedInterfaceDataTable()
            };

            featureData.ItemData.Add(selectedInterfaceItem.ItemName, selectedInterfaceItem);
            FeatureItemData availableInterfacesItem;
            // The override item is written only for models with override functionality, matching
            // SetConfigurationData, which requires it only in that case.
            if (SourceModel.HasOverrideFunctionality)
            {
                availableInterfacesItem = new FeatureItemData
                {
                    ItemName = FeatureSet.ControlsInterfaceSelection.OverrideInterfaces,
                    FeatureData = BuildOverrideInterfacesDataTable()
                };

                featureData.ItemData.Add(availableInterfacesItem.ItemName, availableInterfacesItem);
            }

            return featureData;
        }

        /// <summary>Sets the feature data.</summary>
        /// <param name="data">The data.</param>
        /// <param name="allowLoadingEnabled">If true, the field Enabled can be overwritten.</param>
        /// <param name="allowLoadingConfiguration">if set to <c>true</c> [allow loading configuration].</param>
        /// <returns>A valid model or null.</returns>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Without the SelectedInterface item nothing can be restored, so an error is raised
            // and null is returned.
            if (!data.ItemData.ContainsKey(FeatureSet.ControlsInterfaceSelection.SelectedInterface))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                return null;
            }

            // Loading works on a clone, so Model is left unchanged whenever null is returned
            // later.
            var newModel = (ControlsInterfaceSelectionViewModelData)Model.Clone();

            FeatureItemData featureItemData = data.ItemData[FeatureSet.ControlsInterfaceSelection.SelectedInterface];
            // Only the first row of the column is read, so the table needs at least one row;
            // BuildSelectedInterfaceDataTable writes exactly one.
            var interfaceString = (string)featureItemData.FeatureData.Rows[0][FeatureSet.ControlsInterfaceSelection.SelectedInterface];
            // Can return -1 when no available interface matches the saved text; the value is
            // passed on unchanged.
            var index = BindSelectedInterfaceFromDataTable(newModel, interfaceString);
            newModel.SetSelectedInterface(index, null);

            // Null here means the override data was missing or named an unknown interface;
            // SetConfigurationData has already reported the error.
            newModel = SetConfigurationData(newModel, data);
            if (newModel == null)
            {
                return null;
            }

            newModel.Validate();
            return newModel;
        }

        #endregion

        /// <summary>Initializes the current active script from the device.</summary>
        public override void ReadConfiguration()
        {
            Action readSelectedInterfacesAction;
            Action readSelectedInterfacesActionV2;
            Action readSelectedInterfacesActionV1;

            // Script types are tried in a fixed order and the first match queues its action and
            // returns. If Script is none of the three, nothing is read.
            var scriptV3 = Script as InterfaceSelectionControls;
            if (scriptV3 != null)
            {
                // Only this script type receives the available interfaces, taken from TempModel.
                var availableInterfacesList = GetAvailableInterfacesList(DestinationModel);

                readSelectedInterfacesAction = () => scriptV3.QueueInterfaceUpdate(availableInterfacesList, ReadNode);
                ExecuteReadWriteFunction(readSelectedInterfacesAction, FeatureSet.ControlsInterfaceSelection.SelectedInterface);
                return;
            }

            var scriptV2 = Script as InterfaceSelectionFeature;
            if (scriptV2 != null)
            {
                readSelectedInterfacesActionV2 = () => scriptV2.ResetInterfaceSelection(ReadNode);
                ExecuteReadWriteFunction(readSelectedInterfacesActionV2, FeatureSet.ControlsInterfaceSelection.SelectedInterface);
                return;
            }

            var scriptV1 = Script as InterfaceSelectionFeature2;
            if (scriptV1 != null)
            {
                readSelectedInterfacesActionV1 = () => scriptV1.RefreshInterfaceSelection(ReadNode);
                ExecuteReadWriteFunction(readSelectedInterfacesActionV1, FeatureSet.ControlsInterfaceSelection.SelectedInterface);
            }
        }

        /// <summary>Serializes the shown database to the device.</summary>
        public override void WriteConfiguration()
        {
            Action writeSelectedInterfaceAction;
            Action writeSelectedInterfaceActionV2;
            Action writeSelectedInterfaceActionV1;

            // The selected interface comes from Model, while the available and override lists
            // below come from TempModel.
            var selectedInterface = GetSelectedInterface(SourceModel);
            // Automatic is replaced by a concrete interface only when TempModel leaves exactly one
            // candidate. For example, available values for Automatic, DALI2600 and TouchandDIM
            // give TouchandDIM; otherwise Automatic is written as is.
            if (selectedInterface == Interfaces.Automatic)
            {
                Interfaces derivedInterface;
                if (TryGetSelectedInterfaceFromModel(out derivedInterface, DestinationModel))
                {
                    selectedInterface = derivedInterface;
                }
            }

            // Computed once here and captured by whichever lambda runs.
            var availableInterfaces = GetAvailableInterfacesList(DestinationModel);

            var scriptV3 = Script as InterfaceSelectionControls;
            if (scriptV3 != null)
            {
                // Only this script type receives the override list; the other two get just the
                // selection and the available list.
                var overridingInterfacesList = GetOverridingInterfacesList(DestinationModel);

                writeSelectedInterfaceAction = () => scriptV3.QueueSelectionChange(
                    selectedInterface,
                    availableInterfaces,
                    overridingInterfacesList,
                    WriteNode);

                ExecuteReadWriteFunction(writeSelectedInterfaceAction, FeatureSet.ControlsInterfaceSelection.SelectedInterface);
                return;
            }

            var scriptV2 = Script as InterfaceSelectionFeature;
            if (scriptV2 != null)
            {
                writeSelectedInterfaceActionV2 = () => scriptV2.SetInterfaceSelection(selectedInterface, availableInterfaces, WriteNode);
                ExecuteReadWriteFunction(writeSelectedInterfaceActionV2, FeatureSet.ControlsInterfaceSelection.SelectedInterface);
                return;
            }

            var scriptV1 = Script as InterfaceSelectionFeature2;
            if (scriptV1 != null)
            {
                writeSelectedInterfaceActionV1 = () => scriptV1.SetSelectedInterface(selectedInterface, availableInterfaces, WriteNode);
                ExecuteReadWriteFunction(writeSelectedInterfaceActionV1, FeatureSet.ControlsInterfaceSelection.SelectedInterface);
            }
        }

        /// <summary>
        /// Handles the received feature data.
        /// </summary>
        /// <param name="featureName">Name of the feature.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            // Other feature names belong to other items and are ignored.
            if (featureName != FeatureSet.ControlsInterfaceSelection.SelectedInterface)
            {
                return;
            }

            var dataTable = Script.GetData(FeatureSet.ControlsInterfaceSelection.SelectedInterface);

            List<string> selectedInterfacesStrings = new List<string>();

            foreach (DataRow rowValue in dataTable.Rows)
            {
                // The first column of each row is cast to Interfaces; a value with no entry in the
                // lookup throws here.
                selectedInterfacesStrings.Add(_interfacesLookup[(Interfaces)rowValue[0]]);
            }

            // A false result marks the action as failed under the feature's title; the strings
            // have already been passed to the model.
            var setSelectedInterfaceResult = DestinationModel.SetSelectedInterfaces(selectedInterfacesStrings);
            if (!setSelectedInterfaceResult)
            {
                SetActionResultStatus(false, Strings.ControlsInterfaceSelectionTitle);
            }
        }

        /// <summary>Gets the used memory bank for the feature.</summary>
        /// <returns>List with memory bank names used by the feature.</returns>
        protected override List<ushort> UsedMemoryBanks()
        {
            // The cast throws if Script is not derived from InterfaceSelectionFeatureBase. For the
            // controls script type, the banks are the codes of Model's available interfaces; other
            // types report their own list.
            var script = (InterfaceSelectionFeatureBase)Script;
            var v3 = script as InterfaceSelectionControls;

            return v3 != null
                ? v3.GetInterfaceCodes(GetAvailableInterfacesList(SourceModel))
                : script.UsedMemoryBanks();
        }

        /// <summary>
        /// Derives the selected interface from the available interfaces of the view model.
        /// </summary>
        /// <param name="availableInterface">The derived interface.</param>
        /// <param name="model">The view model.</param>
        /// <returns>True if exactly one interface remains.</returns>
        private bool TryGetSelectedInterfaceFromModel(out Interfaces availableInterface, ControlsInterfaceSelectionViewModelData model)
        {
            // Uses each parameter's Value, while GetAvailableInterfacesList matches on Name.
            var availableInterfaces = model.AvailableInterfaces.Parameters.Select(interfaceString => interfaceString.Value).ToList();
            // Automatic and DALI2600 are not counted as candidates; Remove drops only the first
            // occurrence of each.
            availableInterfaces.Remove(_interfacesLookup[Interfaces.Automatic]);
            availableInterfaces.Remove(_interfacesLookup[Interfaces.DALI2600]);

            availableInterface = Interfaces.Undefined;

            if (availableInterfaces.Any())
            {
                // Reverse lookup of the first remaining string. Single throws if that string is
                // not in _interfacesLookup or appears there more than once.
                var interfacesParameter = _interfacesLookup.Where(x => x.Value == availableInterfaces[0]);
                availableInterface = interfacesParameter.Select(x => x.Key).Single();
            }

            // True only for exactly one candidate. With several, the out value still holds the
            // first, but WriteConfiguration ignores it.
            return availableInterfaces.Count == 1;
        }

        /// <summary>
        /// Builds the selected interface data table that will be saved.
        /// </summary>
        /// <returns>A columnar table within all the values of the database.</returns>
        private DataTable BuildSelectedInterfaceDataTable()
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(FeatureSet.ControlsInterfaceSelection.SelectedInterface, typeof(string));
            // Casts Model to the view model class to get SelectedInterfaceText, the text that
            // BindSelectedInterfaceFromDataTable later matches.
            dataTable.Rows.Add(((ControlsInterfaceSelectionViewModel)Model).SelectedInterfaceText);
            return dataTable;
        }

        /// <summary>
        /// Gets the list of available interfaces from the view model.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private List<Interfaces> GetAvailableInterfacesList(ControlsInterfaceSelectionViewModelData model)
        {
            var allAvailableInterfaces = new List<Interfaces>();

            foreach (var parameter in model.AvailableInterfaces.Parameters)
            {
                // Matches on parameter Name. With no match, SingleOrDefault returns a default pair
                // whose Key is the enum's zero value, so unknown names are added as that value
                // instead of being skipped.
                var interfacesParameter = _interfacesLookup.SingleOrDefault(x => x.Value == parameter.Name);
                var availableInterface = interfacesParameter.Key;

                allAvailableInterfaces.Add(availableInterface);
            }

            return allAvailableInterfaces;
        }

        /// <summary>
        /// Gets the selected interface from the view model.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private Interfaces GetSelectedInterface(ControlsInterfaceSelectionViewModelData model)
        {
            // SelectedInterface.Value is used as an index into the available parameters and must
            // be in range. That parameter's Value is then looked up in reverse.
            var availableInterfaces = _interfacesLookup.Where(x => x.Value == model.AvailableInterfaces.Parameters[model.SelectedInterface.Value].Value).Select(x => x.Key).ToArray();

            if (availableInterfaces.Any())
            {
                return availableInterfaces.Single();
            }

            // Reached when the selected parameter's Value has no entry in the lookup.
            return Interfaces.Undefined;
        }

        /// <summary>
        /// Gets the list of enabled overriding interfaces from the view model.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private List<Interfaces> GetOverridingInterfacesList(ControlsInterfaceSelectionViewModelData model)
        {
            var interfaces = new List<Interfaces>();

            foreach (var overrideInterface in model.OverrideInterfaces.Parameters)
            {
                // OverrideInterfacesEnabled runs parallel to OverrideInterfaces. Each flag is
                // found by the position of the first equal parameter, so equal duplicates share
                // that first flag.
                var ison = model.OverrideInterfacesEnabled.Parameters[model.OverrideInterfaces.Parameters.FindIndex(x => x.Equals(overrideInterface))].Value;

                if (!ison)
                {
                    continue;
                }

                // As in GetAvailableInterfacesList, an unmatched Name adds the enum's zero value.
                var interfacesParameter = _interfacesLookup.SingleOrDefault(x => x.Value == overrideInterface.Name);
                var availableInterface = interfacesParameter.Key;

                interfaces.Add(availableInterface);
            }

            return interfaces;
        }

        /// <summary>
        /// Builds the data table for the enabled override interfaces.
        /// </summary>
        /// <returns>A columnar table.</returns>
        private DataTable BuildOverrideInterfacesDataTable()
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(FeatureSet.ControlsInterfaceSelection.OverrideInterfaces, typeof(string));

            foreach (var parameter in SourceModel.OverrideInterfaces.Parameters)
            {
                // Writes the Name of each override whose parallel enabled flag is set. An empty
                // table means no override is enabled, which SetConfigurationData handles by
                // clearing every flag.
                if (!SourceModel.OverrideInterfacesEnabled.Parameters[SourceModel.OverrideInterfaces.Parameters.FindIndex(x => x.Equals(parameter))].Value)
                {
                    continue;
                }

                dataTable.Rows.Add(parameter.Name);
            }

            return dataTable;
        }

        /// <summary>
        /// Binds the selected interface from the actual database configuration.
        /// </summary>
        /// <param name="tempModel">The temporary model.</param>
        /// <param name="selectedInterfaceLongName">Long name of the selected interface.</param>
        /// <returns></returns>
        private int BindSelectedInterfaceFromDataTable(ControlsInterfaceSelectionViewModelData tempModel, string selectedInterfaceLongName)
        {
            int index;
            var availableInterfacesLongNames = tempModel.AvailableInterfaces;

            index = -1;
            // First pass: each parameter Value is treated as a feature id and turned into a long
            // name, then compared with the saved text. The loop does not stop at a match, so the
            // last matching parameter wins. FindIndex returns the first parameter with that same
            // Value.
            foreach (var availableInterfacesParameter in availableInterfacesLongNames.Parameters)
            {
                // Returns null for values that are not feature ids, such as resource-string
                // parameters; those are left to the fallback below.
                var longName = Utility.FeatureSet.GetLongNameByFeatureId(availableInterfacesParameter.Value);

                if (longName == null)
                {
                    continue;
                }

                if (!longName.Equals(selectedInterfaceLongName))
                {
                    continue;
                }

                index = tempModel.AvailableInterfaces.Parameters.FindIndex(x => x.Value.Equals(availableInterfacesParameter.Value));
            }

            if (index == -1)
            {
                // Fallback for interfaces without a long name: the saved text is compared with
                // each parameter Value ignoring case in the invariant culture. For example, a
                // saved "Abc" matches a Value of "ABC". If nothing matches, -1 is returned.
                index = tempModel.AvailableInterfaces.Parameters.FindIndex(x => x.Value.ToLower(CultureInfo.InvariantCulture) == selectedInterfaceLongName.ToLower(CultureInfo.InvariantCulture));
            }

            return index;
        }

        /// <summary>
        /// Sets the configuration values from the XML file.
        /// </summary>
        /// <param name="model">Model with configuration values.</param>
        /// <param name="data">The received data.</param>
        /// <returns>View model.</returns>
        private ControlsInterfaceSelectionViewModelData SetConfigurationData(ControlsInterfaceSelectionViewModelData model, FeatureData data)
        {
            // Models without override functionality ignore any override data and are returned
            // unchanged.
            if (model.HasOverrideFunctionality)
            {
                {
                    if (!data.ItemData.ContainsKey(FeatureSet.ControlsInterfaceSelection.OverrideInterfaces))
                    {
                        InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                        return null;
                    }

                    var tempBlockRegionOverrideBlockNamesList = new List<string>();

                    {
                        foreach (DataRow row in data.ItemData[FeatureSet.ControlsInterfaceSelection.OverrideInterfaces].FeatureData.Rows)
                        {
                            tempBlockRegionOverrideBlockNamesList.Add(row.Field<string>(FeatureSet.ControlsInterfaceSelection.OverrideInterfaces));

                            // The negated All check is true when some available interface's Value
                            // equals the row's text. Such rows are accepted, and a row naming no
                            // available interface aborts the load with an error.
                            if (!model.AvailableInterfaces.Parameters.All(p => p.Value != row.Field<string>(FeatureSet.ControlsInterfaceSelection.OverrideInterfaces)))
                            {
                                continue;
                            }

                            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                            return null;
                        }
                    }

                    // With no saved overrides, or with no override or flag parameters in the
                    // model, every flag is cleared and the model is returned without matching
                    // names.
                    if (!tempBlockRegionOverrideBlockNamesList.Any() || !model.OverrideInterfacesEnabled.Parameters.Any() || !model.OverrideInterfaces.Parameters.Any())
                    {
                        foreach (var parameter in model.OverrideInterfacesEnabled.Parameters)
                        {
                            parameter.Value = false;
                        }

                        return model;
                    }

                    // All flags are cleared first, so only the saved names end up enabled and
                    // stale flags from the cloned Model do not remain.
                    foreach (var parameter in model.OverrideInterfacesEnabled.Parameters)
                    {
                        parameter.Value = false;
                    }

                    foreach (var blockRegionOverrideBlockName in tempBlockRegionOverrideBlockNamesList)
                    {
                        // Looks up each saved name by OverrideInterfaces Name. A name that is
                        // missing there gives index -1, and the indexer throws
                        // ArgumentOutOfRangeException.
                        model.OverrideInterfacesEnabled.Parameters[model.OverrideInterfaces.Parameters.FindIndex(x => x.Name.Equals(blockRegionOverrideBlockName))].Value = true;
                    }
                }
            }

            return model;
        }
    }
}
