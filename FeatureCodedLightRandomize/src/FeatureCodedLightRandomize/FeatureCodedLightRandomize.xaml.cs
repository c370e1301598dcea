using System;

using DeviceLayerInterface;
using CommLayer;
using FeatureGenerics.Scripts;
using FeatureGenerics.Interfaces;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightRandomize
{
    /// <summary>
    /// Main feature class, queried by GUI for factory assets. Should support both generic and custom interfaces.
    /// </summary>
    public class FeatureCodedLightRandomize : IFeaturePlugin
    {
        /// <summary>
        /// Required GUI feature ID.
        /// </summary>
        public string FeatureId { get { return FeatureSet.CodedLightRandomize.FeatureId; } }
        #region IGenericFeaturePlugin Members

        /// <summary>
        /// Returns a feature script of type <paramref name="scriptId"/>,
        /// with access to <paramref name="commManager"/>.
        /// If we don't recognize scriptId, returns null.
        /// If <paramref name="commManager"/> is null, script works offline, using the DB.
        /// </summary>
        /// <param name="scriptId">Id of the script to retrieve.</param>
        /// <param name="commManager">Manager for communication, can be null for offline mode.</param>
        /// <returns>A script with the given <paramref name="scriptId"/> and <paramref name="commManager"/>, or <value>null</value> if <paramref name="scriptId"/> unrecognized.</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == ScriptName.String(ScriptsNames.CodedLightRandomize))
            {
                return new DeviceScript(commManager);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a default view model initialized with a certain version.
        /// </summary>
        /// <param name="featureVersion">Required version for the view model.</param>
        /// <returns>A new view model object.</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CodedLightRandomizeViewModel(FeatureSet.CodedLightRandomize.FeatureId, FeatureSet.CodedLightRandomize.ShortName, featureVersion);
        }

        /// <summary>
        /// Initializes name and description of the feature according to device characteristics.
        /// </summary>
        /// <param name="properties">Device's device properties.</param>
        /// <param name="viewModel">Device's view model. Changes will be reflected here.</param>
        /// <param name="readNode">Memory node of view model variables to read. Exact interpretation depends on device.</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new CodedLightRandomizeDataHandler(viewModel);
        }

        #endregion
    }
}
