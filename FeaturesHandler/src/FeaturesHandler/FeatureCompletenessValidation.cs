/*
 * Checks that a chosen list of features (featuresInfos) also contains the features that other
 * chosen features depend on, given the features the device offers (deviceFeaturesInfos). Both
 * public overloads funnel into one private method that runs several checks. Each check returns a
 * pass flag and a list of feature ids that are missing or in conflict. The flags are combined with
 * a non-short-circuit AND and the id lists are merged without duplicates. The only shared state is
 * two static, read-only lists of feature ids. The override-conflict check runs only when the file
 * version is older than the version constant.
 */
using System.Collections.Generic;
using System.Linq;
using FileHandler;

namespace FeaturesHandler
{
    public static class FeatureCompletenessValidation
    {
        /// <summary>
        /// Version cut-off for the override-conflict check. Version 10 gives 10 &lt; 11, so the
        /// check runs; versions 11 and above skip it.
        /// </summary>
        private const int SAVE_DATA_VERSION_WITH_IMPROVED_INTERFACE_SELECTION_OVERRIDE_CHANGES = 11;

        /// <summary>
        /// Features that, on a device offering InterfaceSelection, may only appear when
        /// InterfaceSelection is also chosen. They are read by
        /// VerifyPartialInterfaceSelectionFeatures.
        /// </summary>
        private static readonly List<string> _interfaceSelectionSupportedFeatures = new List<string>  
                                                                                           {
                                                                                           Utility.FeatureSet.AmpDimLed.FeatureId,
                                                                                           Utility.FeatureSet.DynadimLed.FeatureId,
                                                                                           Utility.FeatureSet.LineSwitch.FeatureId,
                                                                                           Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId,
                                                                                           };


        /// <summary>
        /// Same role for ControlsInterfaceSelection, read by
        /// VerifyPartialControlsInterfaceFeatures. LineSwitch and MinDimLevelOneToTenVolt appear in
        /// both lists, so one such feature can trigger both checks.
        /// </summary>
        private static readonly List<string> _controlsInterfaceSelectionSupportedFeatures = new List<string>
                                                                                           {
                                                                                           Utility.FeatureSet.AmpDim.FeatureId,
                                                                                           Utility.FeatureSet.CodedMains.FeatureId,
                                                                                           Utility.FeatureSet.Dynadim.FeatureId,
                                                                                           Utility.FeatureSet.DynadimmerDualChannel.FeatureId,
                                                                                           Utility.FeatureSet.LineSwitch.FeatureId,
                                                                                           Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId,
                                                                                           };


