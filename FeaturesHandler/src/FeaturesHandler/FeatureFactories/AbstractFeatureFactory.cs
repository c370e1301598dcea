/*
 * Builds the list of feature entries a connected device exposes. For each feature id the device
 * reports, the code finds a plugin, asks it for a view model at the reported version and for a
 * data handler, wraps that handler in a ScriptDataHandler and stores everything in a FeatureInfo.
 * InitializeFeatures runs fixed groups in a set order, with ActiLume and other precedence features
 * first and two subclass hooks in between, so the list order follows the group order. When every
 * group has run, entries the privileges may not show are dropped, the occupancy and
 * field-task-tuning entries may be merged, and each entry gets a FeatureType read from the SQLite
 * feature table.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Dynamic;
using System.Linq;
using DatabaseHandler;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureOwp;
using FeaturesHandler.DataHandler;
using FeaturesHandler.ViewModel;
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Turns a device's reported feature settings into FeatureInfo entries. Subclasses choose the
    /// application profile and add their own entries through the abstract hooks, while the
    /// grouping, filtering, merging and type lookup here are shared.
    /// </summary>
    public abstract class AbstractFeatureFactory : IFeatureFactory
    {
        /// <summary>
        /// Subclass hook called once, near the end of InitializeFeatures and after the
        /// write-protection group is built, so entries it adds are never marked write-protectable
        /// by BuildNeverGroup but still pass through the show-privilege filter. A call with three
        /// arguments binds to the private overload instead, because this one takes two.
        /// </summary>
        internal abstract void AddPlatformFeatures(List<IFeatureInfo> featureListToBuild, IPrivileges privileges);

        /// <summary>
        /// Subclass hook called after the coded-light group and before BuildNeverGroup, so entries
        /// it adds are marked write-protectable when their ids appear in GetSupportedFeatures for
        /// the reported Owp version.
        /// </summary>
        internal abstract void AddDeviceSpecificFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges);

        /// <summary>
        /// Supplies the profile handed to every ScriptDataHandler this factory creates. It is
        /// called again for each entry built, and no value is cached here.
        /// </summary>
        protected abstract ApplicationProfile GetApplicationProfile();

        /// <summary>
        /// Returns an empty list when no device is given or when the device reports
        /// SupportsWriteProtectionError, so callers get no features at all in those cases.
        /// Otherwise the steps below run in a fixed order, each appends to the same list, and later
        /// steps read what earlier ones added.
        /// </summary>
        public List<IFeatureInfo> InitializeFeatures(List<IFeatureSettings> deviceFeatures, IDevice device = null)
        {
            // One privileges object is shared by every handler and FeatureInfo built in this call,
            // and it also drives the show filter further down.
            IPrivileges privileges = new PrivilegesNative();
            List<IFeatureInfo> featuresList = new List<IFeatureInfo>();

            if (device == null)
            {
                return featuresList;
            }

            if (device.DeviceProperties.SupportsWriteProtectionError)
            {
                return featuresList;
            }

            // first take all handlers for device features with very high precedence
            BuildFeaturesWithPrecedence(featuresList, deviceFeatures, device, privileges, true);

            // Three arguments bind to the private AddPlatformFeatures overload, not to the
            // abstract hook. The hook runs separately near the end with two arguments.
            AddPlatformFeatures(featuresList, deviceFeatures, privileges);
            BuildFeaturesForSpecificOemGroup(featuresList, deviceFeatures, privileges);
            BuildFeaturesForSystemGroup(featuresList, deviceFeatures, privileges);
            BuildFeaturesForCliGroup(featuresList, deviceFeatures, privileges);
            BuildFeaturesForDaliStandardGroup(featuresList, deviceFeatures, privileges);
            BuildFeaturesForInterfaceSelectionGroup(featuresList, deviceFeatures, privileges);
            BuildResetModulesFeature(featuresList, deviceFeatures, privileges);
            BuildFeaturesForCodedLightGroup(featuresList, deviceFeatures, privileges);
            AddDeviceSpecificFeatures(featuresList, deviceFeatures, privileges);
            // Must run after every group whose entries can be write-protected, because it only
            // marks and lists entries already in the list.
            BuildNeverGroup(featuresList, deviceFeatures, privileges);
            // The abstract subclass hook. Entries added here come after the write-protection step,
            // so that step does not mark them.
            AddPlatformFeatures(featuresList, privileges);

            // Hidden entries are collected first and removed in a second loop, because removing
            // from featuresList while enumerating it would throw. An entry is hidden when its id
            // has no FeatureCode mapping or when the privileges deny showing it.
            var hiddenFeatures = new List<IFeatureInfo>();
            foreach (var featureInfos in featuresList)
            {
                var f = FeatureMapper.FromFeatureId(featureInfos.Feature.FeatureId);
                if (f == null || !privileges.IsShowAllowedOnFeature(f.Value))
                {
                    hiddenFeatures.Add(featureInfos);
                }
            }

            foreach (var hiddenFeature in hiddenFeatures)
            {
                featuresList.Remove(hiddenFeature);
            }

            // Runs after filtering, so the merge happens only if both source entries survived it.
            // The combined entry it adds is not checked against the show privilege.
            BuildFeaturesForFeatureBoxGroup(featuresList, deviceFeatures, privileges);

            // Every remaining entry, including a merged one, gets its FeatureType from the
            // database here. A database failure therefore throws out of InitializeFeatures after
            // all building is done.
            AddHotSpareHandler(featuresList);

            return featuresList;
        }

        /// <summary>
        /// Adds one entry per listed feature that the device reports and that has a plugin, in the
        /// order of featuresToInitialize rather than the device's order. The version comes from the
        /// first matching device setting, so a duplicate device entry for the same id contributes
        /// only its first version. Features without a plugin are skipped silently. The data handler
        /// gets per-feature read and write flags from GetPrivileges, while the script handler and
        /// FeatureInfo get the shared privileges object. The file handler is the data handler cast
        /// to IFileDataHandler, and it is null when the plugin's handler does not implement that
        /// interface.
        /// </summary>
        internal void BuildFeatureInfos(List<IFeatures> featuresToInitialize, ref List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            foreach (var feature in featuresToInitialize.Where(f => deviceFeatures.Any(df => df.FeatureId.Equals(f.FeatureId))))
            {
                var featurePlugin = FeaturePluginLoader.FindPlugin(feature.FeatureId);

                if (featurePlugin != null)
                {
                    // The Where filter above guarantees a matching setting, so FirstOrDefault does
                    // not return null here.
                    int version = deviceFeatures.FirstOrDefault(f => f.FeatureId == feature.FeatureId).FeatureVersion;

                    var featureViewModel = featurePlugin.GetViewModel(version);
                    var featureDataHandler = featurePlugin.GetDataHandler(featureViewModel, feature, GetPrivileges(feature.FeatureId, privileges));

                    var featureScriptHandler = new ScriptDataHandler(featureDataHandler, privileges, GetApplicationProfile(), false);

                    featureListToBuild.Add(new FeatureInfo(featureScriptHandler, featureDataHandler as IFileDataHandler, feature, featureViewModel, version, privileges));
                }
            }
        }

        /// <summary>
        /// Adds whichever of the listed entries the device reports. It runs after the DALI standard
        /// group and before the reset-modules feature.
        /// </summary>
        private void BuildFeaturesForInterfaceSelectionGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.ComBox,
                FeatureSet.PowerBox,
                FeatureSet.ComBoxReadOnly
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        /// <summary>
        /// Adds the reset-modules command only when the device reports it and a plugin exists.
        /// Single throws InvalidOperationException if the device reports that id more than once.
        /// Unlike BuildFeatureInfos, the data handler gets no per-feature privilege data and no
        /// file handler is passed. The FeatureInfo instead receives explicit FeatureSettings built
        /// from the id and the reported version.
        /// </summary>
        private void BuildResetModulesFeature(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            if (!deviceFeatures.Any(f => f.FeatureId == FeatureSet.ResetModulesValuesCommand.FeatureId))
            {
                return;
            }

            var version = deviceFeatures.Single(f => f.FeatureId == FeatureSet.ResetModulesValuesCommand.FeatureId).FeatureVersion;
            var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.ResetModulesValuesCommand.FeatureId);

            if (featurePlugin == null)
            {
                return;
            }

            var featureViewModel = featurePlugin.GetViewModel(version);
            var featureDataHandler = featurePlugin.GetDataHandler(featureViewModel);
            var featureScriptHandler = new ScriptDataHandler(featureDataHandler, privileges, GetApplicationProfile(), false);
            var featureSettings = new FeatureSettings(FeatureSet.ResetModulesValuesCommand.FeatureId, version);

            featureListToBuild.Add(
                new FeatureInfo(featureScriptHandler, FeatureSet.ResetModulesValuesCommand, featureViewModel, featureSettings, privileges));
        }

        /// <summary>
        /// Adds two entries whose presence depends on other reported settings. CodedLightRandomize
        /// is added at fixed version 1 only when the device reports CodedLight at version 2;
        /// CodedLight version 3, for example, adds nothing. DtlUnlock is added only when the device
        /// reports both DriverTemperatureProtection and DtlUnlock, and only when DtlUnlock is at
        /// version 1.
        /// </summary>
        private void BuildFeaturesForCodedLightGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.CodedLight.FeatureId))
            {
                // Single throws InvalidOperationException if CodedLight is reported more than
                // once.
                var codedLightVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.CodedLight.FeatureId).FeatureVersion;

                if (codedLightVersion == 2)
                {
                    // The randomize entry uses version 1 whatever the device reports, and its
                    // FeatureSettings record that same version.
                    var version = 1;
                    var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.CodedLightRandomize.FeatureId);

                    if (featurePlugin != null)
                    {
                        var featureViewModel = featurePlugin.GetViewModel(version);
                        var featureDataHandler = featurePlugin.GetDataHandler(featureViewModel);
                        var featureSettings = new FeatureSettings(FeatureSet.CodedLightRandomize.FeatureId, version);
                        var featureScriptHandler = new ScriptDataHandler(featureDataHandler, privileges, GetApplicationProfile(), false);

                        featureListToBuild.Add(
                            new FeatureInfo(featureScriptHandler, FeatureSet.CodedLightRandomize, featureViewModel, featureSettings, privileges));
                    }
                }
            }

            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.DriverTemperatureProtection.FeatureId) &&
                deviceFeatures.Any(f => f.FeatureId == FeatureSet.DtlUnlock.FeatureId))
            {
                var version = deviceFeatures.Single(f => f.FeatureId == FeatureSet.DtlUnlock.FeatureId).FeatureVersion;

                // Any other DtlUnlock version returns from the method. Since this is the last
                // block, nothing else is skipped.
                if (version != 1)
                {
                    return;
                }

                var dtlUnlockPlugin = FeaturePluginLoader.FindPlugin(FeatureSet.DtlUnlock.FeatureId);

                if (dtlUnlockPlugin != null)
                {
                    var featureViewModel = dtlUnlockPlugin.GetViewModel(version);
                    var featureDataHandler = dtlUnlockPlugin.GetDataHandler(featureViewModel);
                    var featureScriptHandler = new ScriptDataHandler(featureDataHandler, privileges, GetApplicationProfile(), false);
                    var featureSettings = new FeatureSettings(FeatureSet.DtlUnlock.FeatureId, version);

                    featureListToBuild.Add(
                        new FeatureInfo(featureScriptHandler, FeatureSet.DtlUnlock, featureViewModel, featureSettings, privileges));
                }
            }
        }

        /// <summary>
        /// Builds the entries that must come first in the list: the three ActiLume groups, then the
        /// listed features through BuildFeatureInfos. fullFunctionality is forwarded to the
        /// ActiLume view models as their HasOwp member or special parameter, and InitializeFeatures
        /// passes true.
        /// </summary>
        private void BuildFeaturesWithPrecedence(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IDevice device, IPrivileges privileges, bool fullFunctionality)
        {
            BuildFeaturesForActiLumeGroup(featureListToBuild, deviceFeatures, privileges, fullFunctionality);
            BuildFeaturesForActiLumeGarraNixroup(featureListToBuild, deviceFeatures, privileges);
            // Only this group receives the device itself, because its modes come from
            // device.Features rather than from deviceFeatures.
            BuildFeaturesForActiLumeWiredGroup(featureListToBuild, deviceFeatures, device, privileges, fullFunctionality);

            // These entries are appended after all ActiLume entries, in this order, for whichever
            // of them the device reports.
            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.ControlsInterfaceSelection,
                FeatureSet.TouchAndDim,
                FeatureSet.DaliPowerSupply,
                FeatureSet.SrPowerSupply,
                FeatureSet.OccupancyDaylight,
                FeatureSet.FieldTaskTuning,
                FeatureSet.Lcu2070,
                FeatureSet.Lcu2071,
                FeatureSet.DloDls,
                FeatureSet.OsGlb,
                FeatureSet.StepDimming,
                FeatureSet.SrBridgeLoadSpecification,
                FeatureSet.SrBridgeZtvOutput,
                FeatureSet.SrBridgeRelaySwitchedOutput,
                FeatureSet.DwellTime,
                FeatureSet.Lpt,
                FeatureSet.Fcc,
                FeatureSet.FccRed,
                FeatureSet.AuxPowerSupply,
                FeatureSet.TxPower
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        private void BuildFeaturesForDaliStandardGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.Emergency,
                FeatureSet.Dali102,
                FeatureSet.CodedMains,
                FeatureSet.CodedMainsReceiver,
                FeatureSet.Dali202,
                FeatureSet.GenericLampSelection,
                FeatureSet.DiiADiagnosticsLuminaireMaintenance,
                FeatureSet.Dali207,
                FeatureSet.Dali209,
                FeatureSet.MultiConfigMode,
                FeatureSet.Dali102DC,
                FeatureSet.Dali207DC,
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        /// <summary>
        /// Adds the general ActiLume entry first, then one entry per mode and one per scene, each
        /// sorted by FeatureIdExtension so that mode 1 precedes mode 2 regardless of device order.
        /// Modes and scenes whose extension is null are skipped. Each mode or scene gets its own
        /// view model from the same plugin, learns its id through an ExpandoObject, and carries
        /// that id as the extension in its FeatureSettings, so several entries can share one
        /// feature id.
        /// </summary>
        private void BuildFeaturesForActiLumeGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges, bool fullFunctionality)
        {
            // OrderBy on a nullable key places null extensions first. The null check in the loop
            // then skips them.
            var actiLumeModes = deviceFeatures.Where(f => f.FeatureId == FeatureSet.ActiLumeMode.FeatureId).OrderBy(f => f.FeatureIdExtension).ToList();

            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.ActiLumeGeneral.FeatureId))
            {
                var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeGeneral.FeatureId);

                if (featurePlugin != null)
                {
                    var featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.ActiLumeGeneral.FeatureId).FeatureVersion;
                    // The general view model receives the bare fullFunctionality flag as its
                    // special parameter, while modes and scenes receive an ExpandoObject.
                    var viewModel = featurePlugin.GetViewModel(featureVersion, specialParametersObject: fullFunctionality);
                    var dataHandler = featurePlugin.GetDataHandler(viewModel);

                    featureListToBuild.Add(new FeatureInfo(new ScriptDataHandler(dataHandler, privileges, GetApplicationProfile(), false),
                        dataHandler as IFileDataHandler, FeatureSet.ActiLumeGeneral, viewModel, featureVersion, privileges));
                }
            }

            // build all feature modes
            foreach (var mode in actiLumeModes)
            {
                if (mode.FeatureIdExtension != null)
                {
                    var featureMode = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeMode.FeatureId);
                    if (featureMode != null)
                    {
                        var modeId = mode.FeatureIdExtension.Value;
                        var version = mode.FeatureVersion;
                        // Members of an ExpandoObject exist only by name, so any consumer reading
                        // ActiLumeModeId or HasOwp depends on these exact spellings.
                        dynamic extraLoaderArgs = new ExpandoObject();
                        extraLoaderArgs.ActiLumeModeId = modeId;
                        extraLoaderArgs.HasOwp = fullFunctionality;

                        FeatureViewModel viewModelData = featureMode.GetViewModel(version, specialParametersObject: extraLoaderArgs);
                        var dataHandlerData = featureMode.GetDataHandler(viewModelData);

                        // Mode and scene script handlers here are created with the last flag set
                        // to true, whereas general entries and BuildFeatureInfos entries use
                        // false.
                        var featureModeDataHandler = new ScriptDataHandler(dataHandlerData, privileges, GetApplicationProfile(), true);

                        featureListToBuild.Add(new FeatureInfo(featureModeDataHandler, dataHandlerData as IFileDataHandler, FeatureSet.ActiLumeMode, viewModelData, new FeatureSettings(FeatureSet.ActiLumeMode.FeatureId, version, modeId), privileges));
                    }
                }
            }

            // Scenes are built after the mode loop finishes, so every scene entry follows every
            // mode entry in the list.
            var actiLumeScenes = deviceFeatures.Where(f => f.FeatureId == FeatureSet.ActiLumeScene.FeatureId).OrderBy(f => f.FeatureIdExtension).ToList();
            foreach (var scene in actiLumeScenes)
            {
                if (scene.FeatureIdExtension != null)
                {
                    var featureScene = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeScene.FeatureId);
                    if (featureScene != null)
                    {
                        var sceneId = scene.FeatureIdExtension.Value;
                        var version = scene.FeatureVersion;
                        dynamic extraLoaderArgs = new ExpandoObject();
                        extraLoaderArgs.ActiLumeSceneId = sceneId;
                        extraLoaderArgs.HasOwp = fullFunctionality;

                        FeatureViewModel viewModelData = featureScene.GetViewModel(version, specialParametersObject: extraLoaderArgs);
                        var dataHandlerData = featureScene.GetDataHandler(viewModelData);

                        var featureSceneDataHandler = new ScriptDataHandler(dataHandlerData, privileges, GetApplicationProfile(), true);

                        featureListToBuild.Add(new FeatureInfo(featureSceneDataHandler, dataHandlerData as IFileDataHandler, FeatureSet.ActiLumeScene, viewModelData, new FeatureSettings(FeatureSet.ActiLumeScene.FeatureId, version, sceneId), privileges));
                    }
                }
            }
        }

        /// <summary>
        /// Handles the wireless ActiLume variant. Only modes with an extension value are kept,
        /// sorted ascending, and their ids go to the general view model as a list; reported
        /// extensions 3, 1 and 2, for example, reach it as 1, 2, 3. Each mode view model receives
        /// just its id as the special parameter, not an ExpandoObject, and its script handler uses
        /// false for the last flag, unlike the other ActiLume modes.
        /// </summary>
        private void BuildFeaturesForActiLumeGarraNixroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            var wirelessModes = deviceFeatures
                .Where(f => f.FeatureId == FeatureSet.ActiLumeWirelessMode.FeatureId && f.FeatureIdExtension.HasValue)
                .OrderBy(f => f.FeatureIdExtension).ToList();

            // The general entry is added even when no wireless modes are reported, in which case
            // it receives an empty id list.
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.ActiLumeGarraNixeneral.FeatureId))
            {
                var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeGarraNixeneral.FeatureId);

                if (featurePlugin != null)
                {
                    // wirelessModes already excludes null extensions, so this filter keeps every
                    // element.
                    var modeIds = wirelessModes.Where(f => f.FeatureIdExtension.HasValue).Select(f => f.FeatureIdExtension.Value).ToList();
                    var featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.ActiLumeGarraNixeneral.FeatureId).FeatureVersion;
                    var viewModel = featurePlugin.GetViewModel(featureVersion, specialParametersObject: modeIds);
                    var dataHandler = featurePlugin.GetDataHandler(viewModel);

                    featureListToBuild.Add(new FeatureInfo(new ScriptDataHandler(dataHandler, privileges, GetApplicationProfile(), false),
                        dataHandler as IFileDataHandler, FeatureSet.ActiLumeGarraNixeneral, viewModel, featureVersion, privileges));
                }
            }

            foreach (var mode in wirelessModes)
            {
                if (mode.FeatureIdExtension != null)
                {
                    var featureMode = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeWirelessMode.FeatureId);
                    if (featureMode != null)
                    {
                        var modeId = mode.FeatureIdExtension.Value;
                        var version = mode.FeatureVersion;

                        var viewModelData = featureMode.GetViewModel(version, specialParametersObject: modeId);
                        var dataHandlerData = featureMode.GetDataHandler(viewModelData);

                        var featureModeDataHandler = new ScriptDataHandler(dataHandlerData, privileges, GetApplicationProfile(), false);

                        featureListToBuild.Add(new FeatureInfo(featureModeDataHandler, dataHandlerData as IFileDataHandler, FeatureSet.ActiLumeWirelessMode, viewModelData, new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, version, mode.FeatureIdExtension), privileges));
                    }
                }
            }
        }

        /// <summary>
        /// Wired modes come from device.Features, while the general entry's presence and version,
        /// and all scenes, come from configFeatures. If device.Features is null, the
        /// null-conditional makes wiredModes null; then neither the general entry nor any mode
        /// entry is added, though scenes still are. Unlike the wireless group, the general entry
        /// also needs at least one mode with an extension.
        /// </summary>
        private void BuildFeaturesForActiLumeWiredGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> configFeatures, IDevice device, IPrivileges privileges, bool fullFunctionality)
        {
            var wiredModes = device.Features?
                .Where(f => f.FeatureId == FeatureSet.ActiLumeWiredMode.FeatureId && f.FeatureIdExtension.HasValue)
                .OrderBy(f => f.FeatureIdExtension).ToList();

            // wiredModes is null only when device.Features is null.
            if (configFeatures.Any(f => f.FeatureId == FeatureSet.ActiLumeWiredGeneral.FeatureId) && wiredModes != null)
            {
                var modeIds = wiredModes.Where(f => f.FeatureIdExtension.HasValue).Select(f => f.FeatureIdExtension.Value).ToList();

                if (modeIds.Any())
                {
                    var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeWiredGeneral.FeatureId);

                    if (featurePlugin != null)
                    {
                        // The version is read from configFeatures, not device.Features. Single
                        // throws if the general id appears there more than once.
                        var featureVersion = configFeatures.Single(f => f.FeatureId == FeatureSet.ActiLumeWiredGeneral.FeatureId).FeatureVersion;
                        var viewModel = featurePlugin.GetViewModel(featureVersion, specialParametersObject: modeIds);
                        var dataHandler = featurePlugin.GetDataHandler(viewModel);

                        featureListToBuild.Add(new FeatureInfo(new ScriptDataHandler(dataHandler, privileges, GetApplicationProfile(), false),
                            dataHandler as IFileDataHandler, FeatureSet.ActiLumeWiredGeneral, viewModel, featureVersion, privileges));
                    }
                }
            }

            if (wiredModes != null)
            {
                foreach (var mode in wiredModes)
                {
                    if (mode.FeatureIdExtension != null)
                    {
                        var featureMode = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeWiredMode.FeatureId);
                        if (featureMode != null)
                        {
                            var modeId = mode.FeatureIdExtension.Value;
                            var version = mode.FeatureVersion;
                            // Counts wired modes whose extension lies outside 16 to 31; for
                            // extensions 1, 2, 16, 17 and 40 the count is 3. The value is the same
                            // on every iteration and is passed to each mode view model as
                            // ActiLumeModeCount.
                            var modeCount = wiredModes.Count(f => f.FeatureIdExtension < 16 || f.FeatureIdExtension > 31);
                            dynamic extraLoaderArgs = new ExpandoObject();
                            extraLoaderArgs.ActiLumeModeId = modeId;
                            extraLoaderArgs.ActiLumeModeCount = modeCount;
                            extraLoaderArgs.HasOwp = fullFunctionality;

                            FeatureViewModel viewModelData = featureMode.GetViewModel(version, specialParametersObject: extraLoaderArgs);
                            var dataHandlerData = featureMode.GetDataHandler(viewModelData);

                            var featureModeDataHandler = new ScriptDataHandler(dataHandlerData, privileges, GetApplicationProfile(), true);

                            featureListToBuild.Add(new FeatureInfo(featureModeDataHandler, dataHandlerData as IFileDataHandler, FeatureSet.ActiLumeWiredMode, viewModelData, new FeatureSettings(FeatureSet.ActiLumeWiredMode.FeatureId, version, modeId), privileges));
                        }
                    }
                }
            }

            // Wired scenes come from configFeatures, so they are built even when device.Features
            // is null. Entries without an extension are skipped.
            var wiredScenes = configFeatures.Where(f => f.FeatureId == FeatureSet.ActiLumeWiredScene.FeatureId).OrderBy(f => f.FeatureIdExtension).ToList();
            foreach (var scene in wiredScenes)
            {
                if (scene.FeatureIdExtension != null)
                {
                    var featureScene = FeaturePluginLoader.FindPlugin(FeatureSet.ActiLumeWiredScene.FeatureId);
                    if (featureScene != null)
                    {
                        var version = scene.FeatureVersion;
                        var sceneId = scene.FeatureIdExtension.Value;
                        dynamic extraLoaderArgs = new ExpandoObject();
                        extraLoaderArgs.ActiLumeSceneId = sceneId;
                        extraLoaderArgs.HasOwp = fullFunctionality;

                        FeatureViewModel viewModelData = featureScene.GetViewModel(version, specialParametersObject: extraLoaderArgs);
                        var dataHandlerData = featureScene.GetDataHandler(viewModelData);

                        var featureSceneDataHandler = new ScriptDataHandler(dataHandlerData, privileges, GetApplicationProfile(), true);

                        featureListToBuild.Add(new FeatureInfo(featureSceneDataHandler, dataHandlerData as IFileDataHandler, FeatureSet.ActiLumeWiredScene, viewModelData, new FeatureSettings(FeatureSet.ActiLumeWiredScene.FeatureId, version, sceneId), privileges));
                    }
                }
            }
        }

        /// <summary>
        /// Private overload reached by the three-argument call in InitializeFeatures. It adds the
        /// listed platform entries the device reports, right after the precedence group.
        /// </summary>
        private void AddPlatformFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.LampSelection,
                FeatureSet.CloHid,
                FeatureSet.Dynadim,
                FeatureSet.LumiStep,
                FeatureSet.LineSwitch,
                FeatureSet.AmpDim,
                FeatureSet.Briretec,
                FeatureSet.BriretecMin
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        /// <summary>
        /// Adds the listed OEM entries through BuildFeatureInfos, then builds Zenmetix separately
        /// so its version can be remapped. CodedLight and DriverTemperatureProtection are added
        /// here. The later coded-light group checks the device settings for them, not this list.
        /// </summary>
        private void BuildFeaturesForSpecificOemGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.Lanralin,
                FeatureSet.LanralinMultiChannel,
                FeatureSet.Clo,
                FeatureSet.CloMultiChannel,
                FeatureSet.CloLite,
                FeatureSet.ActiveCooling,
                FeatureSet.MinDimLevel,
                FeatureSet.CctMultiChannel,
                FeatureSet.CodedLight,
                FeatureSet.OemTraceability,
                FeatureSet.DriverTemperatureProtection,
                FeatureSet.DtlLock,
                FeatureSet.FenraraIndoor,
                FeatureSet.FenraraLite,
                FeatureSet.NtcOnLedSet,
                FeatureSet.DynadimmerDualChannel,
                FeatureSet.LanralinDualChannel,
                FeatureSet.CloDualChannel,
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);

            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.Zenmetix.FeatureId))
            {
                // Single throws InvalidOperationException if Zenmetix is reported more than once.
                var version = deviceFeatures.Single(f => f.FeatureId == FeatureSet.Zenmetix.FeatureId).FeatureVersion;
                // A device reporting Zenmetix version 1 is loaded with the version 2 view model. The
                // FeatureInfo also records version 2.
                if (version == 1)
                {
                    version = 2;
                }

                var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Zenmetix.FeatureId);
                if (featurePlugin != null)
                {
                    var viewModel = featurePlugin.GetViewModel(version);
                    var dataHandler = featurePlugin.GetDataHandler(viewModel);

                    featureListToBuild.Add(new FeatureInfo(new ScriptDataHandler(dataHandler, privileges, GetApplicationProfile(), false),
                        dataHandler as IFileDataHandler, FeatureSet.Zenmetix, viewModel, version, privileges));
                }
            }
        }

        /// <summary>
        /// Adds the listed system entries the device reports, in list order, after the OEM group.
        /// </summary>
        private void BuildFeaturesForSystemGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.InterfaceSelection,
                FeatureSet.StartUpFadeTime,
                FeatureSet.Eol,
                FeatureSet.WorkingHours,
                FeatureSet.MinDimLevelOneToTenVolt,
                FeatureSet.MotorControl,
                FeatureSet.DriverAddressing,
                FeatureSet.DeviceInfo,
                FeatureSet.SelfContainedEmergency,
                FeatureSet.AmpDimLed,
                FeatureSet.DynadimLed,
                FeatureSet.TunableWhite,
                FeatureSet.FenraraOutdoor
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        /// <summary>
        /// CorridorMode is built separately so that a reported version 1 is loaded as version 3,
        /// and the version passed to FeatureInfo is 3 as well. Other versions pass through
        /// unchanged. BurnIn and QuickLampStart follow through BuildFeatureInfos.
        /// </summary>
        private void BuildFeaturesForCliGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.CorridorMode.FeatureId))
            {
                var version = deviceFeatures.Single(f => f.FeatureId == FeatureSet.CorridorMode.FeatureId).FeatureVersion;
                if (version == 1)
                {
                    version = 3;
                }

                var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.CorridorMode.FeatureId);
                if (featurePlugin != null)
                {
                    var viewModel = featurePlugin.GetViewModel(version);
                    var dataHandler = featurePlugin.GetDataHandler(viewModel);

                    featureListToBuild.Add(new FeatureInfo(new ScriptDataHandler(dataHandler, privileges, GetApplicationProfile(), false),
                        dataHandler as IFileDataHandler, FeatureSet.CorridorMode, viewModel, version, privileges));
                }
            }

            var featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.BurnIn,
                FeatureSet.QuickLampStart
            };

            BuildFeatureInfos(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        /// <summary>
        /// Builds the Owp entry and marks the entries it covers. It does nothing when the device
        /// does not report Owp or when no plugin exists. The version decides the shape: up to
        /// version 2 HasEnabled is set and nothing is added to Features, while from version 3 each
        /// covered entry, plus Owp itself, is added to viewModel.Features. At version 3, for
        /// example, a list holding Dynadim and BurnIn marks only Dynadim and yields Features
        /// Dynadim then Owp.
        /// </summary>
        private void BuildNeverGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            if (!deviceFeatures.Any(f => f.FeatureId == FeatureSet.Owp.FeatureId))
            {
                return;
            }

            // Single throws InvalidOperationException when Owp is reported more than once.
            int version = deviceFeatures.Single(f => f.FeatureId == FeatureSet.Owp.FeatureId).FeatureVersion;

            var featurePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Owp.FeatureId);

            if (featurePlugin == null)
            {
                return;
            }

            // The cast throws InvalidCastException if the plugin returns a view model of another
            // type.
            var viewModel = (OwpViewModel)featurePlugin.GetViewModel(version);

            // True for versions 2 and below, false from version 3 on.
            viewModel.HasEnabled = version <= 2;

            // build a list of all features that implement owp
            var featuresWithOwp = GetSupportedFeatures(version);

            // insert settings for all available features inside the viewmodel
            foreach (var feature in featureListToBuild.Where(x =>
                    featuresWithOwp.Contains(x.Feature.FeatureId)))
            {
                // Marking happens at every version. Only the Features list depends on the version
                // being 3 or higher.
                feature.IsOemWriteProtectable = true;

                if (version < 3)
                {
                    continue;
                }

                // Each covered entry is added with false as the second argument, in the order of
                // featureListToBuild.
                viewModel.Features.Add(new OwpFeature(feature.Feature.FeatureId, false));
            }

            // insert pseudo owp feature -> so we have the same representation as the normal owp file
            if (version >= 3)
            {
                viewModel.Features.Add(new OwpFeature(FeatureSet.Owp.FeatureId, false));
            }

            // The data handler is created only after viewModel.Features is filled, so the view
            // model it receives already holds the complete list.
            var dataHandler = featurePlugin.GetDataHandler(viewModel, privilegesData: GetPrivileges(FeatureSet.Owp.FeatureId, privileges));

            // The Owp entry itself is also marked write-protectable.
            var feat = new FeatureInfo(new ScriptDataHandler(dataHandler, privileges, GetApplicationProfile(), false), dataHandler as IFileDataHandler,
                FeatureSet.Owp,
                viewModel, version, privileges)
            { IsOemWriteProtectable = true };

            featureListToBuild.Add(feat);
        }

        /// <summary>
        /// Gets the list of features supporting OEM write protection for this feature version.
        /// </summary>
        /// <param name="featureVersion">The feature version.</param>
        /// <returns>The list of supported features.</returns>
        private List<string> GetSupportedFeatures(int featureVersion)
        {
            // The list grows cumulatively, and each version threshold returns early with the ids
            // added so far. Versions below 2 give 6 ids, version 2 gives 7, 3 gives 26, 4 gives
            // 27, 5 gives 28, 6 gives 29, 7 gives 30, and 8 or above gives 35.
            var mergedFeatures = new List<string>
            {
                FeatureSet.BriretecMin.FeatureId,
                FeatureSet.Lanralin.FeatureId,
                FeatureSet.FenraraIndoor.FeatureId,
                FeatureSet.FenraraOutdoor.FeatureId,
                FeatureSet.Clo.FeatureId,
                FeatureSet.CloLite.FeatureId
            };

            if (featureVersion < 2)
            {
                return mergedFeatures;
            }

            mergedFeatures.Add(FeatureSet.MinDimLevelOneToTenVolt.FeatureId);

            if (featureVersion < 3)
            {
                return mergedFeatures;
            }

            // These nineteen ids join from version 3, the same version at which BuildNeverGroup
            // starts filling viewModel.Features.
            mergedFeatures.Add(FeatureSet.Dynadim.FeatureId);
            mergedFeatures.Add(FeatureSet.DynadimLed.FeatureId);
            mergedFeatures.Add(FeatureSet.LineSwitch.FeatureId);
            mergedFeatures.Add(FeatureSet.CorridorMode.FeatureId);
            mergedFeatures.Add(FeatureSet.AmpDim.FeatureId);
            mergedFeatures.Add(FeatureSet.TouchAndDim.FeatureId);
            mergedFeatures.Add(FeatureSet.Eol.FeatureId);
            mergedFeatures.Add(FeatureSet.StartUpFadeTime.FeatureId);
            mergedFeatures.Add(FeatureSet.MinDimLevel.FeatureId);
            mergedFeatures.Add(FeatureSet.CodedLight.FeatureId);
            mergedFeatures.Add(FeatureSet.LumiStep.FeatureId);
            mergedFeatures.Add(FeatureSet.SrPowerSupply.FeatureId);
            mergedFeatures.Add(FeatureSet.OemTraceability.FeatureId);
            mergedFeatures.Add(FeatureSet.WorkingHours.FeatureId);
            mergedFeatures.Add(FeatureSet.Briretec.FeatureId);
            mergedFeatures.Add(FeatureSet.Emergency.FeatureId);
            mergedFeatures.Add(FeatureSet.FenraraLite.FeatureId);
            mergedFeatures.Add(FeatureSet.ActiveCooling.FeatureId);
            mergedFeatures.Add(FeatureSet.Zenmetix.FeatureId);

            if (featureVersion < 4)
            {
                return mergedFeatures;
            }

            mergedFeatures.Add(FeatureSet.CodedMains.FeatureId);

            if (featureVersion < 5)
            {
                return mergedFeatures;
            }

            mergedFeatures.Add(FeatureSet.StepDimming.FeatureId);

            if (featureVersion < 6)
            {
                return mergedFeatures;
            }

            mergedFeatures.Add(FeatureSet.DriverTemperatureProtection.FeatureId);

            if (featureVersion < 7)
            {
                return mergedFeatures;
            }

            mergedFeatures.Add(FeatureSet.AuxPowerSupply.FeatureId);

            if (featureVersion < 8)
            {
                return mergedFeatures;
            }

            mergedFeatures.Add(FeatureSet.TunableWhite.FeatureId);
            mergedFeatures.Add(FeatureSet.LanralinDualChannel.FeatureId);
            mergedFeatures.Add(FeatureSet.CloDualChannel.FeatureId);
            mergedFeatures.Add(FeatureSet.CctMultiChannel.FeatureId);
            mergedFeatures.Add(FeatureSet.DynadimmerDualChannel.FeatureId);

            // Any version above 8 returns the same list as version 8.
            return mergedFeatures;
        }

        /// <summary>
        /// Merges the occupancy-daylight and field-task-tuning entries into one FttOsdh entry. Both
        /// must be reported, OccupancyDaylight at version 2 or higher and FieldTaskTuning at
        /// version 1 or higher, and both must still be in the built list. If either was hidden or
        /// had no plugin, the list is left as it is. OccupancyDaylight version 1 with
        /// FieldTaskTuning version 1, for example, leaves both entries separate.
        /// </summary>
        private void BuildFeaturesForFeatureBoxGroup(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivileges privileges)
        {
            // FirstOrDefault returns null when no setting meets the version bound, and that null
            // ends the merge below.
            var fttSetting1 = deviceFeatures.FirstOrDefault(t => t.FeatureId == FeatureSet.OccupancyDaylight.FeatureId && t.FeatureVersion >= 2);
            var fttSetting2 = deviceFeatures.FirstOrDefault(t => t.FeatureId == FeatureSet.FieldTaskTuning.FeatureId && t.FeatureVersion >= 1);

            // if both features are available merge them into one
            if (fttSetting1 == null || fttSetting2 == null)
            {
                return;
            }

            // Entries are matched by their view model's FeatureId, and the first match is taken if
            // several exist.
            var feature1 = featureListToBuild.FirstOrDefault(t => t.ViewModel.FeatureId == fttSetting1.FeatureId);
            var feature2 = featureListToBuild.FirstOrDefault(t => t.ViewModel.FeatureId == fttSetting2.FeatureId);

            if (feature1 == null || feature2 == null)
            {
                return;
            }

            // create new combined feature
            var version = 1;
            // The combined view model is created at version 1, independent of the two source
            // versions.
            var viewModel = new FttOsDhViewModel(new List<FeatureViewModel> { feature1.ViewModel, feature2.ViewModel },
                FeatureSet.FttOsdh.FeatureId,
                FeatureSet.FttOsdh.ShortName,
                version);
            // The facade wraps both script handlers and both file handlers in the same order as
            // the view models. A file handler may be null if the plugin's handler did not
            // implement IFileDataHandler.
            var dataHandler = new FeatureDataHandlerFacade(FeatureSet.FttOsdh.FeatureId, new List<IScriptDataHandler> { feature1.ScriptHandler, feature2.ScriptHandler }, new List<IFileDataHandler>() { feature1.FileHandler, feature2.FileHandler }, privileges);

            // The two source entries are removed and the combined entry is appended at the end of
            // the list, not at their former position.
            featureListToBuild.Remove(feature1);
            featureListToBuild.Remove(feature2);
            featureListToBuild.Add(new FeatureInfo(dataHandler, FeatureSet.FttOsdh, viewModel, version));
        }

        /// <summary>
        /// Translates the shared privileges into four read and write flags for one feature. When
        /// the id has no FeatureCode mapping, the object is returned without this method setting
        /// any of the four flags.
        /// </summary>
        private PrivilegesData GetPrivileges(string featureId, IPrivileges privileges)
        {
            var privilegesData = new PrivilegesData();
            FeatureCode? featureCode = FeatureMapper.FromFeatureId(featureId);

            if (featureCode.HasValue)
            {
                privilegesData.AllowEnabledRead = privileges.IsOperationAllowedOnFeature(featureCode.Value, PrivilegeKind.EnabledRead);
                privilegesData.AllowEnabledWrite = privileges.IsOperationAllowedOnFeature(featureCode.Value, PrivilegeKind.EnabledWrite);
                privilegesData.AllowConfigurationRead = privileges.IsOperationAllowedOnFeature(featureCode.Value, PrivilegeKind.ConfigurationRead);
                privilegesData.AllowConfigurationWrite = privileges.IsOperationAllowedOnFeature(featureCode.Value, PrivilegeKind.ConfigurationWrite);
            }

            return privilegesData;
        }

        /// <summary>
        /// Assigns each entry the FeatureType whose key matches both the entry's feature id and its
        /// version; with no matching row the entry gets the default FeatureType value. The
        /// dictionary is scanned linearly and compared field by field rather than looked up by key,
        /// so the match does not depend on how IFeatureSettings implements equality.
        /// </summary>
        private void AddHotSpareHandler(List<IFeatureInfo> featureList)
        {
            var featureListFromDatabase = GetFeaturesTypeFromDatabase();

            foreach (var featureInfo in featureList)
            {
                featureInfo.FeatureType = featureListFromDatabase.Where(x =>
                    x.Key.FeatureId == featureInfo.FeatureSettings.FeatureId &&
                    x.Key.FeatureVersion == featureInfo.FeatureSettings.FeatureVersion).Select(x => x.Value)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the featurelist consists of key featureId and value to identify its type from the database.
        /// </summary>
        /// <returns> Dictionary<FeatureSettings, FeatureType> which consists of a key combination of featureId and featurVersion
        ///                 and value to identify its type.</returns>
        public Dictionary<IFeatureSettings, FeatureType> GetFeaturesTypeFromDatabase()
        {
            // Throws DatabaseException when the database cannot be opened or queried.
            DataTable featuresTypeTable = GetFeaturesType();

            Dictionary<IFeatureSettings, FeatureType> featuresTypeList = new Dictionary<IFeatureSettings, FeatureType>();

            // Each row becomes one key of id and version. Field<int> throws if FEATURE_VERSION is
            // DBNull, and Add throws ArgumentException if a row produces a key the dictionary
            // considers equal to an existing one.
            foreach (DataRow featureTypeRow in featuresTypeTable.Rows)
            {
                string featureId = featureTypeRow.Field<string>("FEATURE_ID");
                int featureVersion = featureTypeRow.Field<int>("FEATURE_VERSION");
                string featureTypes = featureTypeRow.Field<string>("FEATURE_TYPE");
                // Unrecognised or null type strings map to FeatureType.Normal.
                FeatureType featureType = CreateFeatureType(featureTypes);
                featuresTypeList.Add(new FeatureSettings(featureId, featureVersion), featureType);
            }

            return featuresTypeList;
        }

        /// <summary>
        /// Two separate try blocks turn two kinds of failure into DatabaseException: a
        /// FileNotFoundException while obtaining the singleton, and an SQLiteException while
        /// validating the connection or running the query. Other exception types pass through
        /// unchanged.
        /// </summary>
        private DataTable GetFeaturesType()
        {
            ISqliteDatabaseHandler database;
            try
            {
                database = SqliteDatabaseHandler.Instance;
            }
            catch (System.IO.FileNotFoundException e)
            {
                throw new DatabaseException("Could not Load data related to Features", e.InnerException);
            }

            try
            {
                // Validation and the query share one try block, so an SQLiteException from either
                // is wrapped the same way.
                database.ValidateDatabaseConnection();
                return database.GetFeatureTypeByFeatures();
            }
            catch (SQLiteException sqliteEx)
            {
                throw new DatabaseException("Could not Load data related to Features", sqliteEx.InnerException);
            }
        }

        /// <summary>
        ///  Creates enum of feature type from string feature type.
        /// </summary>
        /// <param name="featureType">string  featureType.</param>
        /// <returns> enum FeatureType.</returns>
        private FeatureType CreateFeatureType(string featureType)
        {
            // Matching is exact and case-sensitive, so "high" or " HIGH" falls through to Normal.
            // A null string also reaches Normal, because a switch on null matches no case.
            switch (featureType)
            {
                case "HIGH":
                    return FeatureType.High;
                case "LOW":
                    return FeatureType.Low;
                case "INTERVAL":
                    return FeatureType.Interval;
                case "SAVE":
                    return FeatureType.Save;
                case "LOAD":
                    return FeatureType.Load;
                case "UNIQUE":
                    return FeatureType.Unique;
                case "DEVELOPMENT":
                    return FeatureType.Development;
            }

            return FeatureType.Normal;
        }
    }
}
