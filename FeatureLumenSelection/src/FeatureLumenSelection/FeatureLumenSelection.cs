/*
 * Plugs the lumen selection feature into the generic feature framework. It reports the feature id
 * and hands out the LumenMemoryBanks script, a LumenSelectionViewModel and a
 * LumenSelectionDataHandler bound to a given view model. It fills a view model from device
 * properties through LumenSelectionDeviceMapper.
 */
using System;
using Utility;
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureLumenSelection
{
    // Main class to expose feature public interface
    public class FeatureLumenSelection : IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.LumenSelection.FeatureId;
            }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only a script id equal to the class name "FeatureLumenSelection" yields a script;
            // any other id, including null, falls through to return null.
            if (scriptId ==nameof(FeatureLumenSelection))
            {
                return new LumenMemoryBanks(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, String featureId = null, String readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the id and short name always
            // come from FeatureSet.LumenSelection, and only featureVersion varies.
            return new LumenSelectionViewModel(FeatureSet.LumenSelection.FeatureId, FeatureSet.LumenSelection.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            LumenSelectionDeviceMapper.ApplyDeviceProperties(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The featureSet and privilegesData arguments are not used; the handler depends only
            // on the view model.
            return new LumenSelectionDataHandler(viewModel);
        }
    }
}