        /// <summary>
        /// Without a file version, passes false, so the override-conflict check is never run
        /// through this overload.
        /// </summary>
        public static bool VerifyFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            return VerifyFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out missingRelatedFeatures, false);
        }

        /// <summary>
        /// The bool passed on is true only for files saved before the version constant, which
        /// enables the override-conflict check.
        /// </summary>
        public static bool VerifyFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures, int featureFileVersion)
        {
            return VerifyFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out missingRelatedFeatures,
                                                  featureFileVersion < SAVE_DATA_VERSION_WITH_IMPROVED_INTERFACE_SELECTION_OVERRIDE_CHANGES);
        }

        /// <summary>
        /// Runs the controls-interface checks first, then the optional override-conflict check,
        /// then the interface-selection checks. Each result is ANDed into verifyResult with &amp;=,
        /// which evaluates its right side even after a failure. Every check therefore runs, and all
        /// missing ids are collected in one pass instead of stopping at the first problem.
        /// </summary>
        private static bool VerifyFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures, bool validateOverrideConflicts)
        {
            bool verifyResult;
            List<string> overrideFeatures, controlsInterfaceModeFeatures, controlsInterfaceDeviceFeatures, partialFeatures;

            // The out list must be assigned before any return, so a fresh list is created on each
            // call.
            missingRelatedFeatures = new List<string>();

            verifyResult = VerifyControlsInterfaceFeatureCompleteness(featuresInfos, out controlsInterfaceModeFeatures);
            missingRelatedFeatures.AddRange(controlsInterfaceModeFeatures);

            // Fails when the device offers ControlsInterfaceSelection but the file lacks it while
            // holding a feature that needs it.
            verifyResult &= VerifyPartialControlsInterfaceFeatures(featuresInfos, deviceFeaturesInfos, out controlsInterfaceDeviceFeatures);
            missingRelatedFeatures.AddRange(controlsInterfaceDeviceFeatures);

            // Only files older than the version constant reach this check; newer files skip
            // override conflicts entirely.
            if (validateOverrideConflicts)
            {
                verifyResult &= VerifyControlsInterfaceFeatureOverrideConflicts(featuresInfos, out overrideFeatures);
                missingRelatedFeatures.AddRange(overrideFeatures);
            }

            verifyResult &= VerifyPartialFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out partialFeatures);
            missingRelatedFeatures.AddRange(partialFeatures);

            // Several checks can add the same id; for example, ControlsInterfaceSelection can come
            // from the partial check and from each conflict group. Distinct collapses these
            // repeats while keeping the first-seen order.
            missingRelatedFeatures = missingRelatedFeatures.Distinct().ToList();

            return verifyResult;
        }

        /// <summary>
        /// Groups the three interface-selection checks using the same collect-all &amp;= pattern as
        /// the caller. It returns a pass flag plus the concatenated ids, which may repeat until the
        /// caller's Distinct.
        /// </summary>
        private static bool VerifyPartialFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos,
                                                      out List<string> missingRelatedFeatures)
        {
            bool verifyResult;
            List<string> interfaceFeatures, interfaceDependentFeatures, selectedInterfaceFeatures;
            missingRelatedFeatures = new List<string>();

            verifyResult = VerifyPartialInterfaceSelectionFeatures(featuresInfos, deviceFeaturesInfos, out interfaceFeatures);
            missingRelatedFeatures.AddRange(interfaceFeatures);

            verifyResult &= VerifyPartialInterfaceSelectionDependentFeatures(featuresInfos, deviceFeaturesInfos, out interfaceDependentFeatures);
            missingRelatedFeatures.AddRange(interfaceDependentFeatures);

            verifyResult &= VerifyInterfaceSelectionFeatureCompleteness(featuresInfos, out selectedInterfaceFeatures);
            missingRelatedFeatures.AddRange(selectedInterfaceFeatures);

            return verifyResult;
        }

        // When the device has interface selection but it is not selected, any interface selection supported feature requires it
        private static bool VerifyPartialInterfaceSelectionFeatures(List<IFeatureInfo> featuresInfos,
                                                            List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            // A null list on either side passes. The method also passes when the device lacks
            // InterfaceSelection or the file already has it.
            missingRelatedFeatures = new List<string>();

            // Example: the device offers InterfaceSelection, and the file has AmpDimLed but not
            // InterfaceSelection. The loop finds AmpDimLed, adds the InterfaceSelection id once
            // and returns false immediately.
            if (featuresInfos != null && deviceFeaturesInfos != null &&
                deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId) &&
                featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.InterfaceSelection.FeatureId))
            {
                foreach (var featureInfo in featuresInfos)
                {
                    if (_interfaceSelectionSupportedFeatures.Contains(featureInfo.Feature.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.InterfaceSelection.FeatureId);
                        return false;
                    }
                }
            }

            return true;
        }

        // Dynadim LED needs line switch or min dim level, whichever the device supports
        private static bool VerifyPartialInterfaceSelectionDependentFeatures(List<IFeatureInfo> featuresInfos,
                                                            List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            // Null lists pass, as does a file without DynadimLed, since the rule only concerns
            // DynadimLed.
            missingRelatedFeatures = new List<string>();

            if (featuresInfos == null || deviceFeaturesInfos == null)
            {
                return true;
            }

            if (!featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.DynadimLed.FeatureId))
            {
                return true;
            }

            // Either LineSwitch or MinDimLevelOneToTenVolt satisfies the dependency; both are not
            // needed.
            if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.LineSwitch.FeatureId ||
                                      x.Feature.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
            {
                return true;
            }

            // When the device offers both, LineSwitch is checked first, so only LineSwitch is
            // reported. MinDimLevelOneToTenVolt is requested only when the device lacks
            // LineSwitch. If the device offers neither, nothing is required.
            if (deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.LineSwitch.FeatureId))
            {
                missingRelatedFeatures.Add(Utility.FeatureSet.LineSwitch.FeatureId);
                return false;
            }

            if (deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
            {
                missingRelatedFeatures.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes when there is no InterfaceSelection entry or its view model is not an
        /// InterfaceSelectionViewModel. If several entries share the id, only the first one found
        /// is used.
        /// </summary>
        private static bool VerifyInterfaceSelectionFeatureCompleteness(List<IFeatureInfo> featuresInfos, out List<string> missingRelatedFeatures)
        {
            missingRelatedFeatures = new List<string>();

            if (featuresInfos == null ||
                !featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId))
            {
                return true;
            }

            var interfaceSelectionVM = featuresInfos.First(x => x.Feature.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId).ViewModel
                                       as FeatureInterfaceSelection.InterfaceSelectionViewModel;
            if (interfaceSelectionVM == null)
            {
                return true;
            }

            return VerifySelectedInterfaceFeature(interfaceSelectionVM, featuresInfos, ref missingRelatedFeatures);
        }

        // The feature belonging to the selected interface has to be present
        private static bool VerifySelectedInterfaceFeature(FeatureInterfaceSelection.InterfaceSelectionViewModel viewModel,
                                                            List<IFeatureInfo> featuresInfos, ref List<string> missingRelatedFeatures)
        {
            // Maps the selected interface number to the feature it needs. 1 needs
            // MinDimLevelOneToTenVolt, 2 needs DynadimLed, 4 needs AmpDimLed and 5 needs
            // LineSwitch. Any other value, such as 0 or 3, falls through and passes. At most one
            // id is added to the list passed by ref.
            switch (viewModel.ViewModelData.SelectedInterface.Value)
            {
                case 1:
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
                        return false;
                    }
                    break;
                case 2:
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.DynadimLed.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.DynadimLed.FeatureId);
                        return false;
                    }
                    break;
                case 4:
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.AmpDimLed.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.AmpDimLed.FeatureId);
                        return false;
                    }
                    break;
                case 5:
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.LineSwitch.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.LineSwitch.FeatureId);
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Passes when ControlsInterfaceSelection is absent or its view model is not the expected
        /// type. Otherwise it checks the selected interface's feature and each enabled override
        /// feature. It reports every missing one rather than stopping at the first.
        /// </summary>
        private static bool VerifyControlsInterfaceFeatureCompleteness(List<IFeatureInfo> featuresInfos, out List<string> missingRelatedFeatures)
        {
            bool verifyResult = true;
            missingRelatedFeatures = new List<string>();
            string interfaceFeatureId;
            FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel controlsInterfaceSelectionVM;

            if (featuresInfos == null ||
                !featuresInfos.Any(f => f.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId))
            {
                return true;
            }

            controlsInterfaceSelectionVM =
                featuresInfos.First(
                    f =>
                    f.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId).ViewModel as FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel;
            if (controlsInterfaceSelectionVM == null)
            {
                return true;
            }

            //The feature of the selected interface must be added
            interfaceFeatureId = controlsInterfaceSelectionVM.ViewModelData.AvailableInterfaces.Parameters[controlsInterfaceSelectionVM.ViewModelData.SelectedInterface.Value].Name;

            // The selected interface value is used as an index into
            // AvailableInterfaces.Parameters, and that parameter's Name is treated as a feature
            // id. It is enforced only when GetLongNameByFeatureId returns a non-null name.
            // Parameter names that are not known features therefore add no requirement.
            if (Utility.FeatureSet.GetLongNameByFeatureId(interfaceFeatureId) != null)
            {
                if (featuresInfos.All(x => x.Feature.FeatureId != interfaceFeatureId))
                {
                    verifyResult = false;
                    missingRelatedFeatures.Add(interfaceFeatureId);
                }
            }

            // Only override entries whose dictionary value is true are considered. Each one that
            // is a known feature and absent from the file is added; verifyResult turns false but
            // the loop continues, so several ids can be reported.
            if (controlsInterfaceSelectionVM.ViewModelData.HasOverrideFunctionality)
            {
                //gets all overrides features with some value
                var enabledOverridenInterfaces =
                    controlsInterfaceSelectionVM.ViewModelData.OverrideInterfacesFeaturesWithValues.Where(
                        x => x.Value).Select(x => x.Key);

                //for each enabled overriden feature
                foreach (var enabledOverridenInterface in enabledOverridenInterfaces)
                {
                    //check if there is feature with that id
                    if (Utility.FeatureSet.GetLongNameByFeatureId(enabledOverridenInterface) != null)
                    {
                        //check if any of features in file has that id
                        if (featuresInfos.All(x => x.Feature.FeatureId != enabledOverridenInterface))
                        {
                            verifyResult = false;
                            missingRelatedFeatures.Add(enabledOverridenInterface);
                        }
                    }
                }
            }

            return verifyResult;
        }

        //When the device has controls interface selection but it is not selected, any controls interface supported feature requires it
        private static bool VerifyPartialControlsInterfaceFeatures(List<IFeatureInfo> featuresInfos,
                                                            List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            // Same pattern as VerifyPartialInterfaceSelectionFeatures, but for
            // ControlsInterfaceSelection and its supported-feature list. It stops at the first
            // matching feature and adds the ControlsInterfaceSelection id once.
            missingRelatedFeatures = new List<string>();

            if (deviceFeaturesInfos != null && featuresInfos != null &&
                deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId) &&
                featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.ControlsInterfaceSelection.FeatureId))
            {
                foreach (var featureInfo in featuresInfos)
                {
                    if (_controlsInterfaceSelectionSupportedFeatures.Contains(featureInfo.Feature.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike the other checks, the pass flag is derived from the list itself: the result is
        /// true exactly when nothing was added. The early returns therefore yield true, because the
        /// list is still empty there.
        /// </summary>
        private static bool VerifyControlsInterfaceFeatureOverrideConflicts(List<IFeatureInfo> featuresInfos, out List<string> missingRelatedFeatures)
        {
            missingRelatedFeatures = new List<string>();

            if (featuresInfos == null ||
                !featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId))
            {
                return missingRelatedFeatures.Count == 0;
            }

            var controlsInterface = featuresInfos.First(f => f.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
            var controlsInterfaceVM = controlsInterface.ViewModel as FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel;
            if (controlsInterfaceVM == null)
            {
                return missingRelatedFeatures.Count == 0;
            }

            // Reads the selected interface the same way as
            // VerifyControlsInterfaceFeatureCompleteness. The enabled overrides are materialized
            // with ToList, so the three group checks below test the same snapshot without
            // re-running the query.
            var interfaceFeatureId = controlsInterfaceVM.ViewModelData.AvailableInterfaces.Parameters[controlsInterfaceVM.ViewModelData.SelectedInterface.Value].Name;
            var enabledOverridenInterfaces =
                    controlsInterfaceVM.ViewModelData.OverrideInterfacesFeaturesWithValues.Where(
                        x => x.Value).Select(x => x.Key).ToList();

            // Each of the three groups is checked independently. A conflict adds both the
            // feature's id and the ControlsInterfaceSelection id, so the caller's Distinct later
            // removes the repeated ControlsInterfaceSelection entries.
            if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.Dynadim.FeatureId))
            {
                var dynadimFeature = featuresInfos.First(f => f.Feature.FeatureId == Utility.FeatureSet.Dynadim.FeatureId);

                if (IsDynadimFeatureGroupInvalid(dynadimFeature, interfaceFeatureId, enabledOverridenInterfaces))
                {
                    missingRelatedFeatures.Add(Utility.FeatureSet.Dynadim.FeatureId);
                    missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
                }
            }

            if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId))
            {
                var dynadimMCFeature = featuresInfos.First(f => f.Feature.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId);

                if (IsDynadimMCFeatureGroupInvalid(dynadimMCFeature, interfaceFeatureId, enabledOverridenInterfaces))
                {
                    missingRelatedFeatures.Add(Utility.FeatureSet.DynadimmerDualChannel.FeatureId);
                    missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
                }
            }

            if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.CodedMains.FeatureId))
            {
                var codedMainsFeature = featuresInfos.First(f => f.Feature.FeatureId == Utility.FeatureSet.CodedMains.FeatureId);

                if (IsCodedMainsInvalid(codedMainsFeature, interfaceFeatureId, enabledOverridenInterfaces))
                {
                    missingRelatedFeatures.Add(Utility.FeatureSet.CodedMains.FeatureId);
                    missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
                }
            }

            return missingRelatedFeatures.Count == 0;
        }

        /// <summary>
        /// The dual-channel feature's own override flag must agree with the controls interface.
        /// With the flag on, the selected interface must be DynadimmerDualChannel and at least one
        /// override must be enabled. With the flag off, that selection combined with enabled
        /// overrides is a conflict. Example: flag on with a different interface selected is
        /// invalid; flag off, DualChannel selected and no overrides is valid.
        /// </summary>
        private static bool IsDynadimMCFeatureGroupInvalid(IFeatureInfo dynadimMCFeature, string selectedInterfaceFeatureId,
            IEnumerable<string> enabledOverridenInterfaces)
        {
            FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModel dynadimmerDualChannelViewModel = dynadimMCFeature.ViewModel as FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModel;
            if (dynadimmerDualChannelViewModel != null
                && dynadimmerDualChannelViewModel.ViewModelData.OverrideEnabled.Value)
            {
                // object.Equals is used so that a null selected id compares as not equal instead
                // of throwing.
                if (!object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.DynadimmerDualChannel.FeatureId) || !enabledOverridenInterfaces.Any())
                {
                    return true;
                }
            }
            else if (dynadimmerDualChannelViewModel != null
                && object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.DynadimmerDualChannel.FeatureId)
                && enabledOverridenInterfaces.Any())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same agreement rule as IsDynadimMCFeatureGroupInvalid, applied to the Dynadim feature
        /// and its OverrideEnabled flag. Example: flag off, Dynadim selected and one override
        /// enabled returns true, meaning a conflict.
        /// </summary>
        private static bool IsDynadimFeatureGroupInvalid(IFeatureInfo dynadimFeature, string selectedInterfaceFeatureId,
            IEnumerable<string> enabledOverridenInterfaces)
        {
            FeatureDynadimmer.DynadimmerViewModel dynadimmerViewModel = dynadimFeature.ViewModel as FeatureDynadimmer.DynadimmerViewModel;
            if (dynadimmerViewModel != null 
                && dynadimmerViewModel.ViewModelData.OverrideEnabled.Value)
            {
                if (!object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.Dynadim.FeatureId) || !enabledOverridenInterfaces.Any())
                {
                    return true;
                }
            }
            else if (dynadimmerViewModel != null
                && object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.Dynadim.FeatureId)
                && enabledOverridenInterfaces.Any())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same agreement rule, applied to Coded Mains, whose flag is named Override rather than
        /// OverrideEnabled. If the view model is not a CodedMainsViewModel, the method returns
        /// false, so the group is never reported.
        /// </summary>
        private static bool IsCodedMainsInvalid(IFeatureInfo codedMainsFeature, string selectedInterfaceFeatureId,
            IEnumerable<string> enabledOverridenInterfaces)
        {
            FeatureCodedMains.CodedMainsViewModel codedMainsViewModel = codedMainsFeature.ViewModel as FeatureCodedMains.CodedMainsViewModel;
            if (codedMainsViewModel != null 
                && codedMainsViewModel.ViewModelData.Override.Value)
            {
                if (!object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.CodedMains.FeatureId) || !enabledOverridenInterfaces.Any())
                {
                    return true;
                }
            }
            else if (codedMainsViewModel != null
                && object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.CodedMains.FeatureId)
                && enabledOverridenInterfaces.Any())
            {
                return true;
            }

            return false;
        }
    }
}
