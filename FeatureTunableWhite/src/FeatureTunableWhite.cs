/*
 * FeatureTunableWhite is the plugin entry point for the tunable-white feature. It maps script ids
 * to script objects, and it maps the feature version to a view model and a matching data handler.
 * Version 1 gets one set of classes; every other version gets a second set.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

using Utility;

namespace
FeatureTunableWhite
{
    public class FeatureTunableWhite : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return Utility.FeatureSet.TunableWhite.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
                                       object specialParametersObject = null)
        {
            // Any unrecognised script id returns null, so callers must handle that case.
            if (MessageTable.qr(9781) == scriptId)
            {
                return new TunableWhiteLayer(commManager);
            }

            if (MessageTable.qr(9730) == scriptId)
            {
                return new TunableWhiteController(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
                                             object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the fixed tunable-white id and
            // short name are always used.
            if (featureVersion == 1)
            {
                return new TunableWhiteViewModel(Utility.FeatureSet.TunableWhite.FeatureId, Utility.FeatureSet.TunableWhite.ShortName, featureVersion, null);
            }

            return new TunableWhiteWithoutDALI209ViewModel(Utility.FeatureSet.TunableWhite.FeatureId, Utility.FeatureSet.TunableWhite.ShortName,
                                                           featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
                                        NetworkNode readNode = null)
        {
            // Both branches make the same call, so the version has no effect on initialization
            // here.
            if (viewModel.FeatureVersion == 1)
            {
                TunableWhiteStateCopier.ApplyFeatureValues(properties, viewModel);
                return;
            }

            TunableWhiteStateCopier.ApplyFeatureValues(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
                                                     PrivilegesData privilegesData = null)
        {
            // Version 1 pairs with TunableWhiteDataHandler2, as it pairs with
            // TunableWhiteViewModel in GetViewModel; all other versions use
            // TunableWhiteDataHandler.
            if (viewModel.FeatureVersion == 1)
            {
                return new TunableWhiteDataHandler2(viewModel);
            }

            return new TunableWhiteDataHandler(viewModel);
        }
    }
}
