/*
 * Builds the feature handlers behind the diagnostics and energy tabs for the device the device
 * layer has selected. Public methods read that device's feature list, or its diagnostics file
 * content for the legacy case, and call private creators. A creator usually finds a plugin, gets a
 * view model and file data handler from it, wraps the handler in a ScriptDataHandler, attaches a
 * script and the device node, and stores the result as FeatureInfo entries in a
 * MasterFeatureHandlerBase. Creators return null when a plugin or script is missing, and callers
 * drop those nulls. Nothing is cached; each call builds new handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using DeviceLayerInterface;
using FeatureDiagnostics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using FeaturesHandler.DataHandler.Diagnostics;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler
{
    /// <summary>
    /// Every public method dereferences deviceLayer at once, so callers must pass a non-null device
    /// layer; only a null SelectedDevice is handled, by returning null or an empty list.
    /// </summary>
    public static class TabbedFeatureFactory
    {
        /// <summary>
        ///  Gets the IDiagnosticsDataHandler 
        /// </summary>
        /// <param name="deviceLayer"></param>
        /// <param name="communicationLayer"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static IDiagnosticsDataHandler GetDiagnosticsDataHandler(IDeviceLayer deviceLayer, ICommunicationLayer communicationLayer, ApplicationProfile profile) {
            // The device is read once and passed down, so every handler built in this call refers
            // to the same device even if the selection changes meanwhile.
            var selectedDevice = deviceLayer.SelectedDevice;
            if (selectedDevice == null)
                return null;
            
            // One privileges instance is shared by whichever diagnostics handler gets built below.
            var privileges = new PrivilegesNative();
            
            // 1) Legacy
            if (HasLegacyDiagnostics(selectedDevice))
            {
                // The legacy check comes first, so a device with non-empty diagnostics file
                // content gets the legacy handler even if it also has the LED feature. For
                // example, a device with both yields only the legacy wrapper here, while
                // GetDiagnosticsMasterFeatureHandlers returns both handlers.
                var fsh = CreateDiagnosticsLegacyBearingMasterFeatureHandler(deviceLayer, communicationLayer, profile, privileges, selectedDevice);

                return new DiagnosticsMasterFeatureHandlerWrapper(fsh);
            }
            
            // 2) Led
             if (HasLedDiagnostics(selectedDevice))
             {
                 // Tags the FeatureInfo with DiagnosticsLed; the list-building method passes
                 // Diagnostics for the same device feature instead.
                 var ledFeatureHandler = CreateLedDiagnosticsMasterFeatureHandler(profile, selectedDevice, privileges, FeatureSet.DiagnosticsLed);
                 // Once the device has the LED feature the method returns here, even when the
                 // result is null, so the subset branch below is reached only by devices without
                 // it. The creator returns null only when the diagnostics plugin is missing or of
                 // the wrong type; a missing script still yields an empty, non-null handler that
                 // gets wrapped.
                 return ledFeatureHandler != null ? new DiagnosticsMasterFeatureHandlerWrapper(ledFeatureHandler) : null;
             }
            
            // 3) LED subsets
            var ledSubsetFeatureHandler = CreateLedSubsetDiagnosticsFeatureHandler(profile, selectedDevice, privileges);
            
            // Reached only when the device has neither legacy nor LED diagnostics; subsets are
            // grouped under a single handler.
            if (ledSubsetFeatureHandler != null)
                return new DiagnosticsMasterFeatureHandlerWrapper(ledSubsetFeatureHandler);

            // No diagnostics source matched, so the caller gets null rather than an empty wrapper.
            return null;
        }
        
        /// <summary>
        /// Gets every IMasterFeatureHandler related to diagnostics that the selected device should have
        /// </summary>
        /// <returns>The list of <see cref="IMasterFeatureHandler"/></returns>
        public static List<IMasterFeatureHandler> GetDiagnosticsMasterFeatureHandlers(IDeviceLayer deviceLayer, ICommunicationLayer communicationLayer, ApplicationProfile profile)
        {
            // Unlike GetDiagnosticsDataHandler, the checks below are not exclusive: each matching
            // source adds its own handler. The list order is legacy, LED, LED subsets, Dii/A, then
            // the motor controller and emergency handlers.
            var featureHandlers = new List<IMasterFeatureHandler>();

            // A missing selection returns the empty list rather than null, so callers can
            // enumerate the result without a check.
            var selectedDevice = deviceLayer.SelectedDevice;
            if (selectedDevice == null)
                return featureHandlers;

            // The same privileges instance is shared by every handler built in this call.
            var privileges = new PrivilegesNative();

            // 1) LEGACY
            if (HasLegacyDiagnostics(selectedDevice))
            {
                // The legacy creator needs no plugin and cannot return null, so its result is
                // added without a check.
                featureHandlers.Add(CreateDiagnosticsLegacyBearingMasterFeatureHandler(deviceLayer, communicationLayer, profile, privileges, selectedDevice));
            }

            // 2) Classic Diagnostics
            if(HasLedDiagnostics(selectedDevice))
            {
                // Passes FeatureSet.Diagnostics as the FeatureInfo's feature, while the
                // single-handler path passes DiagnosticsLed.
                var ledFeatureHandler = CreateLedDiagnosticsMasterFeatureHandler(profile, selectedDevice, privileges, FeatureSet.Diagnostics);
                // A null result means the diagnostics plugin is missing or is not the expected
                // type.
                if (ledFeatureHandler != null)
                    featureHandlers.Add(ledFeatureHandler);
            }
            
            // 3) LED subsets
            var subsetLedFeatureHandler = CreateLedSubsetDiagnosticsFeatureHandler(profile, selectedDevice, privileges);
            // Null when the device has none of the four subset features or none of them produced a
            // data handler.
            if(subsetLedFeatureHandler != null)
                    featureHandlers.Add(subsetLedFeatureHandler);

            // 4) Dii/A
            var diiAFeatureHandler = CreateDiiADiagnosticsFeatureHandler(profile, selectedDevice, privileges);
            // Covers the control gear and light source features, grouped under one handler.
            if (diiAFeatureHandler != null)
                featureHandlers.Add(diiAFeatureHandler);

            // 5) MotorController, Emergency
            var others = CreateOtherDiagnosticsFeatureHandlers(profile, selectedDevice, privileges);
            // Motor controller and emergency each get a separate handler, so this can add zero,
            // one or two entries, or more if the device lists a feature twice.
            if (others.Any())
                featureHandlers.AddRange(others);
         
            return featureHandlers;
        }
        
        /// <summary>
        /// Gets every IMasterFeatureHandler related to energy meter that the selected device should have
        /// </summary>
        /// <returns>The list of <see cref="IMasterFeatureHandler"/></returns>
        public static List<IMasterFeatureHandler> GetEnergyMeterDataHandlers(IDeviceLayer deviceLayer, ApplicationProfile profile)
        {
            // Holds at most two entries: the energy meter handler and one container for all Dii/A
            // energy features.
            var featureHandlers = new List<IMasterFeatureHandler>();

            // Both creators below read SelectedDevice again and null-check it themselves; this
            // check only avoids calling them.
            var selectedDevice = deviceLayer.SelectedDevice;
            if (selectedDevice == null)
                return featureHandlers;

            // Null unless the device has the EnergyMeter feature and both its plugin and script
            // resolve.
            var dataHandler = CreateEnergyMeterFeatureHandler(deviceLayer, profile);
            if (dataHandler != null)
                featureHandlers.Add(dataHandler);

            // b) Dii/A energies
            var diiAEnergies = CreateDiiAEnergiesFeatureHandler(deviceLayer, profile);
            if (diiAEnergies != null)
                featureHandlers.Add(diiAEnergies);
            
            return featureHandlers;
        }

        /// <summary>
        /// Gets the LED diagnostics subset features of the device.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static List<IFeatureSettings> GetLedDiagnosticsSubsets(IDevice device)
        {
            // Matches by feature id only, so any version of a subset feature counts.
            var allSubsetFeatures = new List<string>()
            {
                FeatureSet.DiagnosticsLedSubset1.FeatureId,
                FeatureSet.DiagnosticsLedSubset2.FeatureId,
                FeatureSet.DiagnosticsLedSubset3.FeatureId,
                FeatureSet.DiagnosticsLedSubset4.FeatureId
            };

            // Keeps the device's own order and any duplicate entries. For example, a device
            // listing Subset3 then Subset1 returns those two settings in that order, and they are
            // later grouped under one handler.
            return device.Features.Where(f => allSubsetFeatures.Contains(f.FeatureId)).ToList();
        }
        
        /// <summary>
        /// Determines whether the devise has legacy diagnostics. 
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static bool HasLegacyDiagnostics(IDevice device)
        {
            // Legacy diagnostics depend only on the device carrying diagnostics file content, not
            // on its feature list.
            return string.IsNullOrEmpty(device.DiagnosticsFileContent)==false;
        }
        
        /// <summary>
        /// True when the device reports the DiagnosticsLed feature id.
        /// CreateLedDiagnosticsMasterFeatureHandler depends on this, because it calls First on that
        /// id.
        /// </summary>
        public static bool HasLedDiagnostics(IDevice device)
        {
            return device.HasFeature(FeatureSet.DiagnosticsLed.FeatureId);
        }

        /// <summary>
        /// Gets the Dii/A diagnostics control gear and light source features of this device
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private static List<IFeatureSettings> GetDiiADiagnosticsFeatures(IDevice device)
        {
            // The ids both feed one DiiADiagnostics handler, which routes them to the nEuro data
            // handler.
            var diiADiagnosticsFeatures = new List<string>()
            {
                FeatureSet.DiiADiagnosticsControlGear.FeatureId,
                FeatureSet.DiiADiagnosticsLightSource.FeatureId
            };

            // Filters the device's feature settings, keeping device order, as
            // GetLedDiagnosticsSubsets does.
            return device.Features.Where(f => diiADiagnosticsFeatures.Contains(f.FeatureId)).ToList();
        }
        
        /// <summary>
        /// Gets tuples of each other diagnostics feature of the device and its feature definition.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private static List<Tuple<IFeatureSettings, IFeatures>> GetOtherDiagnosticsFeatures(IDevice device)
        {
            // Each definition here becomes its own handler, and its entry in the tuple is the
            // feature its FeatureInfo is tagged with.
            var allAvailableFeatures = new List<IFeatures>() 
            {
                FeatureSet.DiagnosticsMotorController, FeatureSet.DiagnosticsEmergency,
            };

            // Pairs each matching device setting with its definition. Find returns the first
            // definition with an equal id; the where clause guarantees one exists, so Item2 is
            // never null.
            var otherDiagnosticsFeaturesTuple = from feature in device.Features
                where allAvailableFeatures.Any(f => f.FeatureId.Equals(feature.FeatureId))
                select new Tuple<IFeatureSettings, IFeatures>(feature, allAvailableFeatures.Find(df => df.FeatureId.Equals(feature.FeatureId)));

            // Materialises the query so the deferred LINQ is not run again on each enumeration by
            // the caller.
            return otherDiagnosticsFeaturesTuple.ToList<Tuple<IFeatureSettings, IFeatures>>();
        }

        /// <summary>
        /// Creates the energy meter feature handler.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="profile">The profile.</param>
        /// <returns>IMasterFeatureHandler.</returns>
        private static IMasterFeatureHandler CreateEnergyMeterFeatureHandler(IDeviceLayer deviceLayer, ApplicationProfile profile)
        {
            // This and the following checks return null instead of throwing, so
            // GetEnergyMeterDataHandlers can skip a device without the feature.
            var device = deviceLayer.SelectedDevice;
            if (device == null)
                return null;

            // All with a not-equal test is true when no feature matches, including an empty
            // feature list, which makes the First call below safe.
            if (device.Features.All(f => f.FeatureId != FeatureSet.EnergyMeter.FeatureId))
                return null;

            var featureId = FeatureSet.EnergyMeter.FeatureId;
            var plugin = FeaturePluginLoader.FindPlugin(featureId);
            if (plugin == null)
                return null;

            // Takes the version of the first matching entry when the device lists the feature more
            // than once.
            var featureVersion = device.Features.First(x => x.FeatureId == featureId).FeatureVersion;

            // A separate privileges instance is created here, not shared with the diagnostics
            // handlers.
            var privileges = new PrivilegesNative();

            var viewModel = plugin.GetViewModel(featureVersion);
            // The view model is initialised from the device properties before the plugin builds a
            // data handler on it.
            plugin.InitializeViewModel(device.DeviceProperties, viewModel, null);

            var fileDataHandler = plugin.GetDataHandler(viewModel);

            // The wrapper is created before the script check, so when the script is missing the
            // wrapper and view model are simply dropped.
            var dataHandler = new ScriptDataHandler(fileDataHandler, privileges, profile, false);

            // The script id comes from the device for this feature, so devices with the same
            // feature can load different scripts.
            var scriptId = device.GetFeatureScriptId(FeatureSet.EnergyMeter.FeatureId);
            var script = plugin.GetScript(scriptId, CommunicationManager.Instance, null);
            if (script == null)
                return null;
            
            // Script and nodes are set on the inner file data handler, not on the
            // ScriptDataHandler wrapper.
            fileDataHandler.Script = script;
            fileDataHandler.ReadNode = device.Node;
            fileDataHandler.WriteNode = device.Node;

            // The container holds a single FeatureInfo tagged with EnergyMeter.
            var feature = new MasterFeatureHandlerBase();
            feature.AddFeatureInfo(new FeatureInfo(dataHandler, null, FeatureSet.EnergyMeter, viewModel, featureVersion, privileges));
            
            return feature;
        }

        /// <summary>
        /// Creates the Dii/A energies feature handler.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="profile">The profile.</param>
        /// <returns>IMasterFeatureHandler.</returns>
        private static IMasterFeatureHandler CreateDiiAEnergiesFeatureHandler(IDeviceLayer deviceLayer, ApplicationProfile profile)
        {
            var device = deviceLayer.SelectedDevice;
            if (device == null)
                return null;

            // Early exit when none of the three energy features exist, so no empty container is
            // produced for such devices.
            if (!device.Features.Any(x => x.FeatureId == FeatureSet.DiiAActiveEnergy.FeatureId
                                          || x.FeatureId == FeatureSet.DiiAApparentEnergy.FeatureId
                                          || x.FeatureId == FeatureSet.DiiALoadSideEnergy.FeatureId))
                return null;

            // One container gathers the up to three energy entries, added in the fixed order
            // active, apparent, load side.
            var featureHandler = new MasterFeatureHandlerBase();

            // Each call rechecks that its feature is present and returns null when it is absent or
            // cannot be built, so the device may yield one, two or three entries.
            var featureInfo = CreateDiiAEnergyFeatureHandler(deviceLayer, profile, FeatureSet.DiiAActiveEnergy);
            if (featureInfo != null)
                featureHandler.AddFeatureInfo(featureInfo);

            featureInfo = CreateDiiAEnergyFeatureHandler(deviceLayer, profile, FeatureSet.DiiAApparentEnergy);
            if (featureInfo != null)
                featureHandler.AddFeatureInfo(featureInfo);

            featureInfo = CreateDiiAEnergyFeatureHandler(deviceLayer, profile, FeatureSet.DiiALoadSideEnergy);
            if (featureInfo != null)
                featureHandler.AddFeatureInfo(featureInfo);

            return featureHandler;
        }

        /// <summary>
        /// Creates the feature info of a Dii/A energy feature.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="feature">The energy feature.</param>
        /// <returns>FeatureInfo.</returns>
        private static FeatureInfo CreateDiiAEnergyFeatureHandler(IDeviceLayer deviceLayer, ApplicationProfile profile, IFeatures feature)
        {
            // No null check here: both callers make sure SelectedDevice is not null before
            // calling.
            var device = deviceLayer.SelectedDevice;

            if (!device.Features.Any(f => f.FeatureId == feature.FeatureId))
                return null;

            // All three energy kinds share the DiiAEnergyMeter plugin; the specific kind reaches
            // it only through the view model's id and short name.
            var featureId = FeatureSet.DiiAEnergyMeter.FeatureId;
            var plugin = FeaturePluginLoader.FindPlugin(featureId);
            if (plugin == null)
                return null;

            // Safe to call First because the Any check above confirmed a matching entry.
            var featureVersion = device.Features.First(x => x.FeatureId == feature.FeatureId).FeatureVersion;

            var privileges = new PrivilegesNative();

            // The three-argument overload gives the view model the specific feature's id and short
            // name, which keeps the three entries apart under one plugin.
            var viewModel = plugin.GetViewModel(featureVersion, feature.FeatureId, feature.ShortName);
            plugin.InitializeViewModel(device.DeviceProperties, viewModel, null);

            var fileDataHandler = plugin.GetDataHandler(viewModel);

            var dataHandler = new ScriptDataHandler(fileDataHandler, privileges, profile, false);

            // The script is chosen by the specific energy feature's id, not by the shared plugin's
            // id.
            var scriptId = device.GetFeatureScriptId(feature.FeatureId);
            var script = plugin.GetScript(scriptId, CommunicationManager.Instance, null);
            if (script == null)
                return null;

            fileDataHandler.Script = script;
            // Only the read node is assigned here.
            fileDataHandler.ReadNode = device.Node;

            // The FeatureInfo is tagged with DiiAEnergyMeter rather than the specific energy
            // feature, so all three entries carry the same feature definition.
            return new FeatureInfo(dataHandler, null, FeatureSet.DiiAEnergyMeter, viewModel, featureVersion, privileges);
        }
        
       /// <summary>
       /// Creates the other diagnostics features.
       /// </summary>
       /// <param name="diagnosticsFeatures">The diagnostics features.</param>
       /// <param name="feature">The feature.</param>
       /// <param name="device">The device.</param>
       /// <param name="profile">The profile.</param>
       /// <param name="privileges">The privileges.</param>
       /// <returns>IEnumerable&lt;IFeatureInfo&gt;.</returns>
        private static IEnumerable<IFeatureInfo> CreateOtherDiagnosticsFeatures(
            IEnumerable<IFeatureSettings> diagnosticsFeatures, IFeatures feature, IDevice device, ApplicationProfile profile, IPrivileges privileges)
        {
            // Builds one FeatureInfo per setting; entries whose data handler cannot be built are
            // skipped, so the result may be shorter than the input or empty.
            var featureInfos = new List<IFeatureInfo>();

            foreach (var s in diagnosticsFeatures)
            {
                DiagnosticsViewModel viewModel;
                IFeaturePlugin plugin;

                // Id and version come from each setting, while the feature argument is the group
                // they belong to, such as DiagnosticsLed for subsets.
                var featureId = s.FeatureId;
                var featureVersion = s.FeatureVersion;

                // The group decides the plugin: DiiADiagnostics uses its own plugin, and every
                // other group uses the generic Diagnostics plugin.
                if (feature.FeatureId.Equals(FeatureSet.DiiADiagnostics.FeatureId))
                    plugin = FeaturePluginLoader.FindPlugin(FeatureSet.DiiADiagnostics.FeatureId);
                else
                    plugin = FeaturePluginLoader.FindPlugin(FeatureSet.Diagnostics.FeatureId);

                // The as cast yields null when the plugin's view model is not a
                // DiagnosticsViewModel, and that null is passed on to the data handler creators.
                if (plugin != null)
                    viewModel = plugin.GetViewModel(featureVersion, featureId, FeatureSet.GetShortNameByFeatureId(featureId)) as DiagnosticsViewModel;
                else
                    viewModel = new DiagnosticsViewModel(featureId, FeatureSet.GetShortNameByFeatureId(featureId), featureVersion);

                // The script id is looked up per setting, so each subset or Dii/A feature can load
                // its own script.
                var scriptId = device.GetFeatureScriptId(featureId);
                
                IScriptDataHandler dataHandler;
                // The same test as above picks the data handler creator, keeping plugin and data
                // handler in the same family.
                if (feature.FeatureId.Equals(FeatureSet.DiiADiagnostics.FeatureId))
                    dataHandler = CreateDiiADiagnosticsNEuroDataHandler(device, profile, privileges, viewModel, scriptId);
                else
                    dataHandler = CreateOtherDiagnosticsDataHandler(device, profile, privileges, viewModel, scriptId);
                
                // The FeatureInfo carries the group feature, the per-setting view model and the
                // per-setting version.
                if (dataHandler != null)
                    featureInfos.Add(new FeatureInfo(dataHandler, null, feature, viewModel, featureVersion, privileges));
            }

            return featureInfos;
        }

        /// <summary>
        /// Creates the diagnostics Dii/A nEuro feature handler.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="scriptId">The script identifier.</param>
        /// <returns>IScriptDataHandler.</returns>
        private static IScriptDataHandler CreateDiiADiagnosticsNEuroDataHandler(IDevice device, ApplicationProfile profile,
            IPrivileges privileges, DiagnosticsViewModel viewModel, string scriptId) {
            // The plugin is looked up again here and is not passed in from the caller.
            FeatureScript script;
            var plugin = FeaturePluginLoader.FindPlugin(FeatureSet.DiiADiagnostics.FeatureId);
            // A missing plugin yields null, and CreateOtherDiagnosticsFeatures then skips the
            // setting.
            if (plugin == null)
                return null;

            // The view model is used as received; this path does not call InitializeViewModel
            // first.
            var fileDataHandler = plugin.GetDataHandler(viewModel);

            IScriptDataHandler dataHandler = new ScriptDataHandler(fileDataHandler, privileges, profile, false);

            // A null script also returns null and drops the setting, so a device whose Dii/A
            // script id does not resolve loses that diagnostics entry.
            script = plugin.GetScript(scriptId, CommunicationManager.Instance, null);
            if (script == null)
                return null;
            
            // Both read and write nodes are set to the device's node on the inner handler.
            fileDataHandler.Script = script;
            fileDataHandler.ReadNode = device.Node;
            fileDataHandler.WriteNode = device.Node;
            
            return dataHandler;
            
        }

        /// <summary>
        /// Creates the other diagnostics data handler.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="scriptId">The script identifier.</param>
        /// <returns>IScriptDataHandler.</returns>
        private static IScriptDataHandler CreateOtherDiagnosticsDataHandler(IDevice device, ApplicationProfile profile,
            IPrivileges privileges, DiagnosticsViewModel viewModel, string scriptId) {
            // Used for every diagnostics group other than DiiADiagnostics, such as LED subsets,
            // motor controller and emergency.
            FeatureDataHandlerBase fileDataHandler;
            FeatureScript script;
            
            // Requires the FeatureDiagnostics plugin type specifically; any other plugin
            // registered under this id gives null.
            var plugin = FeaturePluginLoader.FindPlugin(FeatureSet.Diagnostics.FeatureId);
            if (plugin == null || !(plugin is FeatureDiagnostics.FeatureDiagnostics))
                return null;

            // Fills the view model from the device properties before the plugin builds the data
            // handler on it.
            plugin.InitializeViewModel(device.DeviceProperties, viewModel, null);
            fileDataHandler = plugin.GetDataHandler(viewModel);

            IScriptDataHandler dataHandler = new ScriptDataHandler(fileDataHandler, privileges, profile, false);

            // A missing script drops this setting and leaves the other settings in the same group
            // unaffected.
            script = plugin.GetScript(scriptId, CommunicationManager.Instance, null);
            if (script == null)
                return null;
            
            // Read and write nodes are both set to the selected device's node.
            fileDataHandler.Script = script;
            fileDataHandler.ReadNode = device.Node;
            fileDataHandler.WriteNode = device.Node;
            
            return dataHandler;
            
        }
        
        /// <summary>
        /// Creates the diagnostics Legacy bearing master feature handler.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="communicationLayer">The communication layer.</param>
        /// <param name="profile">The profile.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <returns>MasterFeatureHandlerBase.</returns>
        private static MasterFeatureHandlerBase CreateDiagnosticsLegacyBearingMasterFeatureHandler(
            IDeviceLayer deviceLayer, ICommunicationLayer communicationLayer,
            ApplicationProfile profile, IPrivileges privileges, IDevice selectedDevice) {
            // Builds its own data handler and script, so this creator needs no plugin or script id
            // and always returns a handler.
            DiagnosticsLegacyDataHandler fileDataHandler;
            IScriptDataHandler dataHandler;
            FeatureScript script;
            MasterFeatureHandlerBase featureHandler;
            // The version 4 here must match the version passed to the FeatureInfo below; both are
            // fixed and not read from the device.
            var viewModel = new DiagnosticsViewModel(FeatureSet.Diagnostics.FeatureId, FeatureSet.Diagnostics.ShortName, 4);

            // This data handler works with the device layer and communication layer directly, not
            // through a plugin.
            fileDataHandler = new DiagnosticsLegacyDataHandler(viewModel, deviceLayer, communicationLayer);

            dataHandler = new ScriptDataHandler(fileDataHandler, privileges, profile, false);

            // Takes the communication manager singleton directly; no script id is involved.
            script = new DiagnosticsLegacyScript(CommunicationManager.Instance);

            fileDataHandler.Script = script;
            // Only the read node is assigned.
            fileDataHandler.ReadNode = selectedDevice.Node;

            // a) Legacy
            featureHandler = new MasterFeatureHandlerBase();

            // A container with exactly one FeatureInfo, tagged with the generic Diagnostics
            // feature.
            featureHandler.AddFeatureInfo(new FeatureInfo(dataHandler, null,
                FeatureSet.Diagnostics, viewModel, 4, privileges));

            return featureHandler;
        }

        /// <summary>
        /// Creates the LED diagnostics master feature handler.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="feature">The feature.</param>
        /// <returns><see cref="IMasterFeatureHandler"/></returns>
        private static IMasterFeatureHandler CreateLedDiagnosticsMasterFeatureHandler(ApplicationProfile profile, IDevice selectedDevice,
            IPrivileges privileges, IFeatures feature) {
            // The feature parameter only sets the FeatureInfo's tag; the view model, version and
            // script always come from the DiagnosticsLed feature.
            FeatureViewModel diagnosticsViewModel;
            IScriptDataHandler dataHandler;
            FeatureDataHandlerBase fileDataHandler;
            IFeatureScript script;
            FeatureInfo fi;
            IFeaturePlugin plugin;

            // Starts as null so that the plugin checks below return null, which callers tell apart
            // from a missing script.
            MasterFeatureHandlerBase featureHandler = null;

            // Requires the FeatureDiagnostics plugin type; any other plugin under this id gives
            // null.
            plugin = FeaturePluginLoader.FindPlugin(FeatureSet.Diagnostics.FeatureId);
            if (plugin == null || !(plugin is FeatureDiagnostics.FeatureDiagnostics))
                return null;

            // First throws if the device lacks DiagnosticsLed, so callers check HasLedDiagnostics
            // before calling.
            var featureVersion = selectedDevice.Features.First(x => x.FeatureId == FeatureSet.DiagnosticsLed.FeatureId).FeatureVersion;            

            diagnosticsViewModel = plugin.GetViewModel(featureVersion, FeatureSet.DiagnosticsLed.FeatureId, FeatureSet.DiagnosticsLed.ShortName);

            // Uses the two-argument InitializeViewModel overload, unlike the other creators, which
            // pass a third null argument.
            plugin.InitializeViewModel(selectedDevice.DeviceProperties, diagnosticsViewModel);

            fileDataHandler = plugin.GetDataHandler(diagnosticsViewModel);

            dataHandler = new ScriptDataHandler(fileDataHandler, privileges, profile, false);

            var scriptId = selectedDevice.GetFeatureScriptId(FeatureSet.DiagnosticsLed.FeatureId);

            // The script is resolved from the device's script id for DiagnosticsLed.
            script = plugin.GetScript(scriptId, CommunicationManager.Instance, null);

            // The container is created before the script check, so a missing script gives an
            // empty, non-null handler, not null.
            featureHandler = new MasterFeatureHandlerBase();

            // With no script the empty container is returned; callers cannot tell it apart from a
            // populated one by a null check.
            if (script == null)
                return featureHandler;

            // Only the read node is assigned before the FeatureInfo is built.
            fileDataHandler.Script = script;
            fileDataHandler.ReadNode = selectedDevice.Node;

            fi = new FeatureInfo(dataHandler, null, feature, diagnosticsViewModel, featureVersion, privileges);

            // Adds the feature handler to the diagnostics
            featureHandler.AddFeatureInfo(fi);
            // Holds one FeatureInfo when the script resolved.
            return featureHandler;
        }

        /// <summary>
        /// Creates the LED subsets diagnostics feature handler.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        /// <returns><see cref="IMasterFeatureHandler"/></returns>
        private static IMasterFeatureHandler CreateLedSubsetDiagnosticsFeatureHandler(ApplicationProfile profile, IDevice selectedDevice, 
            IPrivileges privileges)
        {
            // Subset diagnostics
            var subsetLedDiagnosticsFeatures = GetLedDiagnosticsSubsets(selectedDevice);
            // Every subset present goes into a single handler tagged DiagnosticsLed, so the
            // generic Diagnostics plugin and data handler are used for them.
            if (subsetLedDiagnosticsFeatures.Any())
                return CreateOtherDiagnosticsFeature(FeatureSet.DiagnosticsLed, subsetLedDiagnosticsFeatures, selectedDevice, profile, privileges);

            // Null when the device has no subset features.
            return null;
        }

        /// <summary>
        /// Creates the Dii/A diagnostics feature handler.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        /// <returns><see cref="IMasterFeatureHandler"/></returns>
        private static IMasterFeatureHandler CreateDiiADiagnosticsFeatureHandler(ApplicationProfile profile, IDevice selectedDevice, IPrivileges privileges)
        {
            // Dii
            var diiAFeatures = GetDiiADiagnosticsFeatures(selectedDevice);
            // Grouping under DiiADiagnostics makes CreateOtherDiagnosticsFeatures use the Dii/A
            // plugin and the nEuro data handler for both features.
            if (diiAFeatures.Any())
                return CreateOtherDiagnosticsFeature(FeatureSet.DiiADiagnostics, diiAFeatures, selectedDevice, profile, privileges);

            // Null when neither Dii/A diagnostics feature is present.
            return null;
        }

        /// <summary>
        /// Creates every other diagnostics features
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        /// <returns><see cref="IMasterFeatureHandler"/></returns>
        private static IEnumerable<IMasterFeatureHandler> CreateOtherDiagnosticsFeatureHandlers(
            ApplicationProfile profile, IDevice selectedDevice, IPrivileges privileges)
        {
            // Each tuple pairs a device setting with its own definition, so the two kinds are
            // never grouped together.
            var otherDiagnosticsFeatures = GetOtherDiagnosticsFeatures(selectedDevice);
            // An empty list, never null, lets the caller call Any without a null check.
            if (!otherDiagnosticsFeatures.Any())
                return new List<IMasterFeatureHandler>();

            var handlers = new List<IMasterFeatureHandler>();
            foreach (var tuple in otherDiagnosticsFeatures)
            {
                // Each setting goes alone in a one-item list, so each matching feature gets its
                // own container tagged with its own definition; settings that cannot be built give
                // null and are skipped.
                var handler = CreateOtherDiagnosticsFeature(tuple.Item2, new List<IFeatureSettings>{tuple.Item1}, selectedDevice, profile, privileges);
                if (handler != null)
                    handlers.Add(handler);
            }
            // May be empty if every creation failed, even when matching features exist.
            return handlers;
        }
        
        /// <summary>
        /// Handler for creating a IMasterFeatureHandler for DiiADiagnostics/Diagnostics
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        /// <returns><see cref="IMasterFeatureHandler"/></returns>
        private static IMasterFeatureHandler CreateOtherDiagnosticsFeature(IFeatures feature,
            IEnumerable<IFeatureSettings> diagnosticsFeatures, IDevice selectedDevice, ApplicationProfile profile,
            IPrivileges privileges) {
            // The group feature comes first here but second in the callee's parameters; the
            // arguments are reordered to match.
            var featureInfos = CreateOtherDiagnosticsFeatures(diagnosticsFeatures, feature, selectedDevice, profile,
                privileges);

            // Materialised once so the Any check and the loop below use the same list.
            var featureInfoList = featureInfos.ToList();
            // Returns null instead of an empty container when no setting produced a data handler,
            // so callers can drop the group with a null check.
            if (!featureInfoList.Any())
                return null;
            
            // Collects every FeatureInfo of the group in one container, in the order of the input
            // settings.
            IMasterFeatureHandler featureHandler = new MasterFeatureHandlerBase();

            foreach (var f in featureInfoList)
                featureHandler.AddFeatureInfo(f);

            // Every returned container holds at least one FeatureInfo.
            return featureHandler;
        }
    }
}
