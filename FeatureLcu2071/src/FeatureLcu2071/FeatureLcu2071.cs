/*
 * Supplies the pieces that make up the Lcu2071 feature: a script for device communication, a view
 * model, and a data handler that moves scene settings between saved files, that view model and the
 * device. The host asks this plugin for each piece by feature id. The view model it creates is the
 * one the data handler later expects.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Utility;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

namespace FeatureLcu2071
{
    public class FeatureLcu2071: IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.Lcu2071.FeatureId;
            }
        }

        public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // Only the Lcu2071 script id is recognised; any other id falls through and returns
                // null.
                case Lcu2071FeatureScript.ScriptId:
                    return new Lcu2071FeatureScript(commManager);
            }
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored, so the id and name always come
            // from FeatureSet.Lcu2071.
            return new Lcu2071ViewModel(FeatureSet.Lcu2071.FeatureId, FeatureSet.Lcu2071.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The 'as' cast passes null to the handler when the view model is not an
            // Lcu2071ViewModel.
            return new SceneDataHandler(viewModel as Lcu2071ViewModel);
        }
    }
}
