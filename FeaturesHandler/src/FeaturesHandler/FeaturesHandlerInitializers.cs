/*
 * Wires a device's features to their view models and script data handlers. The public entry points
 * first flag interface-selection support on the device properties, then walk every feature info.
 * Master view models contribute one script handler per contained model; other features use their
 * single handler. Each handler gets its script from the plugin found for its feature id, with
 * ActiLume features also passing the view model's full-functionality flag. After a correction
 * pass, feature infos still lacking any script are dropped, except the factory-link feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureControlsInterfaceSelection;
using FeatureDynadimmer;
using FeatureDynadimmerDualChannel;
using FeatureEcoFactoryLink;
using FeatureGenerics;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using FeaturesHandler.ViewModel;
using NetworkLayout;
using Utility;
using FeatureActiLume.ViewModel;

// ReSharper disable CheckNamespace
namespace FeaturesHandler
// ReSharper restore CheckNamespace
{
    public class FeaturesHandlerInitializers : IFeaturesHandlerInitializers
    {
        /// <summary>
        /// Feature ids sent down the ActiLume path, which casts the view model to
        /// FeatureViewModelWithFullFunctionality.
        /// </summary>
        private static readonly List<string> _actiLumeScripts = new List<string>
        {
            FeatureSet.ActiLumeGeneral.FeatureId,
            FeatureSet.ActiLumeMode.FeatureId,
            FeatureSet.ActiLumeScene.FeatureId,
            FeatureSet.ActiLumeWiredMode.FeatureId,
            FeatureSet.ActiLumeWiredScene.FeatureId
        };

        private static readonly IPrivileges _privileges = new PrivilegesNative();

        /// <summary>
        ///     Assings scripts to the interfaces.
        /// </summary>
        /// <param name="deviceToInit"></param>
        /// <param name="featureInfo"></param>
        /// <param name="script"></param>
        public void InitDataHandlerScript(IDevice deviceToInit, IFeatureInfo featureInfo, string script)
        {
            // The script argument goes straight to the plugin as the script id; with no plugin
            // found, Script becomes null.
            var featureScript = GetScript(featureInfo.Feature.FeatureId, script, CommunicationManager.Instance);
            featureInfo.ScriptHandler.Script = featureScript;
            featureInfo.ScriptHandler.ReadNode = deviceToInit.Node;
            featureInfo.ScriptHandler.WriteNode = deviceToInit.Node;
        }

        public void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, ICloudDatabaseHandler cloudDbHandler = null)
        {
            // Overload that reads and writes through the device's own node.
            InitViewModelsAndDataHandlers(deviceToInit, featuresInfos, deviceToInit.Node, deviceToInit.Node, cloudDbHandler);
        }

        public void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, NetworkNode readNode, NetworkNode writeNode, ICloudDatabaseHandler cloudDbHandler = null)
        {
            // Runs before any plugin receives DeviceProperties below, so the support flags are
            // already set when view models are initialized.
            InitDevicePropertiesWithSupportedFeatures(deviceToInit);

            foreach (var featureInfo in featuresInfos)
            {
                // For master view models, the feature id and extension come from each handler's
                // model rather than from FeatureSettings.
                var viewModelWithDataHandler = featureInfo.ViewModel as MasterViewModel;
                if (viewModelWithDataHandler != null)
                {
                    foreach (var scriptHandler in featureInfo.DataHandlerFacade.ScriptHandlers)
                    {
                        var featureViewModel = scriptHandler.Model;
                        InitFeatureViewModelAndDataHandler(deviceToInit, readNode, writeNode, cloudDbHandler, featureViewModel.FeatureId, featureViewModel.FeatureIdExtension, featureViewModel, scriptHandler);
                    }

                    // Skips the single-handler call, which would otherwise initialize the master's
                    // ScriptHandler as well.
                    continue;
                }

                InitFeatureViewModelAndDataHandler(deviceToInit, readNode, writeNode, cloudDbHandler,
                                                   featureInfo.FeatureSettings.FeatureId, featureInfo.FeatureSettings.FeatureIdExtension,
                                                   featureInfo.ViewModel, featureInfo.ScriptHandler);
            }

            // Corrections see every feature info, because removal of uninitialized ones happens
            // only afterwards.
            FeatureViewModelCorrection.ApplyCorrection(featuresInfos);

            // remove featureInfos which haven't been initialized.
            featuresInfos.RemoveAll(item => item.ScriptHandler?.Script == null &&
                                            !item.DataHandlerFacade.ScriptHandlers.Any() &&
                                            item.Feature.FeatureId != FeatureSet.EcoFactoryLink.FeatureId);
        }

        private static void InitDevicePropertiesWithSupportedFeatures(IDevice device)
        {
            // Only properties implementing IPropertiesInterfaceSelection get flags, and flags are
            // only ever set to true, never cleared here.
            if (!(device.DeviceProperties is IPropertiesInterfaceSelection properties))
                return;

            if (device.Features.Any(f => f.FeatureId == FeatureSet.AmpDimLed.FeatureId))
                properties.SupportsAmpDim = true;

            if (device.Features.Any(f => f.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
                properties.SupportsMinDimLevel = true;

            if (device.Features.Any(f => f.FeatureId == FeatureSet.LineSwitch.FeatureId))
                properties.SupportsLineSwitch = true;
        }

        private void InitFeatureViewModelAndDataHandler(IDevice deviceToInit, NetworkNode readNode, NetworkNode writeNode,
                                                        ICloudDatabaseHandler cloudDbHandler, string featureId, int? featureIdExtension,
                                                        FeatureViewModel viewModel, IScriptDataHandler scriptHandler)
        {
            // The extension is part of the match, so the same feature id with a different
            // extension counts as absent.
            var hasFeature = deviceToInit.HasFeature(featureId, featureIdExtension);

            if (!hasFeature)
            {
                // The factory link is initialized even when the device lacks the feature, with a
                // null read node; this matches its exemption from the removal step.
                if (featureId == FeatureSet.EcoFactoryLink.FeatureId && viewModel is FactoryLinkViewModel factoryLinkViewModel)
                {
                    factoryLinkViewModel.CloudDbHandler = cloudDbHandler;
                    FeaturePluginLoader.FindPlugin(featureId)?.InitializeViewModel(deviceToInit.DeviceProperties, viewModel, null);
                }

                // Randomize gets a write-only setup when absent: a script and write node are
                // assigned, but the read node is left unchanged.
                if (featureId == FeatureSet.CodedLightRandomize.FeatureId)
                {
                    var featurePlugin = FeaturePluginLoader.FindPlugin(featureId);
                    // The plugin receives a version string instead of a script id; see GetVersion.
                    var version = GetVersion(viewModel.FeatureVersion);
                    scriptHandler.Script = featurePlugin?.GetScript(version, CommunicationManager.Instance, null);
                    scriptHandler.WriteNode = writeNode;
                }

                // Returning here skips the node assignments at the end, so other absent features
                // keep a null script and are removed by the caller unless they are the factory
                // link.
                return;
            }

            if (_actiLumeScripts.Contains(featureId))
            {
                // The cast throws InvalidCastException if an ActiLume feature's view model is not
                // FeatureViewModelWithFullFunctionality.
                InitializeActiLumeFeaturesHandler(deviceToInit, featureId, featureIdExtension, scriptHandler, (FeatureViewModelWithFullFunctionality) viewModel, readNode);
            }
            else
            {
                var featurePlugin = FeaturePluginLoader.FindPlugin(featureId);
                featurePlugin?.InitializeViewModel(deviceToInit.DeviceProperties, viewModel, readNode);
                InitializeDefaultFeaturesHandler(deviceToInit, featureId, featureIdExtension, scriptHandler);
            }

            // Nodes are assigned only after the script, on every path where the device has the
            // feature.
            scriptHandler.ReadNode = readNode;
            scriptHandler.WriteNode = writeNode;
        }

        private void InitializeDefaultFeaturesHandler(IDevice device, string featureId, int? featureIdExtension, IScriptDataHandler dataHandler)
        {
            // The script id is looked up on the device for the id and extension pair, so two
            // extensions of one feature can load different scripts.
            var scriptId = device.GetFeatureScriptId(featureId, featureIdExtension);
            dataHandler.Script = GetScript(featureId, scriptId, CommunicationManager.Instance);
        }

        private void InitializeActiLumeFeaturesHandler(IDevice device, string featureId, int? featureIdExtension,
                                                       IScriptDataHandler dataHandler, FeatureViewModelWithFullFunctionality viewModel, NetworkNode readNode)
        {
            var scriptId = device.GetFeatureScriptId(featureId, featureIdExtension);
            var featurePlugin = FeaturePluginLoader.FindPlugin(featureId);
            featurePlugin?.InitializeViewModel(device.DeviceProperties, viewModel, readNode);

            // Unlike the default path, FullFunctionality is passed to GetScript; elsewhere that
            // argument is null.
            dataHandler.Script = featurePlugin?.GetScript(scriptId, CommunicationManager.Instance, viewModel.FullFunctionality);
        }

        private FeatureScript GetScript(string featureId, string scriptId, ICommunicationManager commManager)
        {
            var featurePlugin = FeaturePluginLoader.FindPlugin(featureId);
            // Yields null when no plugin is registered for the id, which leaves the handler
            // uninitialized.
            return featurePlugin?.GetScript(scriptId, commManager, null);
        }

        private string GetVersion(int featureVersion)
        {
            // Feature version 4 selects a resource string; any other version yields an empty
            // string.
            return featureVersion == 4 ? Strings.ResourceText06 : string.Empty;
        }
    }
}
