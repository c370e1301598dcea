using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ActivitiesInterface;
using DeviceLayerInterface;
using FeatureBriretec;
using FeatureGenerics.FileHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using FeaturesHandler.ViewModel;
using Languages;
using Utility;

namespace FeaturesHandler.Activity {
    /// <summary>
    /// Activity for converting FeatureData into ViewModels and DataHandlers 
    /// The activity will store the result in the activity content to allow other activities to use it
    /// </summary>
    public class ConvertFeatureDataActivity : ActivitiesInterface.Activity {
        private readonly IConvertFeatureDataActivityContent _activityContent;

        /// <summary>
        /// Convert feature data activity.
        /// </summary>
        /// <param name="activityContent">A convert feature data activity content.</param>
        /// <param name="waitForUserInput">True to wait for user input after apply operations is done.</param>
        public ConvertFeatureDataActivity(IConvertFeatureDataActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput) {
            _activityContent = activityContent;
        }

        /// <summary>
        /// Gets the name of the Activity
        /// </summary>
        public override string Name => Strings.ResourceText02;

        /// <summary>
        /// Reset the activity.
        /// </summary>
        protected override void ResetActivity() {
            _activityContent.SetCurrentStep(nameof(ConvertFeatureDataActivityStep.Start));
        }

        /// <summary>
        /// Run the activity.
        /// </summary>
        protected override void RunActivity() {
            // Get the parsed feature configuration file data
            SaveData featureConfigFileData = _activityContent.FeatureConfigFileData;

            // Make sure we have actually parsed the file data
            if (featureConfigFileData is null) {
                throw new System.NullReferenceException();
            }

            // Make sure we have loaded features
            if (_activityContent.FeatureConfigFileData.Features is null) {
                throw new System.NullReferenceException();
            }

            // Make a copy of the features
            SaveData temp = new SaveData(_activityContent.FeatureConfigFileData);

            // Can't convert features if there are none in the list...
            if (!temp.Features.Any()) {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(nameof(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures)), LoggableEventArgs.Levels.Error);

                // Finished with errors
                DisplayAlertMessageAndEnd(ExitCode.ErrorReadingNoFeatures, Languages.Languages.PrefixWithErrorNumber(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures), ConvertFeatureDataActivityStep.Failure);
                return;
            }

            // Check that the file data can be converted
            if (!SaveDataUpgrader.IsUnsupportedSaveVersion(temp)) {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringLookup.atk(13274)), LoggableEventArgs.Levels.Error);

                // Finished with errors
                DisplayAlertMessageAndEnd(ExitCode.ErrorReadingConversionFailure, Languages.Languages.PrefixWithErrorNumber(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure), ConvertFeatureDataActivityStep.Failure);
                return;
            }

            // This has to be worked out before the upgrade, because UpgradeSaveData needs to know
            // whether the read device has interface selection.
            bool hasInterfaceSelection = _activityContent.ReadDevice.Features.Any(f => f.FeatureId == FeatureSet.InterfaceSelection.FeatureId);

            // Upgrade the file data and log what was changed
            List<string> upgradeMessages = new List<string>();
            // The upgrade changes temp only. The SaveData in the activity content keeps its
            // original form.
            SaveDataUpgrader.UpgradeSaveData(temp, hasInterfaceSelection, _activityContent.ReadDevice, upgradeMessages);
            if (upgradeMessages.Any()) {
                InvokeLoggableEvent(string.Join(System.Environment.NewLine + System.Environment.NewLine, upgradeMessages.ToArray()), LoggableEventArgs.Levels.Info);
            }

            // Convert raw feature data to a list of IFeatureSettings
            List<IFeatureSettings> convertedFeatureConfigFileData = new List<IFeatureSettings>();
            foreach (var feature in temp.Features) {
                convertedFeatureConfigFileData.Add(new FeatureSettings(feature.FeatureId, feature.FeatureVersion, feature.FeatureIdExtension));
            }
            _activityContent.ConvertedFeatureConfigFileData = convertedFeatureConfigFileData;
            // InitializeFeatures and AdjustFeatureSettings work on a copy. This keeps
            // ConvertedFeatureConfigFileData, stored just above, as it was in the file.
            var featureSettingsCopy = convertedFeatureConfigFileData.Select(feature => new FeatureSettings(feature)).Cast<IFeatureSettings>().ToList();

            // Convert raw feature data to feature information
            var listFileFull = FeatureFactoryFactory.GetWorkflowFeatureFactory().InitializeFeatures(featureSettingsCopy, _activityContent.ReadDevice);
            FeatureSelection.AdjustFeatureSettings(featureSettingsCopy);

            // Split the unknown features from the supported features
            _activityContent.UnknownFeatures = featureSettingsCopy.Where(f => !listFileFull.Any(n => n.FeatureSettings.FeatureId == f.FeatureId && n.FeatureSettings.FeatureIdExtension == f.FeatureIdExtension)).ToList();

            // Check the interface features of the file against the controls interface selection of the device
            if (_activityContent.ReadDevice.Features.Any(f => f.FeatureId == FeatureSet.ControlsInterfaceSelection.FeatureId && f.FeatureVersion == 5)) {
                foreach (var featureFromFile in temp.Features) {
                    if (featureFromFile.ItemKeys.Contains(StringLookup.atk(13152)) &&
                        (featureFromFile.FeatureId == FeatureSet.Dynadim.FeatureId ||
                         featureFromFile.FeatureId == FeatureSet.DynadimmerDualChannel.FeatureId ||
                         featureFromFile.FeatureId == FeatureSet.LumiStep.FeatureId ||
                         featureFromFile.FeatureId == FeatureSet.AmpDim.FeatureId ||
                         featureFromFile.FeatureId == FeatureSet.LineSwitch.FeatureId ||
                         featureFromFile.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId)) {
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringLookup.atk(13160)), LoggableEventArgs.Levels.Error);

                        // Finished with errors
                        DisplayAlertMessageAndEnd(ExitCode.ErrorReadingInterfacesFailure, Languages.Languages.PrefixWithErrorNumber(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_InterfacesFailure), ConvertFeatureDataActivityStep.Failure);
                        return;
                    }
                }
            }

            // Can't convert the file if it holds features unknown to this application version
            if (_activityContent.UnknownFeatures.Any()) {
                InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(StringLookup.atk(13102)),
                                                  string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator, _activityContent.UnknownFeatures.Select(x => FeatureSet.GetShortNameByFeatureId(x.FeatureId) + (x.FeatureIdExtension.HasValue ? string.Format(StringLookup.atk(12894), x.FeatureIdExtension.Value.ToString(CultureInfo.InvariantCulture)) : string.Empty)).ToArray())),
                                    LoggableEventArgs.Levels.Error);

                // Finished with errors
                DisplayAlertMessageAndEnd(ExitCode.ErrorReadingConversionFailure,
                                          string.Format(Languages.Languages.PrefixWithErrorNumber(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_UnknownFeaturesInFile),
                                                        string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator, _activityContent.UnknownFeatures.Select(x => FeatureSet.GetShortNameByFeatureId(x.FeatureId) + (x.FeatureIdExtension.HasValue ? string.Format(StringLookup.atk(12837), x.FeatureIdExtension.Value.ToString(CultureInfo.InvariantCulture)) : string.Empty)).ToArray())),
                                          ConvertFeatureDataActivityStep.Failure);
                return;
            }

            // Convert raw feature data to feature information
            var featuresForEachDevice = new Dictionary<IDevice, LinkedList<IMasterFeatureHandler>>();
            foreach (var device in _activityContent.DevLayer.GetPhysicalDevices()) {
                // Each device gets its own copies of the settings, so that
                // BuildMasterFeatureHandlers can change them for one device without changing them
                // for the others. The feature set is still built from ReadDevice, not from the
                // physical device itself.
                var cnfgeFtrData = convertedFeatureConfigFileData.Cast<IFeatureSettings>().Select(feature => new FeatureSettings(feature)).ToList<IFeatureSettings>();
                featuresForEachDevice.Add(device, FeatureSelection.BuildMasterFeatureHandlers(cnfgeFtrData, _activityContent.ReadDevice));
            }

            if (_activityContent.ReadDevice.Features.Any()) {
                // Set the lock exchange tag for interface selection features
                foreach (var item in _activityContent.ReadDevice.Features.Where(feature => feature.FeatureId.Equals(FeatureSet.InterfaceSelectionHek.FeatureId, System.StringComparison.OrdinalIgnoreCase)).Where(feature => !FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlLock.FeatureId))) {
                    FeatureViewModel.ExchangeTags.Add(FeatureSet.DtlLock.FeatureId, true);
                }
            }

            // Only the first device's features decide whether anything usable is selected. The run
            // goes on only when the factory link is enabled or at least one selected feature is
            // not software-only, and the same first entry is the device that
            // HandleUnmappedFeatures checks.
            if (_activityContent.EcoFactoryLinkEnabled || !(featuresForEachDevice.First().Value.SelectMany(df => df.FeatureInfos).Where(fi => fi.Selected).All(x => x.IsSoftwareOnlyFeature))) {
                // Fill the device feature handlers dictionary
                foreach (var kvPair in featuresForEachDevice) {
                    // Passing the device's own node and the write device's node ties each device's
                    // data handlers to its read and write targets.
                    _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(kvPair.Key, kvPair.Value.SelectMany(df => df.FeatureInfos).ToList(), kvPair.Key.Node, _activityContent.WriteDevice.Node, null);
                };

                _activityContent.DeviceFeatures = featuresForEachDevice;
            } else {
                // Show error in the log that the converted file has no support features
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(nameof(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures)), LoggableEventArgs.Levels.Error);

                // Finished with errors
                DisplayAlertMessageAndEnd(ExitCode.ErrorReadingNoFeatures, Languages.Languages.PrefixWithErrorNumber(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures), ConvertFeatureDataActivityStep.Failure);
                return;
            }

            // Can't convert features that the write device can't hold
            if (!HandleUnmappedFeatures()) {
                DisplayAlertMessageAndEnd(ExitCode.ErrorReadingUnmappedFeatures, string.Empty, ConvertFeatureDataActivityStep.UnmappedFeatures);
                return;
            }

            // Now for each feature within the read feature configuration file data, do a lookup for its corresponding feature information
            // and save the feature data

            // Store the feature identifiers to be displayed to the user in the log file
            List<string> featureIdentifiersToDisplay = new List<string>();

            // A mapping from feature IDs to the number of times that the feature was set through a master view model
            Dictionary<string, int> fieldTaskTuningFeatureIdsOccurrenceMapping = new Dictionary<string, int>();

            // This holds the file entries matching either of two looked-up IDs. Only the number of
            // entries is used, to decide the BRIRETEC write flag.
            var filteredFeaturesFromFile = temp.Features.Where(x => x.FeatureId == StringLookup.atk(12848) || x.FeatureId == StringLookup.atk(12852)).ToList();

            // Each file feature is applied to every device's handlers. The mapping line in the log
            // is added only for the first device that supports it.
            foreach (var featureFromFile in temp.Features) {
                // This is 1 until a mapping line has been logged for this file feature, then 0.
                byte addIdentifier = 1;   // Flag to track if we have added feature identifier yet
                bool occurrenceCounted = false;
                var settingsFromFile = new FeatureSettings(featureFromFile.FeatureId, featureFromFile.FeatureVersion, featureFromFile.FeatureIdExtension);
                foreach (var kvPair in featuresForEachDevice) {
                    // SingleOrDefault throws if a device exposes the same ID and extension pair
                    // twice, so a duplicate feature ends the run with an exception instead of an
                    // alert.
                    IFeatureInfo featureInfoSupported = kvPair.Value.SelectMany(fh => { return fh.FeatureInfos; }).SingleOrDefault(x => x.FeatureSettings.FeatureId.Equals(settingsFromFile.FeatureId) && x.FeatureSettings.FeatureIdExtension.Equals(settingsFromFile.FeatureIdExtension));
                    // When nothing matches directly, the file entry may be one child of a master
                    // view model. Each such hit is counted per master feature ID so that
                    // validation can wait for all of the children.
                    if (featureInfoSupported == null) {
                        featureInfoSupported = ProcessIfGearType(kvPair.Value, featureFromFile);
                        if (featureInfoSupported != null && !occurrenceCounted) {
                            occurrenceCounted = true;
                            // The count goes up once per file entry, even though this runs
                            // inside the device loop.
                            if (fieldTaskTuningFeatureIdsOccurrenceMapping.ContainsKey(featureInfoSupported.Feature.FeatureId)) {
                                fieldTaskTuningFeatureIdsOccurrenceMapping[featureInfoSupported.Feature.FeatureId] += 1;
                            }
                            else {
                                // Add the feature
                                fieldTaskTuningFeatureIdsOccurrenceMapping.Add(featureInfoSupported.Feature.FeatureId, 1);
                            }
                        }
                    }

                    if (featureInfoSupported != null) {
                        // IsBriretecWrite is set only when the file holds exactly two features whose
                        // IDs match the two looked-up IDs. One such feature, or three, leaves the
                        // flag untouched.
                        if (filteredFeaturesFromFile.Count == 2) {
                            // Set IsBriretecWrite for BRIRETEC features
                            if (featureInfoSupported.Feature.FeatureId == FeatureSet.ActiveLightOutput.FeatureId) {
                                ((BriretecViewModel)featureInfoSupported.ViewModel).IsBriretecWrite = true;
                            }
                        }

                        if (addIdentifier == 1) {
                            featureIdentifiersToDisplay.Add(string.Format(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_FromTo, featureFromFile.FeatureId, featureFromFile.FeatureIdExtension, featureFromFile.FeatureVersion) +
                                                            string.Format(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_FeatureMappedToFeature, featureInfoSupported.FeatureSettings.FeatureId, featureInfoSupported.FeatureSettings.FeatureIdExtension, featureInfoSupported.FeatureSettings.FeatureVersion));
                            addIdentifier = 0;    // Make sure we don't add more identifiers
                        }

                        // The second argument passes true to SetFeatureData. Any rejected entry
                        // stops the whole run, even if other devices or features already took
                        // their data.
                        if (!featureInfoSupported.DataHandlerFacade.SetFeatureData(featureFromFile, true)) {
                            InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(nameof(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_FeatureDataInvalidForFeatureShortName)), featureInfoSupported.Feature.ShortName), LoggableEventArgs.Levels.Error);
                            // Finished with errors
                            DisplayAlertMessageAndEnd(ExitCode.ErrorReadingInterfacesFailure, string.Format(Languages.Languages.PrefixWithErrorNumber(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData), featureInfoSupported.Feature.ShortName), ConvertFeatureDataActivityStep.Failure);
                            return;
                        }

                        // Validate a repeated feature once all of its occurrences have been set
                        if (fieldTaskTuningFeatureIdsOccurrenceMapping.ContainsKey(featureInfoSupported.Feature.FeatureId))
                        {
                            // A feature set through a master view model is validated only after
                            // the number of file entries mapped to it equals the number of its
                            // child view models. Validating earlier would check a master that is
                            // only partly filled.
                            if (fieldTaskTuningFeatureIdsOccurrenceMapping[featureInfoSupported.Feature.FeatureId] == ((MasterViewModel)featureInfoSupported.ViewModel).ViewModels.Count) {
                                featureInfoSupported.ViewModel.Validate();
                                if (!featureInfoSupported.ViewModel.IsValid) {
                                    InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(nameof(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_FeatureDataInvalidForFeatureShortName)), featureInfoSupported.Feature.ShortName), LoggableEventArgs.Levels.Error);
                                    // Finished with errors
                                    DisplayAlertMessageAndEnd(ExitCode.ErrorReadingInterfacesFailure, string.Format(Languages.Languages.PrefixWithErrorNumber(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData), featureInfoSupported.Feature.ShortName), ConvertFeatureDataActivityStep.Failure);
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // Initialization is done
            base.InvokeLoggableEvent($"{string.Format(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_ReadFilters, _activityContent.ReadDevice)}{string.Format(Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_WriteFilters, _activityContent.WriteDevice)}{Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_FeatureDataWasSearchedForInsideTheFeatureConfigurationFile}{string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator.ToString(), featureIdentifiersToDisplay.ToArray())}", LoggableEventArgs.Levels.Info, LoggableEventArgs.Type.File);

            // Finished with convertion
            base.InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Finds the feature information whose master view model holds the feature from the file
        /// </summary>
        /// <param name="featureHandlers">The feature handlers of a device.</param>
        /// <param name="featureFromFile">The feature data from the file.</param>
        /// <returns>The feature information, or null if none holds the feature</returns>
        private IFeatureInfo ProcessIfGearType(LinkedList<IMasterFeatureHandler> featureHandlers, FeatureGenerics.DataHandler.FeatureData featureFromFile)
        {
            // The search returns the first feature info whose master view model has a child with
            // the same ID and extension. Versions are not compared here.
            foreach (var fh in featureHandlers)
            {
                foreach (var fi in fh.FeatureInfos)
                {
                    if (fi.ViewModel is MasterViewModel mvm)
                    {
                        foreach (var vm in mvm.ViewModels)
                        {
                            if (vm.FeatureId == featureFromFile.FeatureId && vm.FeatureIdExtension == featureFromFile.FeatureIdExtension)
                            {
                                return fi;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Handle unmapped features
        /// </summary>
        /// <returns>True if we have resolved all unmapped features</returns>
        private bool HandleUnmappedFeatures() {
            // If DeviceFeatures is empty, UnmappedFeatures is left unchanged and whatever it held
            // before decides the result.
            if (_activityContent.DeviceFeatures.Any()) {
                _activityContent.UnmappedFeatures = _activityContent.DeviceFeatures.First()                                   // We target a particular device
                    .Value.SelectMany(df => df.FeatureInfos)                                                                  // Take all physical features
                    .Where(fi => fi.Selected && !fi.IsSoftwareOnlyFeature && !IsMappedInWriteDevice(fi)).ToList();             // Select all features that the write device can't hold
            }

            // Is the given file ok, or have we any unmapped features ?
            return !_activityContent.UnmappedFeatures.Any();
        }

        /// <summary>
        /// Checks whether the write device holds the feature, or all features of its master view model
        /// </summary>
        /// <param name="featureFromFile">The feature information to check.</param>
        /// <returns>True if the feature is mapped in the write device</returns>
        private bool IsMappedInWriteDevice(IFeatureInfo featureFromFile) {
            // A direct match needs only the same ID and extension. A match through a master view
            // model below also needs each child's version to match.
            if (_activityContent.WriteDevice.Features.Any(f => f.FeatureId == featureFromFile.FeatureSettings.FeatureId && f.FeatureIdExtension == featureFromFile.FeatureSettings.FeatureIdExtension)) {
                return true;
            }

            // A master is mapped only if the write device holds every one of its children. A
            // master with no children counts as mapped.
            if (featureFromFile.ViewModel is MasterViewModel mvm) {
                foreach (var vm in mvm.ViewModels) {
                    if (!_activityContent.WriteDevice.Features.Any(f => f.FeatureId == vm.FeatureId && f.FeatureVersion == vm.FeatureVersion && f.FeatureIdExtension == vm.FeatureIdExtension)) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Display message
        /// </summary>
        /// <param name="exitCode">The exit code.</param>
        /// <param name="message">The message.</param>
        /// <param name="step">The step of the activity from which to display message.</param>
        private void DisplayAlertMessageAndEnd(ActivitiesInterface.ExitCode exitCode, string message, ConvertFeatureDataActivityStep step) {
            _activityContent.LastExitCode = exitCode;
            // The step name and message are stored together for the GUI. The message can be empty,
            // as it is for the unmapped features step, where the step name carries the meaning.
            _activityContent.StepAndGuiMessage = new System.Tuple<string, string>(System.Enum.GetName(typeof(ConvertFeatureDataActivityStep), step), message);

            // Should we 'retry'?
            if (WaitForUserInput) {
                // This blocks until the user responds. Termination is checked afterwards, so a
                // shutdown while waiting takes priority over the user's choice.
                WaitForUserToCompleteInteraction();

                if (Terminating) {
                    // Done with termination
                    base.InvokeDone(new TerminatedPurpose());
                    return;
                }

                // Have user pressed cancel in which case we have an 'error' condition,
                if (_activityContent.UserAction == ActivitiesInterface.UserAction.Cancel) {
                    // Signal 'cancel'
                    base.InvokeDone(new CancelPurpose());
                    return;
                }

                // Signal 'retry'
                base.InvokeDone(new RetryPurpose());
            }
            else {
                if (Terminating) {
                    // Done with termination
                    base.InvokeDone(new TerminatedPurpose());
                    return;
                }

                // Finished with failure, will abort
                base.InvokeDone(new FailurePurpose());
            }
        }
    }
}
